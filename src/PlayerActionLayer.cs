/// <summary>
/// Animation layers of a player's actions, as the handbook's shining-jewellery clip names them:
/// the clip that plays over the idle stands on the idle clips' layer.
/// </summary>
public static class PlayerActionLayer
{
    public const int layer_player_idle_add = (int)PlayerAniLayer.IdleSecond;
}

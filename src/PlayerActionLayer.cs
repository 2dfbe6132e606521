/// <summary>
/// Animation layers of a player's actions, as the handbook's shining-jewellery clip names them:
/// the clip that plays over the idle stands one above the body's own layer (0).
/// </summary>
public static class PlayerActionLayer
{
    public const int layer_player_idle_add = 1;
}

/// <summary>
/// The animation layers of a player's clips: the base layer, and the one the idle clips played
/// over the stand use.
/// </summary>
public enum PlayerAniLayer
{
    None = 0,
    IdleSecond = 2,
}

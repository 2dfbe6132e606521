/// <summary>
/// What the catwalk switching screen shows: the loading progress, or the wait for the battle.
/// </summary>
public enum CatWalkSwitchUIType
{
    Normal,
    WaittingToBattle,
}

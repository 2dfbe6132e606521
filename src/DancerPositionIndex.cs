/// <summary>
/// Missing from the first commit and written from its user (HeartBeatScoreUI_Control, which walks
/// the dancer positions up to Max): a room seats four dancers, positions 0 to 3.
/// </summary>
public enum DancerPositionIndex
{
    Max = 4,
}

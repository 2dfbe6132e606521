/// <summary>
/// The real ball types lie between RhythmBallType.Begin and RhythmBallType.End.
/// </summary>
public static class CRhythmBallType
{
    public static bool IsValid(RhythmBallType ballType)
    {
        return ballType > RhythmBallType.Begin && ballType < RhythmBallType.End;
    }
}

/// <summary>
/// A show time of the beat-ball stage, from round BeginTime to round EndTime (rounds count from 1).
/// </summary>
public class CRainbowShowTime
{
    public int BeginTime;
    public int EndTime;
}

/// <summary>
/// A show time of the rhythm stage, from round BeginTime to round EndTime (rounds count from 1).
/// </summary>
public class CRhythmShowTime
{
    public int BeginTime;
    public int EndTime;
}

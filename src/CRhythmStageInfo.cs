using System.Collections.Generic;

/// <summary>
/// The rhythm stage's rounds and show times.
/// </summary>
public class CRhythmStageInfo : CMatchStageInfo
{
    public List<CRhythmRoundInfo> RoundInfoList = new List<CRhythmRoundInfo>();
    public List<CRhythmShowTime> ShowTimeList = new List<CRhythmShowTime>();
}

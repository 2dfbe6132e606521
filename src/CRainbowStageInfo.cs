using System.Collections.Generic;

/// <summary>
/// The beat-ball stage's rounds and show times.
/// </summary>
public class CRainbowStageInfo : CMatchStageInfo
{
    public List<RainbowRoundInfo> RoundInfoList = new List<RainbowRoundInfo>();
    public List<CRainbowShowTime> ShowTimeList = new List<CRainbowShowTime>();
}

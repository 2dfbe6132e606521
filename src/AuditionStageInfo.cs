using System.Collections.Generic;

/// <summary>
/// The audition stage's rounds by round number, in order, and its show times.
/// </summary>
public class AuditionStageInfo : CMatchStageInfo
{
    public SortedDictionary<int, AuditionRoundInfo> RoundInfoMap = new SortedDictionary<int, AuditionRoundInfo>();
    public List<CTaiguShowTime> ShowTimeList = new List<CTaiguShowTime>();

    /// <summary>
    /// Null for a round the stage does not have.
    /// </summary>
    public AuditionRoundInfo GetRoundInfoByIndex(int index)
    {
        AuditionRoundInfo info = null;
        RoundInfoMap.TryGetValue(index, out info);
        return info;
    }
}

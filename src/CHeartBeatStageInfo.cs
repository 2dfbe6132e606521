using System.Collections.Generic;

/// <summary>
/// The heart beat stage's sections and rounds (by round number, in order). mOffset_2 is when the
/// first drum ball reaches its check point.
/// </summary>
public class CHeartBeatStageInfo : CMatchStageInfo
{
    public float mOffset_2;
    public List<HeartBeatSelectTime> SelectTimeList = new List<HeartBeatSelectTime>();
    public List<HeartBeatTranditionalTime> TranditionalTimeList = new List<HeartBeatTranditionalTime>();
    public List<HeartBeatTaiguTime> TaiguTimeList = new List<HeartBeatTaiguTime>();
    public SortedDictionary<int, HeartBeatRoundInfo> RoundInfoMap = new SortedDictionary<int, HeartBeatRoundInfo>();
    public List<HeartBeatShowTime> ShowTimeList = new List<HeartBeatShowTime>();
}

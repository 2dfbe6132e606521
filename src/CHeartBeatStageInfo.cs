using System.Collections.Generic;
using PrideLor.Client.Network;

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

    /// <summary>
    /// mOffset_2 as a float; the select, traditional and drum sections (LoadSections); a ushort
    /// count of rounds, numbered from 1 in order, each its TraditionalType byte, a byte count of
    /// drum balls and a TaiguBallType byte a ball; then the show times (LoadSections).
    /// </summary>
    protected override void LoadMode(NetReadBuffer data)
    {
        mOffset_2 = data.GetFloat();
        LoadSections(data, SelectTimeList);
        LoadSections(data, TranditionalTimeList);
        LoadSections(data, TaiguTimeList);
        RoundInfoMap.Clear();
        ushort count = data.GetUShort();
        for (int i = 1; i <= count; i++)
        {
            HeartBeatRoundInfo round = new HeartBeatRoundInfo();
            round.m_RoundType = (TraditionalType)data.GetByte();
            round.m_TaiguInfo = new TaiguRoundInfo();
            byte balls = data.GetByte();
            for (int j = 0; j < balls; j++)
            {
                TaiguBallType type = (TaiguBallType)data.GetByte();
                round.m_TaiguInfo.BallList.Add(type);
                if (type > TaiguBallType.Empty && type < TaiguBallType.Invalid)
                {
                    round.m_TaiguInfo.m_bAllEmpty = false;
                }
            }
            RoundInfoMap[i] = round;
        }
        LoadSections(data, ShowTimeList);
    }
}

using System.Collections.Generic;
using PrideLor.Client.Network;

/// <summary>
/// The beat-ball stage's rounds and show times.
/// </summary>
public class CRainbowStageInfo : CMatchStageInfo
{
    public List<RainbowRoundInfo> RoundInfoList = new List<RainbowRoundInfo>();
    public List<CRainbowShowTime> ShowTimeList = new List<CRainbowShowTime>();

    /// <summary>
    /// A ushort count of rounds, each a byte count of ball slots and a RainbowBallType byte a
    /// slot; then a ushort count of show times, each its first and last round as ushorts.
    /// </summary>
    protected override void LoadMode(NetReadBuffer data)
    {
        RoundInfoList.Clear();
        ushort count = data.GetUShort();
        for (int i = 0; i < count; i++)
        {
            RainbowRoundInfo round = new RainbowRoundInfo();
            byte slots = data.GetByte();
            for (int j = 0; j < slots; j++)
            {
                RainbowBallType type = (RainbowBallType)data.GetByte();
                round.BallList.Add(type);
                if (type > RainbowBallType.None && type < RainbowBallType.Max)
                {
                    round.m_bAllEmpty = false;
                }
            }
            RoundInfoList.Add(round);
        }
        ShowTimeList.Clear();
        count = data.GetUShort();
        for (int i = 0; i < count; i++)
        {
            CRainbowShowTime showTime = new CRainbowShowTime();
            showTime.BeginTime = data.GetUShort();
            showTime.EndTime = data.GetUShort();
            ShowTimeList.Add(showTime);
        }
    }
}

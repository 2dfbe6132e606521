using System.Collections.Generic;
using PrideLor.Client.Network;

/// <summary>
/// The rhythm stage's rounds and show times.
/// </summary>
public class CRhythmStageInfo : CMatchStageInfo
{
    public List<CRhythmRoundInfo> RoundInfoList = new List<CRhythmRoundInfo>();
    public List<CRhythmShowTime> ShowTimeList = new List<CRhythmShowTime>();

    /// <summary>
    /// As the beat-ball stage: a ushort count of rounds, each a byte count of ball slots and a
    /// RhythmBallType byte a slot; then a ushort count of show times, first and last round each.
    /// </summary>
    protected override void LoadMode(NetReadBuffer data)
    {
        RoundInfoList.Clear();
        ushort count = data.GetUShort();
        for (int i = 0; i < count; i++)
        {
            CRhythmRoundInfo round = new CRhythmRoundInfo();
            byte slots = data.GetByte();
            for (int j = 0; j < slots; j++)
            {
                RhythmBallType type = (RhythmBallType)data.GetByte();
                round.BallList.Add(type);
                if (CRhythmBallType.IsValid(type))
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
            CRhythmShowTime showTime = new CRhythmShowTime();
            showTime.BeginTime = data.GetUShort();
            showTime.EndTime = data.GetUShort();
            ShowTimeList.Add(showTime);
        }
    }
}

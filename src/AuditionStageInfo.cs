using System.Collections.Generic;
using PrideLor.Client.Network;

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

    /// <summary>
    /// A ushort count of rounds, numbered from 1 in order, each a byte count of arrows and an
    /// AuditionBallType byte an arrow; then the show times (LoadSections).
    /// </summary>
    protected override void LoadMode(NetReadBuffer data)
    {
        RoundInfoMap.Clear();
        ushort count = data.GetUShort();
        for (int i = 1; i <= count; i++)
        {
            AuditionRoundInfo round = new AuditionRoundInfo();
            byte arrows = data.GetByte();
            for (int j = 0; j < arrows; j++)
            {
                AuditionBallInfo ball = new AuditionBallInfo();
                ball.m_BallType = (AuditionBallType)data.GetByte();
                round.BallList.Add(ball);
                if (ball.m_BallType > AuditionBallType.None && ball.m_BallType < AuditionBallType.Max)
                {
                    round.m_bAllEmpty = false;
                }
            }
            RoundInfoMap[i] = round;
        }
        LoadSections(data, ShowTimeList);
    }
}

/*
 * Server-to-client list of rank reward tiers. doDecode reads a ushort count, then that many
 * CStarMentorMentorReward records. It also sets each tier's starting rank from the previous tier's
 * end.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_S2C_SMRankRewardResult : GameMsgBase
    {
        public IList<IRankRewardInfo> m_RewardList;

        public GameMsg_S2C_SMRankRewardResult()
            : base(GameMsgType.MSG_S2C_MentorRankRewardResult)
            {
                
            }

            public override bool doDecode(NetReadBuffer DataIn)
            {
                if ( DataIn != null )
                {
                    ushort nCount = DataIn.GetUShort();
                    CStarMentorMentorReward rew = null;
                    m_RewardList = new List<IRankRewardInfo>();
                    // Ranks start at 1. Each tier begins one past the previous tier's End, so only
                    // End values travel on the wire.
                    int nBeginRank = 1;
                    for (int i = 0; i < nCount; i++)
                    {
                        rew = DataIn.GetIDoDecode<CStarMentorMentorReward>();
                        // Worked example: Ends of 3, 10 and 20 give ranges 1–3, 4–10 and 11–20. A
                        // count of 0 leaves the list empty.
                        rew.Begin = nBeginRank;
                        m_RewardList.Add(rew);
                        nBeginRank = rew.End + 1;
                    }
                    return true;
                }
                return false;
            }
    }
}

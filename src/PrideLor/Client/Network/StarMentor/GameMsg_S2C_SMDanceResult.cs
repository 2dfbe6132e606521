/*
 * Server-to-client dance outcome. doDecode reads the total score, the target score and a ushort
 * count of per-player results, then keys each result by its position. IsWin and IsHostId are
 * computed from those decoded fields.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_S2C_SMDanceResult : GameMsgBase
    {
        public int m_AllScore;
        public int m_TargetScore;
        public Dictionary<StarMentorPlayerPos, CStarMentorDanceResult> m_Dic;

        public GameMsg_S2C_SMDanceResult()
            : base(GameMsgType.MSG_S2C_DanceResult)
            {
                
            }

            /// <summary>
            /// A tie counts as a win. For example, 500 against a target of 500 gives true, and 499
            /// gives false.
            /// </summary>
            public bool IsWin { get { return m_AllScore >= m_TargetScore; } }

            /// <summary>
            /// Returns 0 when nothing has been decoded yet or when no result sits at the Host
            /// position.
            /// </summary>
            public uint IsHostId { get { return m_Dic != null && m_Dic.ContainsKey(StarMentorPlayerPos.Host) ? m_Dic[StarMentorPlayerPos.Host].RoleId : 0; } }

            public override bool doDecode(NetReadBuffer DataIn)
            {
                if ( DataIn != null )
                {
                    m_AllScore = DataIn.GetInt();
                    m_TargetScore = DataIn.GetInt();
                    ushort count = DataIn.GetUShort();
                    CStarMentorDanceResult result = null;
                    // A fresh dictionary is built on every decode, so results from an earlier
                    // decode of this instance are dropped.
                    m_Dic = new Dictionary<StarMentorPlayerPos, CStarMentorDanceResult>();
                    for (int i = 0; i < count; i++)
                    {
                        result = DataIn.GetIDoDecode<CStarMentorDanceResult>();
                        // A null entry is skipped, and the loop still runs count times.
                        if ( result == null )
                            continue;
                        // Indexer assignment means a later result at the same position replaces an
                        // earlier one instead of throwing.
                        m_Dic[result.m_Pos] = result;
                    }
                    return true;
                }
                return false;
            }
    }
}

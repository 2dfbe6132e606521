/*
 * Server-to-client ranking reply. doDecode hands the whole body to GetList, which produces the
 * list of CStarMentorRank entries, and returns false only when the buffer is null.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_S2C_SMMentorRankResult : GameMsgBase
    {
        public List<CStarMentorRank> m_StarMentorRank;

        public GameMsg_S2C_SMMentorRankResult()
            : base(GameMsgType.MSG_S2C_MentorRankResult)
            {
                
            }

            public override bool doDecode(NetReadBuffer DataIn)
            {
                if ( DataIn != null )
                {
                    // Each decode replaces the list reference; nothing is merged with an earlier
                    // list.
                    m_StarMentorRank = DataIn.GetList<CStarMentorRank>();
                    return true;
                }

                return false;
            }
    }
}

/*
 * Server-to-client list of candidate players, tagged MSG_S2C_MentorList. doDecode fills m_Players
 * from GetArray of CInvitedPlayer, or returns false when no buffer is given.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_S2C_StarMentorGetMentorList : GameMsgBase
    {
        public IStarMentorPlayer[] m_Players;

        public GameMsg_S2C_StarMentorGetMentorList()
            : base(GameMsgType.MSG_S2C_MentorList)
            {
                
            }

            public override bool doDecode(NetReadBuffer DataIn)
            {
                if ( DataIn != null )
                {
                    // The whole message body is this array; nothing is read before or after it.
                    m_Players = DataIn.GetArray<CInvitedPlayer>();
                    return true;
                }

                return false;
            }
    }
}

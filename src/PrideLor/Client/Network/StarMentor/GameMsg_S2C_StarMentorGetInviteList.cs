/*
 * Server-to-client list of players, tagged MSG_S2C_FriendList. doDecode reads the whole body as an
 * array of CInvitedPlayer through GetArray, or returns false for a null buffer.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_S2C_StarMentorGetInviteList : GameMsgBase
    {
        public IStarMentorPlayer[] m_Players;

        public GameMsg_S2C_StarMentorGetInviteList()
            : base(GameMsgType.MSG_S2C_FriendList)
            {
                
            }

            public override bool doDecode(NetReadBuffer DataIn)
            {
                if (DataIn != null)
                {
                    // Each decode replaces the array; entries are exposed only through
                    // IStarMentorPlayer.
                    m_Players = DataIn.GetArray<CInvitedPlayer>();
                    return true;
                }

                return false;
            }
    }
}

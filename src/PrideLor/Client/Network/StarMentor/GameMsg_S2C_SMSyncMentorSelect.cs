/*
 * Server-to-client sync of the selected mentor. doDecode reads one CInvitedPlayer record into
 * m_Player, or returns false for a null buffer.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_S2C_SMSyncMentorSelect : GameMsgBase
    {
        public IStarMentorPlayer m_Player;

        public GameMsg_S2C_SMSyncMentorSelect()
            : base(GameMsgType.MSG_S2C_SyncMentorSelect)
            {
                
            }

            public override bool doDecode(NetReadBuffer DataIn)
            {
                if (DataIn != null)
                {
                    // The whole payload is this one record, decoded as CInvitedPlayer and held
                    // through the interface.
                    m_Player = DataIn.GetIDoDecode<CInvitedPlayer>();
                    return true;
                }
                return false;
            }
    }
}

/*
 * Server-to-client reply to a friend invitation. doDecode reads an int result code and then one
 * CInvitedPlayer record. Name exposes that player's role name.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_S2C_SMInvitingFriendResult : GameMsgBase
    {
        public StarMentorResult m_Result;

        public IStarMentorPlayer m_Player;

        /// <summary>
        /// Typed as object. It yields null when no player has been decoded, so callers must handle
        /// a missing name.
        /// </summary>
        public object Name { get { return m_Player != null ? m_Player.RoleName : null; } }
        
        public GameMsg_S2C_SMInvitingFriendResult()
            : base(GameMsgType.MSG_S2C_InvitingFriendResult)
            {
                
            }

            public override bool doDecode(NetReadBuffer DataIn)
            {
                if (DataIn != null)
                {
                    m_Result = (StarMentorResult)DataIn.GetInt();
                    // The record is decoded as the concrete CInvitedPlayer and stored through the
                    // IStarMentorPlayer interface.
                    m_Player = DataIn.GetIDoDecode<CInvitedPlayer>();
                    return true;
                }
                return false;
            }
    }
}

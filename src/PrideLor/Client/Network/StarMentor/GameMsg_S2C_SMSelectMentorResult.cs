/*
 * Server-to-client reply to choosing a mentor. doDecode reads an int result code followed by one
 * CInvitedPlayer record. Name surfaces that player's role name.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_S2C_SMSelectMentorResult : GameMsgBase
    {
        public StarMentorResult m_Result;

        public IStarMentorPlayer m_Player;

        /// <summary>
        /// Returned as object. It is null when m_Player is null, for example before any decode.
        /// </summary>
        public object Name { get { return m_Player != null ? m_Player.RoleName : null; } }

        public GameMsg_S2C_SMSelectMentorResult()
            : base(GameMsgType.MSG_S2C_SelectMentorResult)
            {
                
            }

            public override bool doDecode(NetReadBuffer DataIn)
            {
                if (DataIn != null)
                {
                    m_Result = (StarMentorResult)DataIn.GetInt();
                    // The player record follows the result code directly, so both must stay in
                    // this order.
                    m_Player = DataIn.GetIDoDecode<CInvitedPlayer>();

                    return true;
                }
                return false;
            }
    }
}

/*
 * Server message whose body is one prefixed string read into m_strError; CreateMsg yields a new
 * instance whose error stays empty until doDecode fills it.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Why binding an invitation code failed, as a tips key.
    /// </summary>
    public class GameMsg_S2C_BindInvitationCodeFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_BindInvitationCodeFail()
            : base(GameMsgType.MSG_S2C_BindInvitationCodeFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BindInvitationCodeFail();
        }
    }
}

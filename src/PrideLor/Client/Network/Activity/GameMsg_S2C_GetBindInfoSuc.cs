/*
 * Server message that passes its whole body to BindInvCodeActivityInfo.doDecode on
 * m_BindInvitationCode and always returns true; CreateMsg gives a new empty instance.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Its body is the invitation code activity.
    /// </summary>
    public class GameMsg_S2C_GetBindInfoSuc : GameMsgBase
    {
        public BindInvCodeActivityInfo m_BindInvitationCode = new BindInvCodeActivityInfo();

        public GameMsg_S2C_GetBindInfoSuc()
            : base(GameMsgType.MSG_S2C_GetBindInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_BindInvitationCode.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetBindInfoSuc();
        }
    }
}

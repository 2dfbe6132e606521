/*
 * Decodes a failed invitation. The body is a single prefixed string, which doDecode reads into
 * m_strError.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The tip key of why the invitation failed.
    /// </summary>
    public class GameMsg_S2C_InviteeFail : GameMsgBase
    {
        public string m_strError;

        public GameMsg_S2C_InviteeFail()
            : base(GameMsgType.MSG_S2C_InviteeFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Read with GetPerfixString, as the other server messages here read their strings.
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteeFail();
        }
    }
}

/*
 * Decodes one error byte into m_ErrorType and always returns true. CreateMsg returns a new
 * instance for each incoming message.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// A backdrop change failed; the code is a ChangeStudioBGError.
    /// </summary>
    public class GameMsg_S2C_ChangeCurtainFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_ChangeCurtainFail() : base(GameMsgType.MSG_S2C_ChangeCurtainFail) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeCurtainFail();
        }
    }
}

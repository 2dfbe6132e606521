/*
 * Reads the server's reply when closing a studio fails; the whole body is one error byte, which
 * decodes into the message as it is.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Closing the studio failed; the code is a CloseStudioError.
    /// </summary>
    public class GameMsg_S2C_CloseStudioFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_CloseStudioFail() : base(GameMsgType.MSG_S2C_CloseStudioFail) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        /// <summary>
        /// Returns a fresh, empty message, typed as the base, for doDecode to fill.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CloseStudioFail();
        }
    }
}

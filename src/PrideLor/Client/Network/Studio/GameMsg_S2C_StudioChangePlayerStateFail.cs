/*
 * Reads the server's reply when our ready state in a studio cannot change; the body holds one
 * error byte only, and nothing else is decoded.
 */
namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Our ready state change failed; the code is a StudioPlayerChangeStateError.
    /// </summary>
    public class GameMsg_S2C_StudioChangePlayerStateFail : GameMsgBase
    {
        public byte m_ErrorType;

        public GameMsg_S2C_StudioChangePlayerStateFail() : base(GameMsgType.MSG_S2C_StudioChangePlayerStateFail) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        /// <summary>
        /// Returns a fresh, empty message for doDecode to fill.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StudioChangePlayerStateFail();
        }
    }
}

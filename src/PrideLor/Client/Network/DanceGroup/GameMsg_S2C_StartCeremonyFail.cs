/*
 * Reads the server's report that a ceremony failed to start, a single error-type byte read by
 * doDecode; CreateMsg returns a new instance each call, with m_nErrorType at zero until decoded.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Why the ceremony could not start.
    /// </summary>
    public class GameMsg_S2C_StartCeremonyFail : GameMsgBase
    {
        public byte m_nErrorType;

        public GameMsg_S2C_StartCeremonyFail()
            : base(GameMsgType.MSG_S2C_StartCeremonyFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StartCeremonyFail();
        }
    }
}

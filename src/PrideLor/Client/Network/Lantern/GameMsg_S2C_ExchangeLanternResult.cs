/*
 * Decodes the outcome of a lantern exchange as a single byte.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The lantern exchange's error type, 0 for success.
    /// </summary>
    public class GameMsg_S2C_ExchangeLanternResult : GameMsgBase
    {
        public byte m_nErrorType;

        public GameMsg_S2C_ExchangeLanternResult()
            : base(GameMsgType.MSG_S2C_ExchangeLanternResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The byte is stored in m_nErrorType as sent; this class does not interpret the value
            // itself.
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ExchangeLanternResult();
        }
    }
}

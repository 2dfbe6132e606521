/*
 * Server message for a failed item exchange: doDecode reads one prefixed string into m_strError
 * and always returns true, and CreateMsg returns a fresh instance to fill.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Carries the error text.
    /// </summary>
    public class GameMsg_S2C_ExchangeItemFail : GameMsgBase
    {
        public string m_strError = string.Empty;

        public GameMsg_S2C_ExchangeItemFail()
            : base(GameMsgType.MSG_S2C_ExchangeItemFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ExchangeItemFail();
        }
    }
}

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line and its reader:
    /// it carries the error text.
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

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// On entering the mall: whether to warn that money will be cleared, and the mall's help text
    /// and title, in that order.
    /// </summary>
    public class GameMsg_S2C_EnterMallRes : GameMsgBase
    {
        public bool m_bNotify;
        public string m_strMallTip = string.Empty;
        public string m_strMallTipTitle = string.Empty;

        public GameMsg_S2C_EnterMallRes()
            : base(GameMsgType.MSG_S2C_MALL_EnterMallRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bNotify = DataIn.GetBool();
            m_strMallTip = DataIn.GetPerfixString();
            m_strMallTipTitle = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterMallRes();
        }
    }
}

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// An item could not be used: the failure code (its tips key is ItemError_ and the code).
    /// </summary>
    public class GameMsg_S2C_UseItemFailed : GameMsgBase
    {
        public int m_nErrorCode;

        public GameMsg_S2C_UseItemFailed()
            : base(GameMsgType.MSG_S2C_UseItemFailed)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UseItemFailed();
        }
    }
}

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// The renewal's result (a MallReturnType, 0 for success) and the tips key of its text.
    /// </summary>
    public class GameMsg_S2C_MallRenewResult : GameMsgBase
    {
        public byte nResult;
        public string strReturn = string.Empty;

        public GameMsg_S2C_MallRenewResult()
            : base(GameMsgType.MSG_S2C_MALL_RENEWRESULT)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            nResult = DataIn.GetByte();
            strReturn = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallRenewResult();
        }
    }
}

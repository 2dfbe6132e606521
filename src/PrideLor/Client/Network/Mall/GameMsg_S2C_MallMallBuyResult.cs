namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// The answer to a purchase: byte result (0 success), byte where it was bought from (the buy
    /// request's nBuyFromType), then the tips key of the answer.
    /// </summary>
    public class GameMsg_S2C_MallMallBuyResult : GameMsgBase
    {
        public byte nResult;
        public byte nBuyFromType;
        public string strReturn = string.Empty;

        public GameMsg_S2C_MallMallBuyResult()
            : base(GameMsgType.MSG_S2C_MALL_BUYRESULT)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            nResult = DataIn.GetByte();
            nBuyFromType = DataIn.GetByte();
            strReturn = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallMallBuyResult();
        }
    }
}

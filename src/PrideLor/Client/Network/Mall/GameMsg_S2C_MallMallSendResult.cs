namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// The answer to giving goods to a friend: byte result (0 success), then the tips key of the answer.
    /// </summary>
    public class GameMsg_S2C_MallMallSendResult : GameMsgBase
    {
        public byte nResult;

        public string strReturn = string.Empty;

        public GameMsg_S2C_MallMallSendResult()
            : base(GameMsgType.MSG_S2C_MALL_SENDRESULT)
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
            return new GameMsg_S2C_MallMallSendResult();
        }
    }
}

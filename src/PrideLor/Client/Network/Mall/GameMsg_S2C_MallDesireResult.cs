namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// The answer to wishing for goods: the tips key of the answer.
    /// </summary>
    public class GameMsg_S2C_MallDesireResult : GameMsgBase
    {

        public string strReturn = string.Empty;

        public GameMsg_S2C_MallDesireResult()
            : base(GameMsgType.MSG_S2C_MALL_DESIRERESULT)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {

            strReturn = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallDesireResult();
        }
    }
}

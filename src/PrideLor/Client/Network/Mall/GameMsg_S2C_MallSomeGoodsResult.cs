namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_MallSomeGoodsResult : GameMsgBase
    {
        public GameMsg_S2C_MallSomeGoodsResult()
            : base(GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallSomeGoodsResult();
        }
    }
}

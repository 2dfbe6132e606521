namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_C2S_MallSomeGoods : GameMsgBase
    {
        public GameMsg_C2S_MallSomeGoods()
            : base(GameMsgType.MSG_C2S_MALL_GETSOMEGOODS)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallSomeGoods();
        }
    }
}

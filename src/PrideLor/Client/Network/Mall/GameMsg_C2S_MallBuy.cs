namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_C2S_MallBuy : GameMsgBase
    {
        public GameMsg_C2S_MallBuy()
            : base(GameMsgType.MSG_C2S_MALL_BUY)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallBuy();
        }
    }
}

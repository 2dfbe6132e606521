namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_MallGoodsInfo : GameMsgBase
    {
        public GameMsg_S2C_MallGoodsInfo()
            : base(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallGoodsInfo();
        }
    }
}

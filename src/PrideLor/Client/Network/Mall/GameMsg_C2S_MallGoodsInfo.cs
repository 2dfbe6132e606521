namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Asks for the goods of one goods type (0 the mall, 5 the child shop).
    /// </summary>
    public class GameMsg_C2S_MallGoodsInfo : GameMsgBase
    {
        public byte nGoodType;

        public GameMsg_C2S_MallGoodsInfo()
            : base(GameMsgType.MSG_C2S_MALL_GETGOODS)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(nGoodType);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallGoodsInfo();
        }
    }
}

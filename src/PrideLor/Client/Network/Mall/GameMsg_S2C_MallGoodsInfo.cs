using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// The goods of one goods type (0 the mall, 5 the child shop), keyed by id. The wire
    /// layout: the type, then a ushort count of goods.
    /// </summary>
    public class GameMsg_S2C_MallGoodsInfo : GameMsgBase
    {
        public byte nGoodType;
        public XQHashtable aGoodMap = new XQHashtable();

        public GameMsg_S2C_MallGoodsInfo()
            : base(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            nGoodType = DataIn.GetByte();
            ushort cnt = DataIn.GetUShort();
            for (ushort i = 0; i < cnt; i++)
            {
                MallGood good = new MallGood();
                good.doDecode(DataIn);
                aGoodMap.Add(good.m_nType, good);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallGoodsInfo();
        }
    }
}

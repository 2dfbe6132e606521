using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// One page of the mall catalogue, numbered from 1 to the total, with its goods keyed by id.
    /// Wire order: page, total, then a ushort count of goods.
    /// </summary>
    public class GameMsg_S2C_AllMallGoodsInfo : GameMsgBase
    {
        public ushort m_CurrentIndex;
        public ushort m_Total;
        public XQHashtable aGoodMap = new XQHashtable();

        public GameMsg_S2C_AllMallGoodsInfo()
            : base(GameMsgType.MSG_S2C_MALL_AllGoodsInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurrentIndex = DataIn.GetUShort();
            m_Total = DataIn.GetUShort();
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
            return new GameMsg_S2C_AllMallGoodsInfo();
        }
    }
}

using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// The goods asked for by type with GameMsg_C2S_MallSomeGoods, keyed by id: a ushort count,
    /// then each good.
    /// </summary>
    public class GameMsg_S2C_MallSomeGoodsResult : GameMsgBase
    {
        public XQHashtable aGoodMap = new XQHashtable();

        public GameMsg_S2C_MallSomeGoodsResult()
            : base(GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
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
            return new GameMsg_S2C_MallSomeGoodsResult();
        }
    }
}

using System.Collections.Generic;

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Buys goods: where the buy comes from (0 the mall, 1 and 4 the saved outfits of the cart),
    /// then a ushort count of the goods bought.
    /// </summary>
    public class GameMsg_C2S_MallBuy : GameMsgBase
    {
        public byte nBuyFromType;
        public List<PeddleGood> aListGood = new List<PeddleGood>();

        public GameMsg_C2S_MallBuy()
            : base(GameMsgType.MSG_C2S_MALL_BUY)
        {
        }

        public void AddGood(PeddleGood aGood)
        {
            aListGood.Add(aGood);
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(nBuyFromType);
            DataOut.PutUShort((ushort)aListGood.Count);
            for (int i = 0; i < aListGood.Count; i++)
            {
                aListGood[i].doEncode(DataOut);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallBuy();
        }
    }
}

using System.Collections.Generic;

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Renews an item: the bag column and index of the item renewed, the first-use-change flag,
    /// then a ushort count of goods.
    /// </summary>
    public class GameMsg_C2S_MallRenewItem : GameMsgBase
    {
        public ushort nColumn;
        public ushort nIndex;
        public byte nbFirstUseChange;
        public List<PeddleGood> aListGood = new List<PeddleGood>();

        public GameMsg_C2S_MallRenewItem()
            : base(GameMsgType.MSG_C2S_MALL_RENEW)
        {
        }

        public void AddGood(PeddleGood aGood)
        {
            aListGood.Add(aGood);
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(nColumn);
            DataOut.PutUShort(nIndex);
            DataOut.PutByte(nbFirstUseChange);
            DataOut.PutUShort((ushort)aListGood.Count);
            for (int i = 0; i < aListGood.Count; i++)
            {
                aListGood[i].doEncode(DataOut);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallRenewItem();
        }
    }
}

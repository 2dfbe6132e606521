using System.Collections.Generic;

namespace PrideLor.Client.Network
{
    /// <summary>
    /// The wished items' type ids and, index for index, whether each is on sale; each list a ushort
    /// count and then its entries.
    /// </summary>
    public class GameMsg_S2C_GetDesireListSuc : GameMsgBase
    {
        public List<uint> mListWish = new List<uint>();
        public List<bool> m_listWishIsOnSell = new List<bool>();

        public GameMsg_S2C_GetDesireListSuc()
            : base(GameMsgType.MSG_S2C_GetDesireListSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            mListWish.Clear();
            ushort wishCount = DataIn.GetUShort();
            for (int i = 0; i < wishCount; i++)
            {
                mListWish.Add(DataIn.GetUInt());
            }
            m_listWishIsOnSell.Clear();
            ushort onSellCount = DataIn.GetUShort();
            for (int i = 0; i < onSellCount; i++)
            {
                m_listWishIsOnSell.Add(DataIn.GetBool());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetDesireListSuc();
        }
    }
}

using System.Collections.Generic;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The festival wish: the next wish's reward items and money, whether it is a mysterious gift,
    /// the wishes made and the wish cards held, read in that order.
    /// </summary>
    public class FestivalWishInfo
    {
        public List<RewardItemElem> m_WishItemList = new List<RewardItemElem>();
        public int m_WishMoney;
        public bool m_MysteriousGift;
        public ushort m_WishCount;
        public ushort m_WishCard;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_WishItemList.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_WishItemList.Add(item);
            }
            m_WishMoney = DataIn.GetInt();
            m_MysteriousGift = DataIn.GetBool();
            m_WishCount = DataIn.GetUShort();
            m_WishCard = DataIn.GetUShort();
        }
    }
}

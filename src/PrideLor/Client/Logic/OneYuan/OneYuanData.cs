using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.OneYuan;

namespace PrideLor.Client.Logic.OneYuan
{
    /// <summary>
    /// Which one-yuan purchase is on offer to the player, and its price and rewards.
    /// </summary>
    public class OneYuanData
    {
        public static EUnitaryType OneYuanType = EUnitaryType.eUnitaryType_None;
        public static CUnitaryBuyInfo m_BuyInfo = null;

        /// <summary>
        /// The one-yuan icon shows while an offer is on (a type other than None).
        /// </summary>
        private static bool s_HasRead = false;

        /// <summary>
        /// The player has opened the one-yuan offer; its red point is gone.
        /// </summary>
        public static bool HasRead()
        {
            return s_HasRead;
        }

        public static void SetRead()
        {
            s_HasRead = true;
        }

        public static bool IsShowIcon()
        {
            return OneYuanType != EUnitaryType.eUnitaryType_None;
        }

        /// <summary>
        /// The offer's rewards in the order of EOneYuanItemType: experience, bound coin and money
        /// where they are more than 0, then the items, then the clothes. Empty with no offer.
        /// </summary>
        public static List<OneYuanItemData> GetCurOneYuanItems()
        {
            List<OneYuanItemData> items = new List<OneYuanItemData>();
            if (m_BuyInfo == null)
            {
                return items;
            }
            if (m_BuyInfo.m_nExp > 0)
            {
                items.Add(new OneYuanItemData(EOneYuanItemType.eExp, m_BuyInfo.m_nExp, null));
            }
            if (m_BuyInfo.m_nBindMCoin > 0)
            {
                items.Add(new OneYuanItemData(EOneYuanItemType.eBinCoin, m_BuyInfo.m_nBindMCoin, null));
            }
            if (m_BuyInfo.m_nMoney > 0)
            {
                items.Add(new OneYuanItemData(EOneYuanItemType.eMoney, m_BuyInfo.m_nMoney, null));
            }
            if (m_BuyInfo.m_listItemReward != null)
            {
                foreach (RewardItemElem item in m_BuyInfo.m_listItemReward)
                {
                    items.Add(new OneYuanItemData(EOneYuanItemType.eItem, item.m_nCount, item));
                }
            }
            if (m_BuyInfo.m_listClothesReward != null)
            {
                foreach (RewardItemElem cloth in m_BuyInfo.m_listClothesReward)
                {
                    items.Add(new OneYuanItemData(EOneYuanItemType.eCloths, cloth.m_nCount, cloth));
                }
            }
            return items;
        }
    }
}

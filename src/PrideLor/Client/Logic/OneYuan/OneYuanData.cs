/*
 * Static state for the one-yuan offer: OneYuanType says whether an offer is on, and m_BuyInfo
 * holds its price and rewards. Every getter reads m_BuyInfo at call time and returns an empty or
 * zero result while it is null, so they can run before any offer arrives. GetCurOneYuanItems
 * builds a flat list for display, GetCurOneYuanShowItems packs the same rewards into one
 * RewardItemAndMoney, and GetOneYuanCurCloths looks up the clothes in the static item table. The
 * read flag is only ever set to true here.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.OneYuan;

namespace PrideLor.Client.Logic.OneYuan
{
    /// <summary>
    /// Which one-yuan purchase is on offer to the player, and its price and rewards.
    /// </summary>
    public class OneYuanData
    {
        /// <summary>
        /// None means no offer. IsShowIcon tests this value alone, not m_BuyInfo.
        /// </summary>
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
            // No member of this class sets the flag back to false.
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
            // Numeric rewards of 0 or less are left out, so an offer with only items has no exp,
            // coin or money entries. These entries carry no reward element, hence the null third
            // argument.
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
            // Null lists are skipped. Each item and each cloth becomes its own entry with its own
            // count.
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

        /// <summary>
        /// 购买消耗的货币类型与数值（无购买信息时为 0）
        /// </summary>
        public static byte MoneyType
        {
            get { return m_BuyInfo != null ? m_BuyInfo.m_nConsumeCurrencyType : (byte)0; }
        }

        public static int MoneyValue
        {
            get { return m_BuyInfo != null ? m_BuyInfo.m_nConsumeCurrencyValue : 0; }
        }

        public static string MoeyTypeStr
        {
            // Casts the byte to Money_Type, gets the name key from CommonFunc and the text from
            // SystemTips. With no offer this uses type 0.
            get { return SystemTips.GetTipsContent(CommonFunc.GetMoneyName((Money_Type)MoneyType)); }
        }

        /// <summary>
        /// 当前一元购的全部奖励：道具与衣服，金钱、绑定币与经验
        /// </summary>
        public static RewardItemAndMoney GetCurOneYuanShowItems()
        {
            RewardItemAndMoney reward = new RewardItemAndMoney();
            if (m_BuyInfo == null)
            {
                return reward;
            }
            if (m_BuyInfo.m_listItemReward != null)
            {
                // Items are added before clothes in m_ListRewardItems.
                reward.m_ListRewardItems.AddRange(m_BuyInfo.m_listItemReward);
            }
            if (m_BuyInfo.m_listClothesReward != null)
            {
                reward.m_ListRewardItems.AddRange(m_BuyInfo.m_listClothesReward);
            }
            // Money and bound coin are copied even when 0, while experience goes into the
            // dictionary only when above 0.
            reward.m_nMoney = m_BuyInfo.m_nMoney;
            reward.m_nBindMoney = m_BuyInfo.m_nBindMCoin;
            if (m_BuyInfo.m_nExp > 0)
            {
                reward.m_DicNumericalReward[ItemNumerical_Type.EXP] = m_BuyInfo.m_nExp;
            }
            return reward;
        }

        /// <summary>
        /// 一元购奖励中的衣服，给预览模型穿上
        /// </summary>
        public static List<CItemInfo> GetOneYuanCurCloths()
        {
            List<CItemInfo> cloths = new List<CItemInfo>();
            if (m_BuyInfo != null && m_BuyInfo.m_listClothesReward != null && StaticData.ItemDataMgr != null)
            {
                foreach (RewardItemElem cloth in m_BuyInfo.m_listClothesReward)
                {
                    // Clothes whose ID is not in the item table are skipped. The list stays empty
                    // while ItemDataMgr is null.
                    CItemInfo info = StaticData.ItemDataMgr.GetByID(cloth.m_nItemID);
                    if (info != null)
                    {
                        cloths.Add(info);
                    }
                }
            }
            return cloths;
        }
    }
}

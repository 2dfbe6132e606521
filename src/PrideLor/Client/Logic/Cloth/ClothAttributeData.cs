using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.StarShow;
using static PrideLor.Client.Data.StaticData;

namespace PrideLor.Client.Logic.Cloth
{
    /// <summary>
    /// Picks the mall goods whose cloth carries a given attribute (the item's m_ClothAttr), and the
    /// same for the lantern shop's entries.
    /// </summary>
    public class ClothAttributeData
    {
        /// <summary>
        /// Keeps the order of the list; goods without item info or attribute are left out.
        /// </summary>
        public static List<MallGood> GetMallGoodListByAttr(List<MallGood> goodsList, byte nAttr)
        {
            List<MallGood> list = new List<MallGood>();
            for (int i = 0; i < goodsList.Count; i++)
            {
                MallGood good = goodsList[i];
                if (good != null && good.m_ItemInfo != null && good.m_ItemInfo.m_ClothAttr != null &&
                    good.m_ItemInfo.m_ClothAttr.m_nAttrID == nAttr)
                {
                    list.Add(good);
                }
            }
            return list;
        }

        /// <summary>
        /// The lantern shop's entries whose exchanged cloth has the attribute, in list order.
        /// </summary>
        public static List<LanternShopItemInfo> GetLanternMallListByAttr(List<LanternShopItemInfo> goodsList, byte nAttr)
        {
            List<LanternShopItemInfo> list = new List<LanternShopItemInfo>();
            for (int i = 0; i < goodsList.Count; i++)
            {
                LanternShopItemInfo good = goodsList[i];
                ClothAttributeInfo attr = good != null ? ItemDataMgr.GetClothAttrById(good.ExchangeItemId) : null;
                if (attr != null && attr.m_nAttrID == nAttr)
                {
                    list.Add(good);
                }
            }
            return list;
        }
    
        /// <summary>
        /// The star show mall's entries whose exchanged cloth has the attribute, in list order.
        /// </summary>
        public static List<StarShowMallInfo> GetStarShowMallListByAttr(List<StarShowMallInfo> goodsList, byte nAttr)
        {
            List<StarShowMallInfo> list = new List<StarShowMallInfo>();
            for (int i = 0; i < goodsList.Count; i++)
            {
                StarShowMallInfo good = goodsList[i];
                ClothAttributeInfo attr = good != null ? ItemDataMgr.GetClothAttrById(good.ExchangeItemId) : null;
                if (attr != null && attr.m_nAttrID == nAttr)
                {
                    list.Add(good);
                }
            }
            return list;
        }

        /// <summary>
        /// The bag's items whose cloth has the attribute, in list order.
        /// </summary>
        public static List<CItemBase> GetItemBagListByAttr(List<CItemBase> itemList, byte nAttr)
        {
            List<CItemBase> list = new List<CItemBase>();
            for (int i = 0; i < itemList.Count; i++)
            {
                CItemBase item = itemList[i];
                if (item != null && item.ItemInfo != null && item.ItemInfo.m_ClothAttr != null &&
                    item.ItemInfo.m_ClothAttr.m_nAttrID == nAttr)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// The cloth attribute part of the role's login data. The attributes the client shows are
        /// the item table's (m_ClothAttr), so nothing of it is kept.
        /// </summary>
        public static void SerializeData(NetReadBuffer buffer)
        {
        }
}
}

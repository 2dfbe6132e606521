using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Mall;
using static PrideLor.Client.Data.StaticData;

namespace PrideLor.Client.Logic.Cloth
{
    /// <summary>
    /// Missing from the first commit and written from MallGoodsData, its caller here: picks the
    /// goods whose cloth carries a given attribute (the item's m_ClothAttr); and from
    /// LanternShopData, the same for the lantern shop's entries.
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
    }
}

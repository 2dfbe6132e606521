using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.Itembag
{
    /// <summary>
    /// Whether the main player's bag (every bag column but the storage) or its storage holds a
    /// cloth of a goods type with a cloth attribute, for the search's attribute choices. Answers
    /// are kept until ClearCachedData.
    /// </summary>
    public class ItemBagUtils
    {
        private static Dictionary<string, bool> s_CachedAnswers = new Dictionary<string, bool>();

        public static bool IsHasAttributeInBag(GoodsType goodsType, byte nAttr)
        {
            return IsHasAttribute(false, goodsType, nAttr);
        }

        public static bool IsHasAttributeInStore(GoodsType goodsType, byte nAttr)
        {
            return IsHasAttribute(true, goodsType, nAttr);
        }

        public static void ClearCachedData()
        {
            s_CachedAnswers.Clear();
        }

        private static bool IsHasAttribute(bool inStore, GoodsType goodsType, byte nAttr)
        {
            string key = inStore + "_" + goodsType + "_" + nAttr;
            bool bHas = false;
            if (s_CachedAnswers.TryGetValue(key, out bHas))
            {
                return bHas;
            }
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && player.RoleItem != null)
            {
                for (Item_Column column = Item_Column.ItemColumn_Bag; column <= Item_Column.ItemBagColumn_Third && !bHas; ++column)
                {
                    if ((column == Item_Column.ItemBagColumn_Storage) != inStore)
                    {
                        continue;
                    }
                    List<CItemBase> items = player.RoleItem.GetItemList(column);
                    for (int i = 0; i < items.Count && !bHas; i++)
                    {
                        bHas = HasAttribute(items[i], goodsType, nAttr);
                    }
                }
            }
            s_CachedAnswers[key] = bHas;
            return bHas;
        }

        /// <summary>
        /// The item's cloth has the attribute and the item shows under the goods type.
        /// </summary>
        public static bool HasAttribute(CItemBase item, GoodsType goodsType, byte nAttr)
        {
            return item != null && item.ItemInfo != null && item.ItemInfo.m_ClothAttr != null
                && item.ItemInfo.m_ClothAttr.m_nAttrID == nAttr
                && GoodsCategory.GetTypesByItemInfo(item.ItemInfo).Contains(goodsType);
        }
    }
}

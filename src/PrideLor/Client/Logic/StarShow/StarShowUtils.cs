/*
 * Holds, as a static, the item list last handed in and answers whether any of those items has a
 * given attribute for a goods type.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.StarShow
{
    /// <summary>
    /// The items the star show's item picker lists, for its search's attribute choices.
    /// </summary>
    public class StarShowUtils
    {
        private static List<CItemBase> s_ItemList = new List<CItemBase>();

        public static void SetCItemList(List<CItemBase> items)
        {
            // The caller's list itself is kept, not copied, so later changes to it show here. A
            // null list becomes an empty one.
            s_ItemList = items != null ? items : new List<CItemBase>();
        }

        public static void ClearData()
        {
            s_ItemList = new List<CItemBase>();
        }

        public static bool IsHasAttribute(GoodsType goodsType, byte nAttr)
        {
            // True if at least one item matches; an empty list always gives false.
            return s_ItemList.Exists(item => ItemBagUtils.HasAttribute(item, goodsType, nAttr));
        }
    }
}

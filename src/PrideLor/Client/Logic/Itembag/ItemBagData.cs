using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.Itembag
{
    /// <summary>
    /// The bag settings the server sends with MSG_S2C_SyncBagConfig, the list of slots whose
    /// items are still new, and the tests that keep an item in place: a default cloth, a worn item
    /// and an item saved in a cloth group are not moved or broken down.
    /// </summary>
    public class ItemBagData
    {
        public static ItembagNewItem mItemBagNewItem = new ItembagNewItem();

        public static int m_BadgeCapacity = 0;
        public static int m_StorageCapacity = 0;
        public static string mBagDescribe = string.Empty;
        public static int mAddStorageCapacityCurrencyType = 0;
        public static int mAddStorageCapacityCurrencyValue = 0;

        /// <summary>
        /// The configured starting cloth of the item's slot carries its item ID after the first
        /// underscore, as in "x_1001.clh".
        /// </summary>
        public static bool IsDefaultCloth(CItemBase itemBase)
        {
            if (itemBase == null || itemBase.ItemInfo == null || !itemBase.IsCloth())
            {
                return false;
            }
            string res = SystemSetting.GetInitEquipResStr((ItemCloth_Type)itemBase.ItemInfo.GetClothPos(), itemBase.ItemInfo.m_SexNeed == Sex_Type.Male);
            string[] parts = (res ?? string.Empty).Split('_');
            uint type = 0;
            return parts.Length >= 2 && uint.TryParse(parts[1].Split('.')[0], out type) && type == itemBase.ItemInfo.m_nType;
        }

        public static bool HasEquip(CItemBase itemBase)
        {
            CEquipItem equip = itemBase as CEquipItem;
            return equip != null && equip.IsEquiped;
        }

        public static bool HasCollocation(CItemBase itemBase)
        {
            if (itemBase == null)
            {
                return false;
            }
            foreach (List<ClothGroupItemInfo> group in ClothGroupData.m_dicClothGroupItems.Values)
            {
                foreach (ClothGroupItemInfo cloth in group)
                {
                    if (cloth.m_nItemID == itemBase.ItemType)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

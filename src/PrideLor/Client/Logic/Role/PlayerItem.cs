using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Player;

namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// The items a role owns and wears, each in a column at an index: the bag columns hold what it
    /// owns, the player columns what it wears. Reading them from the server is in PlayerItem.SerializeItem.cs,
    /// apart, because it needs the item table (StaticData) and the rest must not wait for it.
    /// </summary>
    public partial class PlayerItem
    {
        protected List<CItemBase> m_Items = new List<CItemBase>();
        protected List<ClothEffectSevenColorProgress> m_ListSevenColorInfo = new List<ClothEffectSevenColorProgress>();

        public uint CurRingId;
        public bool NeedArrangeItem;

        public CItemBase GetItemByPos(Item_Column column, int index)
        {
            return m_Items.Find(item => item.m_nColumn == (ushort)column && item.m_nIndex == index);
        }

        public List<CItemBase> GetItemList(Item_Column column)
        {
            return m_Items.FindAll(item => item.m_nColumn == (ushort)column);
        }

        /// <summary>
        /// The vehicles the role owns.
        /// </summary>
        public List<CItemBase> GetVehicleList()
        {
            return m_Items.FindAll(item => item.IsVehicle());
        }

        public CItemBase GetItemByType(uint itemType)
        {
            return m_Items.Find(item => item.ItemType == itemType);
        }

        /// <summary>
        /// How many of the type the role has, in every column.
        /// </summary>
        public uint GetAllItemTotalCount(uint itemType)
        {
            uint total = 0;
            for (int i = 0; i < m_Items.Count; i++)
            {
                if (m_Items[i].ItemType == itemType)
                {
                    total += m_Items[i].m_nCount;
                }
            }
            return total;
        }

        /// <summary>
        /// Puts item at the slot in place of what was there; null empties the slot. Each item that
        /// leaves is told (ON_ITEM_DEL), then the one that comes (ON_ITEM_ADD).
        /// </summary>
        public void RefreshItem(ushort column, ushort index, CItemBase item)
        {
            List<CItemBase> gone = m_Items.FindAll(old => old.m_nColumn == column && old.m_nIndex == index);
            m_Items.RemoveAll(gone.Contains);
            if (item != null)
            {
                item.m_nColumn = column;
                item.m_nIndex = index;
                m_Items.Add(item);
            }
            gone.ForEach(old => Messenger<CItemBase>.Broadcast("ON_ITEM_DEL", old));
            if (item != null)
            {
                Messenger<CItemBase>.Broadcast("ON_ITEM_ADD", item);
            }
        }

        /// <summary>
        /// Takes out of the column the items the filter picks.
        /// </summary>
        public void RemoveItemByPos(Item_Column column, Predicate<CItemBase> filter)
        {
            m_Items.RemoveAll(item => item.m_nColumn == (ushort)column && filter(item));
        }

        /// <summary>
        /// The cloth worn at the part.
        /// </summary>
        public CEquipItem GetCurrentEquip(ItemCloth_Type partType)
        {
            return m_Items.Find(item => item.m_nColumn == (ushort)Item_Column.ItemPlayerColumn_Cloth
                && item is CEquipItem && ((CEquipItem)item).GetClothPos() == (int)partType) as CEquipItem;
        }

        /// <summary>
        /// The role's own body part at the part (the body column): what shows with no cloth on it.
        /// </summary>
        public CEquipItem GetDefaultEquip(ItemCloth_Type partType)
        {
            return m_Items.Find(item => item.m_nColumn == (ushort)Item_Column.ItemPlayerColumn_Body
                && item is CEquipItem && ((CEquipItem)item).GetClothPos() == (int)partType) as CEquipItem;
        }

        /// <summary>
        /// What the part shows when nothing is tried on it: the cloth worn there, else the default.
        /// </summary>
        public CEquipItem GetRelatedEquip(ItemCloth_Type partType)
        {
            CEquipItem equip = GetCurrentEquip(partType);
            return equip != null ? equip : GetDefaultEquip(partType);
        }

        /// <summary>
        /// The fashion value of the clothes worn, summed.
        /// </summary>
        public uint GetEquipFashion()
        {
            uint total = 0;
            List<CItemBase> clothes = GetItemList(Item_Column.ItemPlayerColumn_Cloth);
            for (int i = 0; i < clothes.Count; i++)
            {
                CEquipItem equip = clothes[i] as CEquipItem;
                if (equip != null && equip.ItemInfo != null)
                {
                    total += equip.ItemInfo.m_Fashion;
                }
            }
            return total;
        }

        public bool HasTransformCloth()
        {
            return GetItemList(Item_Column.ItemPlayerColumn_ClothTransform).Count > 0;
        }

        /// <summary>
        /// The type of the wedding ring worn, 0 for none.
        /// </summary>
        public uint GetWeddingRingID()
        {
            CItemBase ring = GetItemByPos(Item_Column.ItemPlayerColumn_WeddingRing, 0);
            return ring != null ? ring.ItemType : 0;
        }

        public ClothEffectSevenColorProgress GetClothEffectSevenColorProgress(uint suitId)
        {
            return m_ListSevenColorInfo.Find(info => info.m_SuitId == suitId);
        }
    }
}

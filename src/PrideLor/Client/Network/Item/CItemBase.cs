using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// One item the player holds: its row of the item table, where it lies (column and index),
    /// how many and how long it stays valid (-1 for ever). The kind questions are those of its
    /// item table row.
    /// </summary>
    public class CItemBase
    {
        public CItemInfo m_ItemInfo;
        public ushort m_nColumn;
        public ushort m_nIndex;
        public ushort m_nCount;
        public int m_nMatune;

        public CItemInfo ItemInfo
        {
            get { return m_ItemInfo; }
        }

        public uint ItemType
        {
            get { return m_ItemInfo != null ? m_ItemInfo.m_nType : 0; }
        }

        public ushort Count
        {
            get { return m_nCount; }
        }

        public int Matune
        {
            get { return m_nMatune; }
        }

        public Sex_Type SexNeed
        {
            get { return m_ItemInfo != null ? m_ItemInfo.m_SexNeed : Sex_Type.None; }
        }

        /// <summary>
        /// The fashion value of the item's type.
        /// </summary>
        public uint FasionValueTemp
        {
            get { return m_ItemInfo != null ? m_ItemInfo.m_Fashion : 0; }
        }

        /// <summary>
        /// An item whose row of the item table is known.
        /// </summary>
        public bool IsValid()
        {
            return m_ItemInfo != null;
        }

        public bool IsEquip() { return m_ItemInfo != null && m_ItemInfo.IsEquip(); }
        public bool IsCloth() { return m_ItemInfo != null && m_ItemInfo.IsCloth(); }
        public bool IsExpandable() { return m_ItemInfo != null && m_ItemInfo.IsExpandable(); }
        public bool IsBadge() { return m_ItemInfo != null && m_ItemInfo.IsBadge(); }
        public bool IsWeddingRing() { return m_ItemInfo != null && m_ItemInfo.IsWeddingRing(); }
        public bool IsVehicle() { return m_ItemInfo != null && m_ItemInfo.IsVehicle(); }
        public bool IsChildCloth() { return m_ItemInfo != null && m_ItemInfo.IsChildCloth(); }
        public bool IsChildItem() { return m_ItemInfo != null && m_ItemInfo.IsChildItem(); }

        /// <summary>
        /// A new item of that row, one of it, valid for ever: an equipment for an equip row, else
        /// a plain item; null for no row.
        /// </summary>
        public static CItemBase CreateItem(CItemInfo info)
        {
            if (info == null)
            {
                return null;
            }
            CItemBase item = info.IsEquip() ? new CEquipItem() : new CItemBase();
            item.m_ItemInfo = info;
            item.m_nCount = 1;
            item.m_nMatune = -1;
            return item;
        }
    }
}

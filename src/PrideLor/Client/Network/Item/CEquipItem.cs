using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// An item that can be worn: it knows the cloth effect put on it and whether it lies in one of
    /// the columns of what the player wears.
    /// </summary>
    public class CEquipItem : CItemBase
    {
        public uint m_EffectId;

        public bool IsEquiped
        {
            get { return m_nColumn >= (ushort)Item_Column.ItemPlayerColumn_Head; }
        }

        /// <summary>
        /// The slot it is worn in, the third type level of its row.
        /// </summary>
        public int GetClothPos()
        {
            return m_ItemInfo != null ? m_ItemInfo.GetClothPos() : -1;
        }
    }
}

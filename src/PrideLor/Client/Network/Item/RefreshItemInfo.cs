using PrideLor.Client.Data;

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// One slot of a batch refresh: its column and index, and the item now there (m_ItemBase null
    /// when the slot was emptied). Wire order as the role's items: ushort column, ushort index, uint
    /// item type, ushort count, int matune.
    /// </summary>
    public class RefreshItemInfo
    {
        public ushort m_nColumn;
        public ushort m_nIndex;
        public uint m_nItemType;
        public CItemBase m_ItemBase;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nColumn = DataIn.GetUShort();
            m_nIndex = DataIn.GetUShort();
            m_nItemType = DataIn.GetUInt();
            ushort count = DataIn.GetUShort();
            int matune = DataIn.GetInt();
            m_ItemBase = CItemBase.CreateItem(StaticData.ItemDataMgr != null ? StaticData.ItemDataMgr.GetByID(m_nItemType) : null);
            if (m_ItemBase != null)
            {
                m_ItemBase.m_nColumn = m_nColumn;
                m_ItemBase.m_nIndex = m_nIndex;
                m_ItemBase.m_nCount = count;
                m_ItemBase.m_nMatune = matune;
            }
        }
    }
}

using PrideLor.Client.Data;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.Role
{
    public partial class PlayerItem
    {
        /// <summary>
        /// ushort item count, then per item: ushort column, ushort index, uint item type, ushort
        /// count, int matune (seconds left, -1 for ever). An item of a type the item table lacks
        /// is skipped.
        /// </summary>
        public virtual void SerializeItem(NetReadBuffer DataIn)
        {
            m_Items.Clear();
            ushort itemCount = DataIn.GetUShort();
            for (int i = 0; i < itemCount; i++)
            {
                ushort column = DataIn.GetUShort();
                ushort index = DataIn.GetUShort();
                uint type = DataIn.GetUInt();
                ushort count = DataIn.GetUShort();
                int matune = DataIn.GetInt();
                CItemBase item = CItemBase.CreateItem(StaticData.ItemDataMgr != null ? StaticData.ItemDataMgr.GetByID(type) : null);
                if (item != null)
                {
                    item.m_nColumn = column;
                    item.m_nIndex = index;
                    item.m_nCount = count;
                    item.m_nMatune = matune;
                    m_Items.Add(item);
                }
            }
        }
    }
}

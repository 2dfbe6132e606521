using System.Collections.Generic;
using PrideLor.Client.Data;

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Slots of one column now holding one item type: ushort column, uint item type, a ushort count
    /// of slots, then per slot ushort index, ushort count, int matune. A slot whose count is 0 was
    /// emptied (its value is null).
    /// </summary>
    public class GameMsg_S2C_RefreshItem : GameMsgBase
    {
        public ushort nColumn;
        public uint nItemType;
        public Dictionary<ushort, CItemBase> nDicItems = new Dictionary<ushort, CItemBase>();

        public GameMsg_S2C_RefreshItem()
            : base(GameMsgType.MSG_S2C_RefreshItem)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            nColumn = DataIn.GetUShort();
            nItemType = DataIn.GetUInt();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; i++)
            {
                ushort index = DataIn.GetUShort();
                ushort count = DataIn.GetUShort();
                int matune = DataIn.GetInt();
                CItemBase item = count == 0 ? null : CItemBase.CreateItem(StaticData.ItemDataMgr != null ? StaticData.ItemDataMgr.GetByID(nItemType) : null);
                if (item != null)
                {
                    item.m_nColumn = nColumn;
                    item.m_nIndex = index;
                    item.m_nCount = count;
                    item.m_nMatune = matune;
                }
                nDicItems[index] = item;
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshItem();
        }
    }
}

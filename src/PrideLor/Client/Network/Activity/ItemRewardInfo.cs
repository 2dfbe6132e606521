using System.Collections.Generic;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// One exchange tier: its index, the coin item and how many it costs, and the reward items and
    /// money, read in that order.
    /// </summary>
    public class ItemRewardInfo
    {
        public byte m_nIndex;
        public uint m_nItemType;
        public int m_nTarget;
        public List<RewardItemElem> m_listItem = new List<RewardItemElem>();
        public int m_nMoney;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetByte();
            m_nItemType = DataIn.GetUInt();
            m_nTarget = DataIn.GetInt();
            m_listItem.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_listItem.Add(item);
            }
            m_nMoney = DataIn.GetInt();
        }
    }
}

using System.Collections.Generic;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// One spend rebate tier: its index, the amount to spend, the reward items, money and bound
    /// currency, and whether it was taken, read in that order.
    /// </summary>
    public class SpendRewardInfo
    {
        public byte m_nIndex;
        public int m_nTarget;
        public List<RewardItemElem> m_listItem = new List<RewardItemElem>();
        public int m_nMoney;
        public int m_nBindMCoin;
        public bool m_bAlreadyGet;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetByte();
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
            m_nBindMCoin = DataIn.GetInt();
            m_bAlreadyGet = DataIn.GetBool();
        }
    }
}

using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Logic.Reward
{
    /// <summary>
    /// What the reward window shows: its kind, its text, the items and money given, and what to
    /// do when it is hidden.
    /// </summary>
    public class RewardWndParam
    {
        public RewardWndType m_type = RewardWndType.None;
        public string m_str = string.Empty;
        public object m_ReservedData = string.Empty;
        public bool m_PlayAni;
        public uint m_Exp;
        public Callback m_OnHideReward;
        public List<object> m_ExtraDataList;

        public List<RewardItemElem> m_ListRewardElem = new List<RewardItemElem>();
        public List<RewardItem> m_ListRewardItem = new List<RewardItem>();
        public Dictionary<Money_Type, uint> m_DicMoney = new Dictionary<Money_Type, uint>();

        public void SetReward(List<RewardItemElem> rewards)
        {
            m_ListRewardElem.Clear();
            if (rewards != null)
            {
                m_ListRewardElem.AddRange(rewards);
            }
        }

        /// <summary>
        /// Items from a table's reward list show as the same elements as a message's.
        /// </summary>
        public void SetReward(List<CItemReward> rewards)
        {
            m_ListRewardElem.Clear();
            if (rewards != null)
            {
                foreach (CItemReward item in rewards)
                {
                    RewardItemElem elem = new RewardItemElem();
                    elem.m_nItemID = item.ItemId;
                    elem.m_nCount = item.Count;
                    elem.m_nMatune = item.Matune;
                    m_ListRewardElem.Add(elem);
                }
            }
        }

        public void AddRewardItem(RewardItem item)
        {
            if (item != null)
            {
                m_ListRewardItem.Add(item);
            }
        }

        /// <summary>
        /// Money of one kind adds up.
        /// </summary>
        public void AddMoney(Money_Type type, uint count)
        {
            uint old = 0;
            m_DicMoney.TryGetValue(type, out old);
            m_DicMoney[type] = old + count;
        }
    }
}

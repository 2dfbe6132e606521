using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;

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
        public Callback m_OnHideReward;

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

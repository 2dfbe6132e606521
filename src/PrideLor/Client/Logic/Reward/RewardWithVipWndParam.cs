using System.Collections.Generic;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Reward
{
    /// <summary>
    /// What the reward window with the VIP part shows: title, text, the rewards, and where the
    /// reward comes from.
    /// </summary>
    public class RewardWithVipWndParam
    {
        public string m_strTitle;
        public string m_strContent;
        public byte m_nGetRewardFrom;
        public List<RewardItemAndMoney> m_ListRewards = new List<RewardItemAndMoney>();

        public RewardWithVipWndParam(string title, string content, byte getRewardFrom)
        {
            m_strTitle = title;
            m_strContent = content;
            m_nGetRewardFrom = getRewardFrom;
        }

        public void SetReward(List<RewardItemAndMoney> rewards)
        {
            m_ListRewards.Clear();
            if (rewards != null)
            {
                m_ListRewards.AddRange(rewards);
            }
        }
    }
}

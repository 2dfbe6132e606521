using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;

namespace PrideLor.Client.Logic.CatWalk
{
    /// <summary>
    /// The catwalk's period and season rewards as the server lists them, taken by their key, and
    /// the number of rewards not yet taken.
    /// </summary>
    public static class CatWalkRewardData
    {
        private static byte s_NoReceiveRewardCount;
        private static List<CatWalkRewardInfo> s_RewardList = new List<CatWalkRewardInfo>();
        private static List<CatWalkRewardInfo> s_SeasonRewardList = new List<CatWalkRewardInfo>();

        public static void SetNoReceiveRewardCount(byte count)
        {
            s_NoReceiveRewardCount = count;
        }

        /// <summary>
        /// The server tells of a new reward to take.
        /// </summary>
        public static void NotifyReward()
        {
            ++s_NoReceiveRewardCount;
        }

        public static void SetRewardList(List<CatWalkRewardInfo> rewards)
        {
            s_RewardList = rewards != null ? rewards : new List<CatWalkRewardInfo>();
        }

        public static void SetSeasonRewardList(List<CatWalkRewardInfo> rewards)
        {
            s_SeasonRewardList = rewards != null ? rewards : new List<CatWalkRewardInfo>();
        }

        /// <summary>
        /// The reward listed under the key, period rewards first; null when neither list holds it.
        /// </summary>
        public static RewardItem GetRewardInfo(string key)
        {
            CatWalkRewardInfo info = Find(s_RewardList, key);
            if (info == null)
            {
                info = Find(s_SeasonRewardList, key);
            }
            return info != null ? info.m_RewardItem : null;
        }

        /// <summary>
        /// Every entry under the key is taken; one fewer reward is left to take.
        /// </summary>
        public static void SetRewardHasFinish(string key)
        {
            foreach (CatWalkRewardInfo info in s_RewardList)
            {
                if (info.m_strRewardKey == key)
                {
                    info.m_isReceived = true;
                }
            }
            foreach (CatWalkRewardInfo info in s_SeasonRewardList)
            {
                if (info.m_strRewardKey == key)
                {
                    info.m_isReceived = true;
                }
            }
            if (s_NoReceiveRewardCount > 0)
            {
                --s_NoReceiveRewardCount;
            }
        }

        public static void ReleaseRewardInfo()
        {
            s_RewardList.Clear();
            s_SeasonRewardList.Clear();
            s_NoReceiveRewardCount = 0;
        }

        private static CatWalkRewardInfo Find(List<CatWalkRewardInfo> list, string key)
        {
            foreach (CatWalkRewardInfo info in list)
            {
                if (info.m_strRewardKey == key)
                {
                    return info;
                }
            }
            return null;
        }
    }
}

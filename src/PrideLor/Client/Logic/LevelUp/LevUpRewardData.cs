/*
 * Holds the data for the level-up reward window. LevUpRewardParam carries the Money, BindMCoin and
 * VIP amounts and the item lists for the level just reached and the next level, plus a callback
 * for hiding the window. LevelUpRewardData keeps one such value statically, and
 * IsNeedShowRewardWnd is true while that value is non-null.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.LevelUp
{
    public class LevUpRewardParam
    {
        public ushort m_ThisLev;
        public int m_nUnLockFunID;

        public int m_ThisLevMoney;
        public int m_ThisLevBindMCoin;
        public int m_ThisLevVIPMoney;
        public int m_ThisLevVIPBindMCoin;
        public List<RewardItemElem> m_ThisLevReward = new List<RewardItemElem>();
        public List<RewardItemElem> m_ThisLevVIPReward = new List<RewardItemElem>();


        public ushort m_NextLev;
        public int m_NextLevMoney;
        public int m_NextLevBindMCoin;
        public int m_NextLevVIPMoney;
        public int m_NextLevVIPBindMCoin;
        public List<RewardItemElem> m_NextLevReward = new List<RewardItemElem>();
        public List<RewardItemElem> m_NextLevVIPReward = new List<RewardItemElem>();

        public Callback m_OnHideReward;
    }

    public class LevelUpRewardData
    {
        public static LevUpRewardParam m_RewardData;

        public static bool IsNeedShowRewardWnd
        {
            get { return m_RewardData != null; }
        }
        public static bool m_IsLevUpEffectPlaying = false;
    }
}

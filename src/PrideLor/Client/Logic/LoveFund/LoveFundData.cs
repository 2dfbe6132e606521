using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.LoveFund;

namespace PrideLor.Client.Logic.LoveFund
{
    /// <summary>
    /// The love fund as the server reports it: its price and return, the reward table, the
    /// number of investors, and the player's own investment.
    /// </summary>
    public class LoveFundData
    {
        public static uint InvestNeedCount = 0;
        public static uint InvestRewardCount = 0;
        public static List<FundRewardBaseInfo> m_FundRewardInfoList = new List<FundRewardBaseInfo>();
        public static uint AllCount = 0;
        public static bool IsNewFund = false;
        public static FundInvestState CurInvestState = FundInvestState.NotInvest;
        public static long InvestTimeLength = 0;
        public static List<byte> m_PlatformTypeList = new List<byte>();
        public static List<uint> m_ReceivedIndexList = new List<uint>();
        public static List<PeapleCountReward> CountList = new List<PeapleCountReward>();
        public static List<DurationRewardInfo> DurationList = new List<DurationRewardInfo>();

        /// <summary>
        /// The fund is offered on the platforms its config lists.
        /// </summary>
        public static bool IsPlatformOpen
        {
            get { return m_PlatformTypeList != null && m_PlatformTypeList.Contains((byte)PCommonLogic.PlatformID); }
        }

        /// <summary>
        /// The rewards whose investor count is reached and that are not taken yet.
        /// </summary>
        public static int RewardCount
        {
            get
            {
                int count = 0;
                for (int i = 0; i < m_FundRewardInfoList.Count; i++)
                {
                    FundRewardBaseInfo info = m_FundRewardInfoList[i];
                    if (info.m_nNeedPeolpleCount <= AllCount && (m_ReceivedIndexList == null || !m_ReceivedIndexList.Contains(info.m_nFundRewardIndex)))
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// Every reward of the table has been taken.
        /// </summary>
        public static bool HasAllReward
        {
            get
            {
                for (int i = 0; i < m_FundRewardInfoList.Count; i++)
                {
                    if (m_ReceivedIndexList == null || !m_ReceivedIndexList.Contains(m_FundRewardInfoList[i].m_nFundRewardIndex))
                    {
                        return false;
                    }
                }
                return m_FundRewardInfoList.Count > 0;
            }
        }

        /// <summary>
        /// The smallest investor count of the reward table above AllCount; once every count is
        /// reached, the largest one; 0 for an empty table.
        /// </summary>
        public static uint NextTarget
        {
            get
            {
                uint next = 0;
                uint max = 0;
                for (int i = 0; i < m_FundRewardInfoList.Count; i++)
                {
                    uint need = m_FundRewardInfoList[i].m_nNeedPeolpleCount;
                    if (need > AllCount && (next == 0 || need < next))
                    {
                        next = need;
                    }
                    if (need > max)
                    {
                        max = need;
                    }
                }
                return next != 0 ? next : max;
            }
        }

        /// <summary>
        /// An investor-count reward is taken once its index is in the received list, can be taken
        /// once AllCount reaches its count, and cannot be taken before.
        /// </summary>
        public static void RefreshCountRewardState()
        {
            for (int i = 0; i < CountList.Count; i++)
            {
                PeapleCountReward reward = CountList[i];
                if (reward.m_FundState == FundReceiveState.HasReceive || (m_ReceivedIndexList != null && m_ReceivedIndexList.Contains(reward.m_nFundRewardIndex)))
                {
                    reward.m_FundState = FundReceiveState.HasReceive;
                }
                else
                {
                    reward.m_FundState = reward.m_nNeedPeolpleCount <= AllCount ? FundReceiveState.CanReceive : FundReceiveState.CanNotReceive;
                }
            }
        }

        /// <summary>
        /// The number of investor-count rewards whose count AllCount has reached.
        /// </summary>
        public static int GetAchieveCount()
        {
            int count = 0;
            for (int i = 0; i < CountList.Count; i++)
            {
                if (CountList[i].m_nNeedPeolpleCount <= AllCount)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// The M the fund pays back: the investment's own return and the hold-time rewards, split
        /// into what has been taken and what is still to come.
        /// </summary>
        public static void CalculateMB(out uint gotMB, out uint remainMB)
        {
            gotMB = 0;
            remainMB = 0;
            if (CurInvestState == FundInvestState.AlreadyInvest)
            {
                gotMB += InvestRewardCount;
            }
            else
            {
                remainMB += InvestRewardCount;
            }
            for (int i = 0; i < DurationList.Count; i++)
            {
                if (DurationList[i].m_FundState == FundReceiveState.HasReceive)
                {
                    gotMB += DurationList[i].m_MB;
                }
                else
                {
                    remainMB += DurationList[i].m_MB;
                }
            }
        }

        public static FundRewardBaseInfo GetBaseInfoByIndex(uint index)
        {
            for (int i = 0; i < m_FundRewardInfoList.Count; i++)
            {
                if (m_FundRewardInfoList[i].m_nFundRewardIndex == index)
                {
                    return m_FundRewardInfoList[i];
                }
            }
            return null;
        }
    }
}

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

using System.Collections.Generic;
using PrideLor.Client.Network.Charge;

namespace PrideLor.Client.Logic.Charge
{
    /// <summary>
    /// The cross-server cumulative recharge: its reward tiers, the tier reached, and the users the
    /// server announces.
    /// </summary>
    public class ReChargeCumulationData
    {
        public static uint m_nRewardLevel = 0;
        public static List<ReChargeRewardParam> m_ReChargeParams = new List<ReChargeRewardParam>();
        public static List<ReChargeUserParam> m_ReChargeUsers = new List<ReChargeUserParam>();

        public static void SetReChargeInfo(GameMsg_S2C_GetLongActingRechargeInfo msg)
        {
            m_nRewardLevel = msg.m_nRewardLevel;
            m_ReChargeParams = msg.m_ReChargeParams;
        }

        public static void SetReChargeUsers(GameMsg_S2C_GetLongActingRechargeBroadcast msg)
        {
            m_ReChargeUsers = msg.m_ReChargeUsers;
        }

        /// <summary>
        /// A reward was taken: the next tier is the one to reach.
        /// </summary>
        public static void AddLevel()
        {
            m_nRewardLevel++;
        }

        public static void ClearReChargeCache()
        {
            m_nRewardLevel = 0;
            m_ReChargeParams = new List<ReChargeRewardParam>();
            m_ReChargeUsers = new List<ReChargeUserParam>();
        }
    }
}

/*
 * Holds the recharge rule tables the server sends in static fields shared by the whole client,
 * with a flag for each table saying whether it has arrived. The two Serialize methods turn the
 * wire rule messages into ChargeRuleInfo lists through ToRuleInfo and only then raise their init
 * flag, so a reader that sees a flag true finds its list already set. ClearChargeCache puts every
 * field back to its starting value, so the next fetch starts from nothing.
 */
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Charge;

namespace PrideLor.Client.Logic.Charge
{
    /// <summary>
    /// The recharge rebate rules and the first-recharge rules and rewards, each fetched once, and
    /// whether the player is barred from recharging.
    /// </summary>
    public class ChargeData
    {
        public static bool RechargeBlacklist = false;
        public static bool InitRewardRuleFlag = false;
        public static List<ChargeRuleInfo> ChargeRewardRuleList = new List<ChargeRuleInfo>();
        public static bool InitFirstRewardRuleFlag = false;
        public static List<ChargeRuleInfo> FirstChargeRewardRuleList = new List<ChargeRuleInfo>();
        public static List<RewardItemElem> FirstChargeRewardsList = new List<RewardItemElem>();
        public static bool McoinRewardFlag = false;
        public static bool MoneyRewardFlag = false;

        /// <summary>
        /// Replaces the whole rebate list rather than merging into it, then marks it loaded; a null
        /// list throws inside ToRuleInfo before the flag is set, so the flag stays as it was.
        /// </summary>
        public static void SerializeChargeRewardRules(List<ChargeRuleMsg> ruleList)
        {
            ChargeRewardRuleList = ToRuleInfo(ruleList);
            InitRewardRuleFlag = true;
        }

        /// <summary>
        /// The first recharge pays bound MB or gold when any VIP band of its rules gives a rebate
        /// in it.
        /// </summary>
        public static void SerializeFirstChargeRewardRules(List<ChargeRuleMsg> ruleList)
        {
            FirstChargeRewardRuleList = ToRuleInfo(ruleList);
            // Both flags are reset first so nothing from an earlier rule set survives; with an
            // empty rule list they stay false. Each flag is an OR over every VIP band of every
            // rule: one band with m_nMoneyRatio 0 and m_nMoneyQuota 5 makes MoneyRewardFlag true
            // whatever the other bands hold.
            McoinRewardFlag = false;
            MoneyRewardFlag = false;
            foreach (ChargeRuleInfo rule in FirstChargeRewardRuleList)
            {
                foreach (ChargeRuleVipInfoMsg vipInfo in rule.m_ListVipInfo)
                {
                    McoinRewardFlag |= vipInfo.m_nBMcoinRatio > 0 || vipInfo.m_nBMcoinQuota > 0;
                    MoneyRewardFlag |= vipInfo.m_nMoneyRatio > 0 || vipInfo.m_nMoneyQuota > 0;
                }
            }
            InitFirstRewardRuleFlag = true;
        }

        public static void ClearChargeCache()
        {
            RechargeBlacklist = false;
            InitRewardRuleFlag = false;
            // Fresh lists are assigned rather than cleared, so a list a caller still holds keeps
            // its old entries.
            ChargeRewardRuleList = new List<ChargeRuleInfo>();
            InitFirstRewardRuleFlag = false;
            FirstChargeRewardRuleList = new List<ChargeRuleInfo>();
            FirstChargeRewardsList = new List<RewardItemElem>();
            McoinRewardFlag = false;
            MoneyRewardFlag = false;
        }

        /// <summary>
        /// Keeps the input order and gives an empty list for empty input. The two range bounds are
        /// copied per rule, but m_ListVipInfo is assigned by reference, so the ChargeRuleInfo and
        /// the ChargeRuleMsg share the same band list.
        /// </summary>
        private static List<ChargeRuleInfo> ToRuleInfo(List<ChargeRuleMsg> ruleList)
        {
            List<ChargeRuleInfo> list = new List<ChargeRuleInfo>();
            foreach (ChargeRuleMsg rule in ruleList)
            {
                ChargeRuleInfo info = new ChargeRuleInfo();
                info.m_nChargeRangeLower = rule.m_nChargeRangeLower;
                info.m_nChargeRangeUpper = rule.m_nChargeRangeUpper;
                info.m_ListVipInfo = rule.m_ListVipInfo;
                list.Add(info);
            }
            return list;
        }
    }
}

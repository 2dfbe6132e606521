using System.Collections.Generic;
using PrideLor.Client.Network.Charge;

namespace PrideLor.Client.Logic.Charge
{
    /// <summary>
    /// One recharge range and the rebate each VIP band gets for it.
    /// </summary>
    public class ChargeRuleInfo
    {
        public int m_nChargeRangeLower;
        public int m_nChargeRangeUpper;
        public List<ChargeRuleVipInfoMsg> m_ListVipInfo = new List<ChargeRuleVipInfoMsg>();
    }
}

/*
 * Holds one rule string: SetRuleData stores it, StrRuleData returns it, and ReleaseRuleData resets
 * it to null, which is also its starting value.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.RechargeRebate
{
    public class CRechargeRebateMgr
    {
        private string m_strRuleData = null;

        public string StrRuleData
        {
            get
            {
                return m_strRuleData;
            }
        }

        public void SetRuleData(string strData)
        {
            m_strRuleData = strData;
        }

        public void ReleaseRuleData()
        {
            m_strRuleData = null;
        }
    }
}

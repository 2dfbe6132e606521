using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The cumulative spend rebate: the amount spent so far and the rebate tiers. After the
    /// header: the total, then a ushort count of tiers.
    /// </summary>
    public class SpendRewardActivityInfo : CActivityCommonInfo
    {
        public int m_nSpendGrandTotal;
        public List<SpendRewardInfo> m_ListSpendInfo = new List<SpendRewardInfo>();

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            if (CheckSelfActivityType())
            {
                m_nSpendGrandTotal = DataIn.GetInt();
                m_ListSpendInfo.Clear();
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    SpendRewardInfo info = new SpendRewardInfo();
                    info.doDecode(DataIn);
                    m_ListSpendInfo.Add(info);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
            return m_ActivityType == (byte)ActivityType.Activity_SpendReward;
        }
    }
}

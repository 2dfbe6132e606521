using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The cumulative spend rebate: its kind (1 or 2, which the tier text tells apart), the
    /// amount spent so far and the rebate tiers. After the header: kind, total, then a ushort count
    /// of tiers.
    /// </summary>
    public class SpendRewardActivityInfo : CActivityCommonInfo
    {
        public byte m_type;
        public int m_nSpendGrandTotal;
        public List<SpendRewardInfo> m_ListSpendInfo = new List<SpendRewardInfo>();

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            if (CheckSelfActivityType())
            {
                m_type = DataIn.GetByte();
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

/*
 * VIP-value reward that holds one int: Load reads it from the stream, and Value returns it boxed
 * or sets it. RewardType reports Quest_Reward_VipValue.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    public class QuestVipRewardVipValue : IQuestReward
    {
        private int m_nVipValue;

        public QuestVipRewardVipValue()
        {

        }

        public static IQuestReward Create()
        {
            return new QuestVipRewardVipValue();
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_Reward_VipValue;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            m_nVipValue = xFs.ReadInt();
        }

        public override object Value
        {
            get
            {
                return m_nVipValue;
            }
            set
            {
                // The unboxing cast throws InvalidCastException for a non-int value and
                // NullReferenceException for null.
                m_nVipValue = (int)value;
            }
        }
    }
}

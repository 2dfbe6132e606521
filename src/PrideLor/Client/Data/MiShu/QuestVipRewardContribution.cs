/*
 * VIP contribution reward that holds one int: Load reads the int from the stream, and Value gets
 * it boxed as an object or sets it.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    public class QuestVipRewardContribution : IQuestReward
    {
        private int m_nContribution;

        public QuestVipRewardContribution()
        {

        }

        public static IQuestReward Create()
        {
            return new QuestVipRewardContribution();
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_VipReward_Contribution;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            m_nContribution = xFs.ReadInt();
        }

        public override object Value
        {
            get
            {
                return m_nContribution;
            }
            set
            {
                // Unboxing requires a boxed int. Any other type throws InvalidCastException, and
                // null throws NullReferenceException.
                m_nContribution = (int)value;
            }
        }
    }
}

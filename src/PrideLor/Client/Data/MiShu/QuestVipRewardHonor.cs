/*
 * VIP honor reward that holds one int: Load reads it from the stream, and Value returns it boxed
 * as an object or sets it from one.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    public class QuestVipRewardHonor : IQuestReward
    {
        private int m_nHonor;

        public QuestVipRewardHonor()
        {

        }

        public static IQuestReward Create()
        {
            return new QuestVipRewardHonor();
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_VipReward_Honor;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            m_nHonor = xFs.ReadInt();
        }

        public override object Value
        {
            get
            {
                return m_nHonor;
            }
            set
            {
                // The unboxing cast throws InvalidCastException for anything but a boxed int, and
                // NullReferenceException for null.
                m_nHonor = (int)value;
            }
        }
    }
}

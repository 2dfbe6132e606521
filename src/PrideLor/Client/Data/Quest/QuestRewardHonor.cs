/*
 * Keeps one integer reward amount read from quest data. Honor and Value are two views of the same
 * field, and GetRewardString inserts the amount into a localized template.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestRewardHonor : IQuestReward
    {
        public QuestRewardHonor()
        {
        }

        public static IQuestReward Create()
        {
            return new QuestRewardHonor();
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_Reward_Honor;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Consumes one int at the current stream position, so rewards must be loaded in their
            // written order.
            xFs.ReadInt(ref this.m_Honor);
        }

        public int Honor
        {
            get
            {
                return this.m_Honor;
            }
            set
            {
                this.m_Honor = value;
            }
        }

        public override object Value
        {
            get
            {
                return this.m_Honor;
            }
            set
            {
                // Only a boxed int unboxes here; a different numeric type, even when boxed, throws
                // InvalidCastException.
                this.m_Honor = (int)value;
            }
        }

        public override string GetRewardString()
        {
            return string.Format(CompleteString.Instance.cs_RewardHonor, this.m_Honor);
        }

        private int m_Honor;
    }
}

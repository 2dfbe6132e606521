/*
 * Stores one integer reward amount loaded from quest data. Contribution and Value read and write
 * the same field, one typed and one untyped, and GetRewardString puts the amount into a localized
 * template.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestRewardContribution : IQuestReward
    {
        public QuestRewardContribution()
        {
        }

        public static IQuestReward Create()
        {
            // Returns a new instance typed as the base reward; its amount stays 0 until Load is
            // called.
            return new QuestRewardContribution();
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_Reward_Contribution;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Fills the field through the ref overload, consuming one int at the stream's current
            // position.
            xFs.ReadInt(ref this.m_Contribution);
        }

        public int Contribution
        {
            get
            {
                return this.m_Contribution;
            }
            set
            {
                this.m_Contribution = value;
            }
        }

        public override object Value
        {
            get
            {
                return this.m_Contribution;
            }
            set
            {
                // The cast unboxes, so a boxed int is required; any other boxed type throws
                // InvalidCastException.
                this.m_Contribution = (int)value;
            }
        }

        public override string GetRewardString()
        {
            return string.Format(CompleteString.Instance.cs_RewardContribution, this.m_Contribution);
        }

        private int m_Contribution;
    }
}

/*
 * Keeps one integer reward amount loaded from quest data. Intimacy and Value both read and write
 * that one field, and GetRewardString formats it for display.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestRewardIntimacy : IQuestReward
    {
        public QuestRewardIntimacy()
        {
        }

        public static IQuestReward Create()
        {
            // Returns an unloaded instance as the base reward type, with the amount at 0 until
            // Load runs.
            return new QuestRewardIntimacy();
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_Reward_Intimacy;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadInt(ref this.m_Intimacy);
        }

        public int Intimacy
        {
            get
            {
                return this.m_Intimacy;
            }
            set
            {
                this.m_Intimacy = value;
            }
        }

        public override object Value
        {
            get
            {
                return this.m_Intimacy;
            }
            set
            {
                // The cast unboxes, so a boxed int is required; a boxed value of another type
                // throws InvalidCastException.
                this.m_Intimacy = (int)value;
            }
        }

        public override string GetRewardString()
        {
            // The amount fills the template's {0} placeholder; a template without one leaves the
            // amount out.
            return string.Format(CompleteString.Instance.cs_RewardIntimacy, this.m_Intimacy);
        }

        private int m_Intimacy;
    }
}

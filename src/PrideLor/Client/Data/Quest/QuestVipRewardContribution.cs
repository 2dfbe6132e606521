/*
 * Reads one integer amount from quest data and exposes it only through the untyped Value property,
 * with RewardType telling callers which reward it is.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestVipRewardContribution : IQuestReward
    {
        public QuestVipRewardContribution()
        {
        }

        public static IQuestReward Create()
        {
            // Returns a new instance as the base reward type; the amount stays 0 until Load is
            // called.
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
            // Consumes one int at the stream's current position.
            this.m_nContribution = xFs.ReadInt();
        }

        public override object Value
        {
            get
            {
                return this.m_nContribution;
            }
            set
            {
                // The cast unboxes, so only a boxed int is accepted; other boxed types throw
                // InvalidCastException.
                this.m_nContribution = (int)value;
            }
        }

        private int m_nContribution;
    }
}

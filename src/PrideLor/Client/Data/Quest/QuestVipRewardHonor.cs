/*
 * Reads one integer amount from quest data and exposes it only through the untyped Value property,
 * with RewardType identifying the reward kind.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestVipRewardHonor : IQuestReward
    {
        public QuestVipRewardHonor()
        {
        }

        public static IQuestReward Create()
        {
            // Returns a new instance typed as the base reward; the amount stays 0 until Load is
            // called.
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
            // Consumes one int at the stream's current position.
            this.m_nHonor = xFs.ReadInt();
        }

        public override object Value
        {
            get
            {
                return this.m_nHonor;
            }
            set
            {
                // The cast unboxes, so only a boxed int is accepted; other boxed types throw
                // InvalidCastException.
                this.m_nHonor = (int)value;
            }
        }

        private int m_nHonor;
    }
}

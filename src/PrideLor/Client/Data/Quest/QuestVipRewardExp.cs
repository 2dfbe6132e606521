/*
 * Reads one integer amount from quest data and exposes it only through the untyped Value property,
 * with RewardType identifying the reward kind.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestVipRewardExp : IQuestReward
    {
        public QuestVipRewardExp()
        {
        }

        public static IQuestReward Create()
        {
            // Returns an unloaded instance as the base reward type; the amount is 0 until Load
            // runs.
            return new QuestVipRewardExp();
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_VipReward_Exp;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Takes one int at the stream's current position.
            this.m_nExp = xFs.ReadInt();
        }

        public override object Value
        {
            get
            {
                return this.m_nExp;
            }
            set
            {
                // The cast unboxes, so only a boxed int works; a boxed long or uint throws
                // InvalidCastException.
                this.m_nExp = (int)value;
            }
        }

        private int m_nExp;
    }
}

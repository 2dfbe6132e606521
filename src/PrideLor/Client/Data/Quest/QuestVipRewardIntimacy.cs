/*
 * Reads one integer amount from quest data and exposes it only through the untyped Value property,
 * with RewardType telling callers which reward it is.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestVipRewardIntimacy : IQuestReward
    {
        public QuestVipRewardIntimacy()
        {
        }

        public static IQuestReward Create()
        {
            // Returns an unloaded instance as the base reward type; the amount is 0 until Load
            // runs.
            return new QuestVipRewardIntimacy();
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_VipReward_Intimacy;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Takes one int from the stream's current position.
            this.m_nIntimacy = xFs.ReadInt();
        }

        public override object Value
        {
            get
            {
                return this.m_nIntimacy;
            }
            set
            {
                // The cast unboxes, so only a boxed int is accepted; a boxed value of any other
                // type throws InvalidCastException.
                this.m_nIntimacy = (int)value;
            }
        }

        private int m_nIntimacy;
    }
}

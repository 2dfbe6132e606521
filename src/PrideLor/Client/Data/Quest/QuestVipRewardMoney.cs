/*
 * Reads one integer amount from quest data and exposes it only through the untyped Value property,
 * with RewardType identifying the reward kind.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestVipRewardMoney : IQuestReward
    {
        public QuestVipRewardMoney()
        {
        }

        public static IQuestReward Create()
        {
            // Returns a new instance as the base reward type; the amount stays 0 until Load is
            // called.
            return new QuestVipRewardMoney();
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_VipReward_Money;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Consumes one int at the stream's current position.
            this.m_nMoney = xFs.ReadInt();
        }

        public override object Value
        {
            get
            {
                return this.m_nMoney;
            }
            set
            {
                // The cast unboxes, so only a boxed int works; other boxed types throw
                // InvalidCastException.
                this.m_nMoney = (int)value;
            }
        }

        private int m_nMoney;
    }
}

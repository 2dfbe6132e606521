/*
 * VIP money reward that holds one int: Load reads it from the stream, and Value exposes it as a
 * boxed object or replaces it.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    public class QuestVipRewardMoney : IQuestReward
    {
        private int m_nMoney;

        public QuestVipRewardMoney()
        {

        }

        public static IQuestReward Create()
        {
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
            m_nMoney = xFs.ReadInt();
        }

        public override object Value
        {
            get
            {
                return m_nMoney;
            }
            set
            {
                // Only a boxed int can be assigned here; other types throw InvalidCastException,
                // and null throws NullReferenceException.
                m_nMoney = (int)value;
            }
        }
    }
}

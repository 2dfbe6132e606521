/*
 * VIP experience reward that holds one int: Load reads it from the stream, and Value exposes it as
 * a boxed object or replaces it.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    public class QuestVipRewardExp : IQuestReward
    {
        private int m_nExp;

        public QuestVipRewardExp()
        {

        }

        public static IQuestReward Create()
        {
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
            m_nExp = xFs.ReadInt();
        }

        public override object Value
        {
            get
            {
                return m_nExp;
            }
            set
            {
                // The setter accepts only a boxed int; other types throw InvalidCastException and
                // null throws NullReferenceException.
                m_nExp = (int)value;
            }
        }
    }
}

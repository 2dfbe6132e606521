/*
 * VIP intimacy reward that holds one int: Load reads the value from the stream, and Value returns
 * it boxed or replaces it.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    public class QuestVipRewardIntimacy : IQuestReward
    {
        private int m_nIntimacy;

        public QuestVipRewardIntimacy()
        {

        }

        public static IQuestReward Create()
        {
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
            m_nIntimacy = xFs.ReadInt();
        }

        public override object Value
        {
            get
            {
                return m_nIntimacy;
            }
            set
            {
                // The setter must receive a boxed int; any other type throws InvalidCastException,
                // and null throws NullReferenceException.
                m_nIntimacy = (int)value;
            }
        }
    }
}

/*
 * VIP bind-coin reward that holds one int: Load reads it from the stream, and Value returns it
 * boxed or replaces it.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    public class QuestVipRewardBindMCoin : IQuestReward
    {
        private int m_nBindMoney;

        public QuestVipRewardBindMCoin()
        { }

        public static IQuestReward Create()
        {
            return new QuestVipRewardBindMCoin();
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_VipReward_BindMCoin;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            m_nBindMoney = xFs.ReadInt();
        }

        public override object Value
        {
            get
            {
                return m_nBindMoney;
            }
            set
            {
                // The unboxing cast throws InvalidCastException unless value is a boxed int, and a
                // null value throws NullReferenceException.
                m_nBindMoney = (int)value;
            }
        }
    }
}

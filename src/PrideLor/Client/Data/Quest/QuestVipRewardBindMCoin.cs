/*
 * Reads one integer amount from quest data and exposes it only through the untyped Value property,
 * with RewardType identifying the kind of reward.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestVipRewardBindMCoin : IQuestReward
    {
        public QuestVipRewardBindMCoin()
        {
        }

        public static IQuestReward Create()
        {
            // Returns an unloaded instance as the base reward type; the amount is 0 until Load
            // runs.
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
            // Takes one int from the stream's current position.
            this.m_nBindMoney = xFs.ReadInt();
        }

        public override object Value
        {
            get
            {
                return this.m_nBindMoney;
            }
            set
            {
                // The cast unboxes, so only a boxed int is accepted; other boxed types throw
                // InvalidCastException.
                this.m_nBindMoney = (int)value;
            }
        }

        private int m_nBindMoney;
    }
}

/*
 * Reads one integer amount from quest data and exposes it only through the untyped Value property,
 * while RewardType reports which reward type it is.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestVipRewardVipValue : IQuestReward
    {
        public QuestVipRewardVipValue()
        {
        }

        public static IQuestReward Create()
        {
            // Returns an unloaded instance as the base reward type; the amount is 0 until Load
            // runs.
            return new QuestVipRewardVipValue();
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_Reward_VipValue;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Takes one int from the stream's current position.
            this.m_nVipValue = xFs.ReadInt();
        }

        public override object Value
        {
            get
            {
                return this.m_nVipValue;
            }
            set
            {
                // The cast unboxes, so only a boxed int is accepted; other boxed types throw
                // InvalidCastException.
                this.m_nVipValue = (int)value;
            }
        }

        private int m_nVipValue;
    }
}

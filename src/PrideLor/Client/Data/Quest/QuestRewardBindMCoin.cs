/*
 * Holds one integer reward amount read from quest data, exposes it untyped through Value and
 * formats it into a reward line with a localized template.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestRewardBindMCoin : IQuestReward
    {
        public QuestRewardBindMCoin()
        {
        }

        public static IQuestReward Create()
        {
            return new QuestRewardBindMCoin();
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_Reward_BindMCoin;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Consumes one int at the stream's current position, so the caller must load rewards
            // in the same order their fields were written.
            this.m_BindMCoin = xFs.ReadInt();
        }

        public override object Value
        {
            get
            {
                return this.m_BindMCoin;
            }
            set
            {
                // The cast unboxes, so only a boxed int is accepted; a boxed long or uint throws
                // InvalidCastException.
                this.m_BindMCoin = (int)value;
            }
        }

        public override string GetRewardString()
        {
            return string.Format(CompleteString.Instance.cs_RewardBindMCoin, this.m_BindMCoin);
        }

        private int m_BindMCoin;
    }
}

/*
 * Holds one integer reward amount read from quest data. VipValue and Value read and write the same
 * field, and GetRewardString formats it with a localized template.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestRewardVipValue : IQuestReward
    {
        public QuestRewardVipValue()
        {
        }

        public static IQuestReward Create()
        {
            // Returns a fresh instance typed as the base reward, with the amount at 0 until Load
            // is called.
            return new QuestRewardVipValue();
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
            // Consumes one int at the stream's current position through the ref overload.
            xFs.ReadInt(ref this.m_VipValue);
        }

        public int VipValue
        {
            get
            {
                return this.m_VipValue;
            }
            set
            {
                this.m_VipValue = value;
            }
        }

        public override object Value
        {
            get
            {
                return this.m_VipValue;
            }
            set
            {
                // The cast unboxes, so only a boxed int works; other boxed types throw
                // InvalidCastException.
                this.m_VipValue = (int)value;
            }
        }

        public override string GetRewardString()
        {
            return string.Format(CompleteString.Instance.cs_RewardVip, this.m_VipValue);
        }

        private int m_VipValue;
    }
}

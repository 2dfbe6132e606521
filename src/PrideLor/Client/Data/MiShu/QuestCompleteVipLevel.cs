using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: reach a VIP level, read as a ushort; the level is the target.
    /// </summary>
    public class QuestCompleteVipLevel : IQuestComplete
    {
        private ushort m_VipLevel;

        public static IQuestComplete Create()
        {
            return new QuestCompleteVipLevel();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_VipLevel; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_VipLevel = xFs.ReadUShort();
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return m_VipLevel;
        }
    }
}

using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: reach a role level, read as a ushort; the level is the target.
    /// </summary>
    public class QuestCompleteLevel : IQuestComplete
    {
        private ushort m_Level;

        public static IQuestComplete Create()
        {
            return new QuestCompleteLevel();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_Level; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Level = xFs.ReadUShort();
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return m_Level;
        }
    }
}

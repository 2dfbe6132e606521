using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: reach a total contribution in the dance group, read as a uint target.
    /// </summary>
    public class QuestCompleteDanceGroupTotalContribution : IQuestComplete
    {
        private uint m_TotalContribution;

        public static IQuestComplete Create()
        {
            return new QuestCompleteDanceGroupTotalContribution();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_DanceGroupTotalContribution; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_TotalContribution = xFs.ReadUInt();
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return (int)m_TotalContribution;
        }
    }
}

using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: the dance group reaches a total honor, read as a uint target.
    /// </summary>
    public class QuestCompleteDanceGroupTotalHonor : IQuestComplete
    {
        private uint m_TotalHonor;

        public static IQuestComplete Create()
        {
            return new QuestCompleteDanceGroupTotalHonor();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_DanceGroupTotalHonor; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_TotalHonor = xFs.ReadUInt();
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return (int)m_TotalHonor;
        }
    }
}

using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: play the magic lamp a number of times, read as a uint target.
    /// </summary>
    public class QuestCompleteMagiclamp : IQuestComplete
    {
        private uint m_Count;

        public static IQuestComplete Create()
        {
            return new QuestCompleteMagiclamp();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_Magiclamp; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Count = xFs.ReadUInt();
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return (int)m_Count;
        }
    }
}

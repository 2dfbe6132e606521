/*
 * Holds the lover intimacy a quest asks for: Load reads one uint from the quest stream and
 * GetCompleteTarget returns it cast to int, with no text or count of its own.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: reach an intimacy with the lover, read as a uint target.
    /// </summary>
    public class QuestCompleteIntimacy : IQuestComplete
    {
        private uint m_Intimacy;

        public static IQuestComplete Create()
        {
            return new QuestCompleteIntimacy();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_Intimacy; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Intimacy = xFs.ReadUInt();
        }

        /// <summary>
        /// The item argument is not read, so the target is the same for any quest.
        /// </summary>
        public override int GetCompleteTarget(QuestItem item)
        {
            return (int)m_Intimacy;
        }
    }
}

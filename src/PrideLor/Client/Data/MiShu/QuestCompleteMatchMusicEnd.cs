/*
 * Keeps how many matched songs a quest requires: Load reads one uint and GetCompleteTarget returns
 * it, while the goal's text and count fall back to the base.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: finish a number of matched songs, read as a uint target.
    /// </summary>
    public class QuestCompleteMatchMusicEnd : IQuestComplete
    {
        /// <summary>
        /// Zero until Load reads it.
        /// </summary>
        private uint m_Count;

        public static IQuestComplete Create()
        {
            return new QuestCompleteMatchMusicEnd();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_MatchMusicEnd; }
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

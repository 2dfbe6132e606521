/*
 * Reads the dance-group contribution a player must reach as one uint from the quest stream and
 * reports it as the goal's target; the goal's text and count stay the base's null and 0.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: reach a contribution in the dance group, read as a uint target.
    /// </summary>
    public class QuestCompleteDanceGroupContribution : IQuestComplete
    {
        private uint m_Contribution;

        public static IQuestComplete Create()
        {
            return new QuestCompleteDanceGroupContribution();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_DanceGroupContribution; }
        }

        /// <summary>
        /// Until this runs, GetCompleteTarget returns 0.
        /// </summary>
        public override void Load(XQFileStream xFs)
        {
            m_Contribution = xFs.ReadUInt();
        }

        public override int GetCompleteTarget(QuestItem item)
        {
            return (int)m_Contribution;
        }
    }
}

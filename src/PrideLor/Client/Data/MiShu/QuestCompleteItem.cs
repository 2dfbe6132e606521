using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// One required item of an item goal: its ID and the quantity required, read as a quest item
    /// record.
    /// </summary>
    public class QuestCompleteItem : IQuestComplete
    {
        private CQuestItem m_Item = new CQuestItem();

        public static IQuestComplete Create()
        {
            return new QuestCompleteItem();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_Item; }
        }

        public CQuestItem Item
        {
            get { return m_Item; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Item.ReadDoc(ref xFs);
        }
    }
}

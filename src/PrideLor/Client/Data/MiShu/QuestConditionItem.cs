using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// One item entry of an item condition, read as a quest item record.
    /// </summary>
    public class QuestConditionItem : IQuestCondition
    {
        private CQuestItem m_Item = new CQuestItem();

        public static IQuestCondition Create()
        {
            return new QuestConditionItem();
        }

        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_Item; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Item.ReadDoc(ref xFs);
        }
    }
}

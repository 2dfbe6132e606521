using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: use the listed items, each the required number of times.
    /// </summary>
    public class QuestCompleteUseItem : QuestCompleteItemList
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteUseItem();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_UseItem; }
        }
    }
}

using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: hold the listed items in the bag.
    /// </summary>
    public class QuestCompleteHasItems : QuestCompleteItemList
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteHasItems();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_HasItems; }
        }
    }
}

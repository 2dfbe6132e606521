/*
 * An item-list quest goal that differs from its base only in the completion type it reports; all
 * loading and item data come from QuestCompleteItemList.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: obtain the listed items.
    /// </summary>
    public class QuestCompleteObtainItem : QuestCompleteItemList
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteObtainItem();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_ObtainItem; }
        }
    }
}

using PrideLor.Client.Common;

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: wear the listed clothes (their item IDs are the cloth groups QuestData watches).
    /// </summary>
    public class QuestCompleteUseCloth : QuestCompleteItemList
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteUseCloth();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_UseCloth; }
        }
    }
}

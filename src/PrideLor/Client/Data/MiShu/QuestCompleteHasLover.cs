namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: have a lover. It carries no fields.
    /// </summary>
    public class QuestCompleteHasLover : IQuestComplete
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteHasLover();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_HasLover; }
        }
    }
}

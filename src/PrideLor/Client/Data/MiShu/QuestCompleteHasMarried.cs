namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: be married. It carries no fields.
    /// </summary>
    public class QuestCompleteHasMarried : IQuestComplete
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteHasMarried();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_HasMarried; }
        }
    }
}

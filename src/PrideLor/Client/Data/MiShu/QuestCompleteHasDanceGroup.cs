namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// Goal: be in a dance group. It carries no fields; QuestData listens for the join event.
    /// </summary>
    public class QuestCompleteHasDanceGroup : IQuestComplete
    {
        public static IQuestComplete Create()
        {
            return new QuestCompleteHasDanceGroup();
        }

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_HasDanceGroup; }
        }
    }
}

namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// The quest states QuestData tells apart, on the QuestState scale: Finished is a quest done
    /// with its reward waiting (4), Removed one whose reward was taken (5), which leaves the log.
    /// </summary>
    public enum EQuestStatus : byte
    {
        Finished = 4,
        Removed = 5
    }
}

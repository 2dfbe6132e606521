namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// A quest's state as the quest lists show it: its reward can be taken (QuestState.UnAward) or
    /// was taken (QuestState.HaveAward, which QuestLogic sets when the reward comes).
    /// </summary>
    public enum QuestUIState : byte
    {
        CanGetReward = QuestState.UnAward,
        HasGetReward = QuestState.HaveAward,
    }
}

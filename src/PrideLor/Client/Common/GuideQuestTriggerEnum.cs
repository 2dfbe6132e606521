namespace PrideLor.Client.Common
{
    /// <summary>
    /// Steps of the guide quests that screens report on the QuestFunction event.
    /// </summary>
    public enum GuideQuestTriggerEnum : uint
    {
        ApplyForFriend,
    }
}

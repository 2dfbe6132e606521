namespace PrideLor.Client.Common
{
    /// <summary>
    /// Names of Messenger events the screens raise among themselves; each name is its own value,
    /// like LogicEvent's.
    /// </summary>
    public static class NetMessage
    {
        public const string QuestFunction = LogicEvent.QuestFunction;
        public const string Show_FriendSearchUI = "Show_FriendSearchUI";
    }
}

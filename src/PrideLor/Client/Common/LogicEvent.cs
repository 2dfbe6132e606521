namespace PrideLor.Client.Common
{
    /// <summary>
    /// Names of Messenger events the logics raise; each name is its own value, so a listener may
    /// also name the event by its text, as the quest screens do with "QuestFunction".
    /// </summary>
    public static class LogicEvent
    {
        public const string QuestFunction = "QuestFunction";
        public const string PHOTOCAPTURE_SHOW_EFFECT = "PHOTOCAPTURE_SHOW_EFFECT";
        public const string STARMENTOR_ONTIMEREFRESH = "STARMENTOR_ONTIMEREFRESH";
        public const string CONSTELLATION_CHANGED = "CONSTELLATION_CHANGED";
    }
}

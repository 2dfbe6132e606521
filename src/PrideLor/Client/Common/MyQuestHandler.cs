namespace PrideLor.Client.Common
{
    /// <summary>
    /// Missing from the first commit and written from LanternData, which broadcasts these as
    /// "QuestFunction" tags when a lantern guide step ends; QuestData reads a tag as a
    /// CompleteUseFunction, so each takes the value of its magic-lamp guide there.
    /// </summary>
    public enum MyQuestHandler : uint
    {
        LanternClickRoom = 33,
        LanternMultiIntroFinished = 34,
        LanternClickSingleRoom = 35,
        LanternExchangeIntroFinished = 36,
    }
}

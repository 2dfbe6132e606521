namespace PrideLor.Client.Common
{
    /// <summary>
    /// The guide functions that LanternData broadcasts as "QuestFunction" tags when a lantern guide
    /// step ends; QuestData reads a tag as a CompleteUseFunction, so each takes the value of its
    /// magic-lamp guide there.
    /// </summary>
    public enum MyQuestHandler : uint
    {
        LanternClickRoom = 33,
        LanternMultiIntroFinished = 34,
        LanternClickSingleRoom = 35,
        LanternExchangeIntroFinished = 36,
    }
}

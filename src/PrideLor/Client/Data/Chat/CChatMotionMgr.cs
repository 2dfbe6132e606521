namespace PrideLor.Client.Data.Chat
{
    /// <summary>
    /// Chat emoticon, group and skin tables.
    /// </summary>
    public class CChatMotionMgr : StaticDataMgrBase
    {
    }
}

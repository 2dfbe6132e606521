namespace PrideLor.Client.Data.BigEmoji
{
    /// <summary>
    /// Big emoji table.
    /// </summary>
    public class CBigEmojiDataMgr : StaticDataMgrBase
    {
    }
}

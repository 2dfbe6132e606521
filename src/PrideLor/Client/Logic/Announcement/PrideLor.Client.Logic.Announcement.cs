/*
 * Announcement categories, and whether an announcement hyperlink leads nowhere, to Mall or to
 * Recharge.
 */
namespace PrideLor.Client.Logic.Announcement
{
    public enum AnnounceType : byte
    {
        Announce,
        Active,
        News
    }

    public enum HyperlinkType : byte
    {
        None,
        Mall,
        Recharge
    }
}

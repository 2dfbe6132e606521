namespace PrideLor.Client.Logic.Studio
{
    /// <summary>
    /// Why the studio is about to close, as the soon-close notice tells it; for both the host is
    /// offered a renewal.
    /// </summary>
    public enum StudioNotifyType : byte
    {
        StudioClosed,
        StudioBoardClosed,
    }
}

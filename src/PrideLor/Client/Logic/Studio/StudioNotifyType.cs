namespace PrideLor.Client.Logic.Studio
{
    /// <summary>
    /// Missing from the first commit and written from its callers: why the studio is about to
    /// close, as the soon-close notice tells it; for both the host is offered a renewal.
    /// </summary>
    public enum StudioNotifyType : byte
    {
        StudioClosed,
        StudioBoardClosed,
    }
}

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The error kinds of a failed try to enter a wedding room that the chat screen tells apart; a
    /// player who is dancing gets no tip.
    /// </summary>
    public enum WeddingRoomErrorType : byte
    {
        WRT_DANCING,
    }
}

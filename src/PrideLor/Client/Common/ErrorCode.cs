namespace PrideLor.Client.Common
{
    /// <summary>
    /// The error codes that LanternData compares an energy claim's failure reason with; PlayerEmoji
    /// takes Error_OK (0) for success.
    /// </summary>
    public enum ErrorCode : ushort
    {
        Error_OK = 0,
        ITEM_FAMILIARITY_NOT_ENOUGH,
    }
}

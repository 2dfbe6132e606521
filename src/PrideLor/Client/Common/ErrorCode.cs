namespace PrideLor.Client.Common
{
    /// <summary>
    /// Missing from the first commit and written from LanternData, which compares an energy
    /// claim's failure reason with it, and PlayerEmoji, which takes Error_OK (0) for success.
    /// </summary>
    public enum ErrorCode : ushort
    {
        Error_OK = 0,
        ITEM_FAMILIARITY_NOT_ENOUGH,
    }
}

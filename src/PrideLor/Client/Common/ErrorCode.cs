namespace PrideLor.Client.Common
{
    /// <summary>
    /// Missing from the first commit and written from LanternData, which compares an energy
    /// claim's failure reason with it.
    /// </summary>
    public enum ErrorCode : ushort
    {
        ITEM_FAMILIARITY_NOT_ENOUGH,
    }
}

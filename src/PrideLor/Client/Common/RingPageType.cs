/*
 * Byte-sized ring page tabs: None 0, then three pages 1 to 3.
 */
namespace PrideLor.Client.Common
{
    public enum RingPageType : byte
    {
        None,
        CommonRing,
        SpecialRing,
        WeddingDress
    }
}

/*
 * Byte-sized guide steps: open/close pairs take 1–4, and Max 5 is one past the last.
 */
namespace PrideLor.Client.Common
{
    public enum GuideNewFunctStep : byte
    {
        None = 0,
        OpenStarShow = 1,
        CloseStarShow = 2,
        OpenCatTreasure = 3,
        CloseCatTreasure = 4,
        Max = 5,
    }
}

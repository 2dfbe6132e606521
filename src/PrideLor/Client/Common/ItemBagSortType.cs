
/*
 * Begin and Default share 0. Valid sort types run from 0 to 4, and End 5 is excluded.
 */
namespace PrideLor.Client.Common
{
    public enum ItemBagSortType : byte
    {
        SortType_Begin = 0,
        SortType_Default = 0,
        SortType_Time_UP = 1,
        SortType_Time_Down = 2,
        SortType_Fashion_UP = 3,
        SortType_Fashion_Down = 4,
        SortType_End = 5, // 千万不要越界
    }
}

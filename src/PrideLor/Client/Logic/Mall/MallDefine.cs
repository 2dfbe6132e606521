using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// Describes a mall UI tab by its display name and the goods types it lists.
    /// </summary>
    public interface IMallUICategoryInfo
    {
        string CategoryName { get; }
        GoodsType[] GoodsTypes { get; }
    }

    public enum MallSpecialState : byte
    {
        None,

        ComingSoon,
        OnSale,
        Finished
    }

    public enum MallSpecialSearchType : byte
    {
        None,

        GroupBuying,
        LimitedEdition,
        Auction
    }

    /// <summary>
    /// Begin and Default share the value 0, so a range loop from Begin to End covers Default
    /// through Fashion_Down.
    /// </summary>
    public enum SortType : byte
    {
        SortType_Begin = 0,

        /// <summary>
        /// 默认值
        /// </summary>
        SortType_Default = 0,
        /// <summary>
        /// 价格从低到高
        /// </summary>
        SortType_Price_UP,
        /// <summary>
        /// 价格从高到低
        /// </summary>
        SortType_Price_Down,
        /// <summary>
        /// 时尚值从低到高
        /// </summary>
        SortType_Fashion_UP,
        /// <summary>
        /// 时尚值从高到低
        /// </summary>
        SortType_Fashion_Down,

        /// <summary>
        /// End is 5, one past the last real sort order; it is a bound, not an order.
        /// </summary>
        SortType_End,
        SortType_Time_UP,
        SortType_Time_Down,
        /// <summary>
        /// Another version's names, which the cloth decompose's comparers use: its default order
        /// and its fashion value orders, from low to high and from high to low.
        /// </summary>
        SortType_Quality = SortType_Default,
        SortType_Price = SortType_Fashion_UP,
        SortType_TimeLimit = SortType_Fashion_Down,
    }
}

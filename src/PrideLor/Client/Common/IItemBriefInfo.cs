
namespace PrideLor.Client.Common
{
    /// <summary>
    /// Count is a ushort, so one entry holds at most 65535 items.
    /// </summary>
    public interface IItemBriefInfo
    {
        uint ItemId { get; }
        /// <summary>
        /// 物品数量
        /// </summary>
        ushort Count { get; }
        /// <summary>
        /// 时效
        /// </summary>
        int Matune { get; }
    }
}

using PrideLor.Client.Network;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Couple
{
    /// <summary>
    /// One photo frame on a couple's photo wall; StyleID picks its look, while ID identifies the
    /// frame itself.
    /// </summary>
    public interface IPhotoFrameInfo
    {
        /// <summary>
        /// 相框编号
        /// </summary>
        int ID { get; set; }
        /// <summary>
        /// 相框样式编号
        /// </summary>
        int StyleID { get; set; }
        /// <summary>
        /// 相框状态
        /// </summary>
        EPhotoFrameState State { get; set; }
        /// <summary>
        /// 是否符合解锁的条件
        /// </summary>
        bool MeetTheNeedsOfUnlock { get; set; }
        /// <summary>
        /// 所需物品（若无，则为null）
        /// </summary>
        RewardItemElem NeedItem { get; set; }
    }
}

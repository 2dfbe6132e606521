using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Couple
{
    /// <summary>
    /// One photo wall style; unlocking checks both EnoughIntimacyIndex and EnoughMedal, with
    /// UnlockNeedItem as an optional cost.
    /// </summary>
    public interface IPhotoWallStyle
    {
        /// <summary>
        /// 是否处于锁住状态
        /// </summary>
        bool LockState { get; set; }
        /// <summary>
        /// 是否被选择
        /// </summary>
        bool Selected { get; set; }
        /// <summary>
        /// 是否正在被试用
        /// </summary>
        bool Trying { get; set; }
        /// <summary>
        /// 相片墙编号
        /// </summary>
        int ID { get; set; }
        /// <summary>
        /// 亲密度编号
        /// </summary>
        int IntimacyIndex { get; set; }
        /// <summary>
        /// 相框最大数
        /// </summary>
        int MaxNum { get; set; }
        /// <summary>
        /// 是否满足亲密度的解锁条件
        /// </summary>
        bool EnoughIntimacyIndex { get; set; }
        /// <summary>
        /// 是否满足勋章的解锁条件
        /// </summary>
        bool EnoughMedal { get; set; }
        /// <summary>
        /// 所需物品（若无，则为null）
        /// </summary>
        RewardItemElem UnlockNeedItem { get; set; }
    }
}

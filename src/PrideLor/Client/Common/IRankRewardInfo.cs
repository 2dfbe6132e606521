using System.Collections.Generic;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// 名次奖励信息接口
    /// </summary>
    public interface IRankRewardInfo
    {
        /// <summary>
        /// 名次开始
        /// </summary>
        int Begin
        {
            get;
        }

        /// <summary>
        /// 名次结束
        /// </summary>
        int End
        {
            get;
        }
        /// <summary>
        /// 可视物品奖励
        /// </summary>
        IList<object> RewardList
        {
            // Elements are plain object; each reader must cast them to the type it expects.
            get;
        }
    }
}

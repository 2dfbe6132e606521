/*
 * Read-only reward made of a list of IItemBriefInfo items and two int money amounts, one of them
 * bound.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// 奖励信息基本接口
    /// </summary>
    public interface IRewardBase
    {
        IList<IItemBriefInfo> RewardItems
        {
            get;
        }
        int Money
        {
            get;
        }
        int BindMoney
        {
            get;
        }
    }
}

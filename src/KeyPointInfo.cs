using UnityEngine;

using PrideLor.Client.Network;

/// <summary>
/// key point 的信息
/// </summary>
public class KeyPointInfo
{
    /// <summary>
    /// 节点所代表的 天数  
    /// </summary>
    public ESignInDay curDay;

    /// <summary>
    /// 节点代表的天数
    /// </summary> 
    public ESignInDay dayID;
    /// <summary>
    /// Reward shown for this day.
    /// </summary>
    public RewardItemElem rewardItem;
    /// <summary>
    /// 天数 是否已经成功签到
    /// </summary>
    public bool hasGetReward;
    /// <summary>
    /// 天数 是否处于激活状态
    /// </summary>
    public bool isActive = false;
}

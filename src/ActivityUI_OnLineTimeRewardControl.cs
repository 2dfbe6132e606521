using System.Collections.Generic;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

/// <summary>
/// 活动中心：在线时长奖励
/// </summary>
public class ActivityUI_OnLineTimeRewardControl : ActivityUI_RewardLevControl<ActivityUI_RewardLevItem>
{
    /// <summary>
    /// One row a reward of AllActivityData.m_OnLineTimeInfo, by its index; the current one can be
    /// taken once its time has run out and it is not taken yet.
    /// </summary>
    public void InitOnLineReward(bool reposition, bool needJump)
    {
        OnLineTimeRewardInfo info = AllActivityData.m_OnLineTimeInfo;
        InitRewardLev<OnLineTimeItem>(info.m_OnLineTimeList, (item, reward) => MoveRewardPos(item.SetRewardLevItem(reward.m_nIndex.ToString(),
            reward.m_nIndex == info.m_CurIndex && !reward.m_bAlreadyGet && info.CanGetReward(), new List<RewardItemElem>(), 0, 0,
            wnd => wnd.RequestGetOnLineTimeReward())), reposition);
    }
}

/*
 * Lists the tiers of AllActivityData.m_SpendRewardInfo as ActivityUI_SpendRewardLevItem rows,
 * handing each row this page, whose SetSpendRewardPos moves the next row down and whose
 * ClickGetReward sends the claim.
 */
using UnityEngine;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;

/// <summary>
/// 活动中心：累计消费奖励，逐档排列
/// </summary>
public class ActivityUI_SpendRewardControl : ActivityUI_RewardLevControl<ActivityUI_SpendRewardLevItem>
{
    /// <summary>
    /// One row a tier of AllActivityData.m_SpendRewardInfo, each below the one before.
    /// </summary>
    public void InitSpendReward(bool reposition)
    {
        // Unlike the recharge page, the lambda does not move the position itself; the row is given
        // the page instead.
        InitRewardLev<SpendRewardInfo>(AllActivityData.m_SpendRewardInfo.m_ListSpendInfo, (item, info) => item.SetRewardLevItem(info, this), reposition);
    }

    public void SetSpendRewardPos(Vector3 offset)
    {
        MoveRewardPos(offset);
    }

    public void ClickGetReward(byte index)
    {
        ActivityCenterUI_Control wnd = NGUITools.FindInParents<ActivityCenterUI_Control>(gameObject);
        // Outside an activity center window the click sends nothing.
        if (wnd != null)
        {
            wnd.RequestGetSpendReward(index);
        }
    }
}

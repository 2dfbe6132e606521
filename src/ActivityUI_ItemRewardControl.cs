using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;

/// <summary>
/// 活动中心：道具兑换奖励，逐档排列
/// </summary>
public class ActivityUI_ItemRewardControl : ActivityUI_RewardLevControl<ActivityUI_ItemRewardLevItem>
{
    /// <summary>
    /// The radio group of every tier's reward choices, so one choice is checked across them.
    /// </summary>
    [SerializeField]
    private Transform m_CheckboxRoot;

    /// <summary>
    /// One row a tier of AllActivityData.m_ItemRewardInfo, each below the one before.
    /// </summary>
    public void InitItemReward(bool reposition)
    {
        InitRewardLev<ItemRewardInfo>(AllActivityData.m_ItemRewardInfo.m_ListRewardInfo, (item, info) => item.SetRewardLevItem(info, this, m_CheckboxRoot), reposition);
    }

    public void SetItemRewardPos(Vector3 offset)
    {
        MoveRewardPos(offset);
    }

    public void ClickGetReward(byte index)
    {
        ActivityCenterUI_Control wnd = NGUITools.FindInParents<ActivityCenterUI_Control>(gameObject);
        if (wnd != null)
        {
            wnd.RequestGetItemReward(index);
        }
    }

    public void OnClickPreview(CItemInfo itemInfo)
    {
        ActivityCenterUI_Control wnd = NGUITools.FindInParents<ActivityCenterUI_Control>(gameObject);
        if (wnd != null)
        {
            wnd.ShowFullPreview(itemInfo, PlayerStyleType.None, null);
        }
    }
}

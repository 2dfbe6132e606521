using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;

/// <summary>
/// 活动中心：道具兑换奖励，逐档排列
/// </summary>
public class ActivityUI_ItemRewardControl : MonoBehaviour
{
    public Vector3 m_ItemRewardPos = Vector3.zero;

    public void InitItemReward(bool reposition)
    {
        m_ItemRewardPos = Vector3.zero;
    }

    /// <summary>
    /// 每档排好后，下一档向下移 offset.y
    /// </summary>
    public void SetItemRewardPos(Vector3 offset)
    {
        m_ItemRewardPos.y -= offset.y;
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

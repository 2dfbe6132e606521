using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;

/// <summary>
/// 活动中心：道具兑换奖励，逐档排列
/// </summary>
public class ActivityUI_ItemRewardControl : MonoBehaviour
{
    [SerializeField]
    private Transform m_Parent;
    [SerializeField]
    private UIDraggablePanel m_RewardPanel;
    [SerializeField]
    private UISimpleGrid m_RewardLevGrid;
    [SerializeField]
    private GameObject m_RewardLevPrefab;
    /// <summary>
    /// The radio group of every tier's reward choices, so one choice is checked across them.
    /// </summary>
    [SerializeField]
    private Transform m_CheckboxRoot;

    public Vector3 m_ItemRewardPos = Vector3.zero;

    private DragpanelItemCache<ActivityUI_ItemRewardLevItem> m_ItemCache = null;

    /// <summary>
    /// One row a tier of AllActivityData.m_ItemRewardInfo, each below the one before.
    /// </summary>
    public void InitItemReward(bool reposition)
    {
        m_ItemRewardPos = Vector3.zero;
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<ActivityUI_ItemRewardLevItem>(m_RewardLevPrefab, m_RewardLevGrid);
        }
        m_ItemCache.ResetCache();

        foreach (ItemRewardInfo info in AllActivityData.m_ItemRewardInfo.m_ListRewardInfo)
        {
            ActivityUI_ItemRewardLevItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.transform.parent = m_Parent;
                item.transform.localPosition = m_ItemRewardPos;
                item.transform.localScale = Vector3.one;
                item.SetRewardLevItem(info, this, m_CheckboxRoot);
            }
        }

        if (reposition && m_RewardPanel != null)
        {
            m_RewardPanel.ResetPosition();
        }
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

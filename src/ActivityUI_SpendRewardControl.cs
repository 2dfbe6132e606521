using UnityEngine;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;

/// <summary>
/// 活动中心：累计消费奖励，逐档排列
/// </summary>
public class ActivityUI_SpendRewardControl : MonoBehaviour
{
    [SerializeField]
    private Transform m_Parent;
    [SerializeField]
    private UIDraggablePanel m_RewardPanel;
    [SerializeField]
    private UISimpleGrid m_RewardLevGrid;
    [SerializeField]
    private GameObject m_RewardLevPrefab;

    public Vector3 m_SpendRewardPos = Vector3.zero;

    private DragpanelItemCache<ActivityUI_SpendRewardLevItem> m_ItemCache = null;

    /// <summary>
    /// One row a tier of AllActivityData.m_SpendRewardInfo, each below the one before.
    /// </summary>
    public void InitSpendReward(bool reposition)
    {
        m_SpendRewardPos = Vector3.zero;
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<ActivityUI_SpendRewardLevItem>(m_RewardLevPrefab, m_RewardLevGrid);
        }
        m_ItemCache.ResetCache();

        foreach (SpendRewardInfo info in AllActivityData.m_SpendRewardInfo.m_ListSpendInfo)
        {
            ActivityUI_SpendRewardLevItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.transform.parent = m_Parent;
                item.transform.localPosition = m_SpendRewardPos;
                item.transform.localScale = Vector3.one;
                item.SetRewardLevItem(info, this);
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
    public void SetSpendRewardPos(Vector3 offset)
    {
        m_SpendRewardPos.y -= offset.y;
    }

    public void ClickGetReward(byte index)
    {
        ActivityCenterUI_Control wnd = NGUITools.FindInParents<ActivityCenterUI_Control>(gameObject);
        if (wnd != null)
        {
            wnd.RequestGetSpendReward(index);
        }
    }
}

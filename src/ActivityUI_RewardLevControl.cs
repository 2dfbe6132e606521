using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The activity center's pages that list one reward-tier row a tier (ActivityUI_ItemRewardControl,
/// ActivityUI_SpendRewardControl, and with ActivityUI_RewardLevItem rows the recharge, online
/// time, daily recharge and spend and spend-for-medal pages), each row below the one before.
/// </summary>
public class ActivityUI_RewardLevControl<TItem> : NetMonoBehaviour where TItem : DragpanelItem
{
    [SerializeField]
    private Transform m_Parent;
    [SerializeField]
    private UIDraggablePanel m_RewardPanel;
    [SerializeField]
    private UISimpleGrid m_RewardLevGrid;
    [SerializeField]
    private GameObject m_RewardLevPrefab;

    protected Vector3 m_RewardPos = Vector3.zero;

    private DragpanelItemCache<TItem> m_ItemCache = null;

    /// <summary>
    /// One row a tier, put at the running position; setRow fills it, and the row moves the position on.
    /// </summary>
    protected void InitRewardLev<TInfo>(List<TInfo> infos, Action<TItem, TInfo> setRow, bool reposition)
    {
        m_RewardPos = Vector3.zero;
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<TItem>(m_RewardLevPrefab, m_RewardLevGrid);
        }
        m_ItemCache.ResetCache();

        foreach (TInfo info in infos)
        {
            TItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.transform.parent = m_Parent;
                item.transform.localPosition = m_RewardPos;
                item.transform.localScale = Vector3.one;
                setRow(item, info);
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
    protected void MoveRewardPos(Vector3 offset)
    {
        m_RewardPos.y -= offset.y;
    }
}

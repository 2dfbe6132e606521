/*
 * Builds the activity center's left-hand list from AllActivityData.m_AllActList through a cache of
 * rows made from m_Preb on m_ActivityGrid, and hands each row the enclosing
 * ActivityCenterUI_Control. InitActivityItemList refills the list, selects the first row whose
 * activity type matches the one asked for, then resets the panel's scroll.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;

/// <summary>
/// 活动中心左侧的活动列表
/// </summary>
public class ActivityItemListInit : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private GameObject m_Preb;
    [SerializeField]
    private UISimpleGrid m_ActivityGrid;

    private DragpanelItemCache<ActivityItem> m_ItemCache;
    private byte m_ActType;

    /// <summary>
    /// 初始化列表，type 为要选中的活动类型
    /// </summary>
    public void InitActivityItemList(byte type)
    {
        m_ActType = type;
        // The list is refilled first, so the search below runs over the current data.
        RefreshActivityItemList();
        for (int i = 0; i < m_ItemCache.ItemList.Count; i++)
        {
            if (m_ItemCache.ItemList[i].m_ActInfo.m_ActivityType == m_ActType)
            {
                m_ItemCache.ItemList[i].Select();
                // Only the first matching row is selected; if no row matches, none is.
                break;
            }
        }
        if (m_ParentPanel != null)
        {
            m_ParentPanel.ResetPosition();
        }
    }

    /// <summary>
    /// 只刷新列表: one row for each activity of AllActivityData.m_AllActList, in its order.
    /// </summary>
    public void RefreshActivityItemList()
    {
        // The cache is made on the first refresh and reused after that.
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<ActivityItem>(m_Preb, m_ActivityGrid);
        }
        m_ItemCache.ResetCache();
        ActivityCenterUI_Control control = NGUITools.FindInParents<ActivityCenterUI_Control>(gameObject);
        List<AllActivityInfo> list = AllActivityData.m_AllActList;
        for (int i = 0; i < list.Count; i++)
        {
            // A null entry takes no row, so row positions can fall behind list indices.
            ActivityItem item = list[i] != null ? m_ItemCache.OccupyItem() : null;
            if (item != null)
            {
                item.SetActItem(list[i], control);
            }
        }
    }
}

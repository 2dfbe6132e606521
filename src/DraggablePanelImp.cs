/*
 * Fills a grid inside a draggable panel with one item per list entry, taking the items from a
 * DragpanelItemCache built from the prefab. RefreshGrid stores the list and the controller, and
 * creates the cache on first use or resets it on later calls. It then fills the grid through
 * OnInfoRefresh and resets the panel's scroll position. Nothing happens when no prefab is set.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 拥有可拖拽Panel和Grid的子物体
/// </summary>
public class DraggablePanelImp : MonoBehaviour {
    [SerializeField]
    private UISimpleGrid m_SimpleGrid = null;

    [SerializeField]
    private UIDraggablePanel m_DraggablePanel = null;

    [SerializeField]
    private DragablePanelItemBase m_ItemPrefab = null;

    [SerializeField]
    private Vector3 m_Offset = Vector3.zero;

    private IList m_InfoList = null;
    private System.Object m_MainCtrl = null;

    private DragpanelItemCache<DragablePanelItemBase> m_ItemCache = null;
    public void RefreshGrid(IList infoList, System.Object mainCtrl)
    {
        m_InfoList = infoList;
        m_MainCtrl = mainCtrl;

        if (m_ItemPrefab != null)
        {
            if (m_ItemCache == null)
            {
                m_ItemCache = new DragpanelItemCache<DragablePanelItemBase>(m_ItemPrefab.gameObject, 
                                                                            m_SimpleGrid, 
                                                                            m_Offset,
                                                                            m_DraggablePanel);                
            }
            else
            {
                m_ItemCache.ResetCache();
            }
            OnInfoRefresh();

            if (m_DraggablePanel != null)
            {
                m_DraggablePanel.ResetPosition();
            }
        }
    }

    void OnInfoRefresh()
    {
        if (m_InfoList != null)
        {
            DragablePanelItemBase item = null;
            for (int i = 0; i < m_InfoList.Count; i++)
            {
                // Each entry takes an item from the cache and is skipped when none comes back.
                // RefreshItem runs last, after the controller and the data are set.
                item = m_ItemCache.OccupyItem();
                if (item == null)
                {
                    continue;
                }
                item.SetItemCtrl(m_MainCtrl, m_SimpleGrid);
                item.InitItem(m_InfoList[i]);
                item.RefreshItem();
            }
        }
    }
}

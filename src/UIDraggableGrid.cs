using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A grid that makes one item from its prefab for each piece of data added, each item given the
/// attached controller and the grid; its items drag the attached panel.
/// </summary>
public class UIDraggableGrid : UISimpleGrid
{
    [SerializeField]
    private DragablePanelItemBase m_ItemPrefab;

    private Vector3 m_Offset = Vector3.zero;
    private object m_Ctrl;
    private UIDraggablePanel m_DragPanel;
    private List<object> m_Datas = new List<object>();
    private DragpanelItemCache<DragablePanelItemBase> m_ItemCache;
    private int m_CacheLine;

    /// <summary>
    /// The rows kept built beyond the visible ones; this grid builds an item for every piece of
    /// data, so every row is kept.
    /// </summary>
    public void SetCacheLine(int lines)
    {
        m_CacheLine = lines;
    }

    public void InitOffset(Vector3 offset)
    {
        m_Offset = offset;
    }

    /// <summary>
    /// A draggable panel is the panel the items drag; anything else is the controller they get.
    /// </summary>
    public void AttachData(object data)
    {
        UIDraggablePanel panel = data as UIDraggablePanel;
        if (panel != null)
        {
            m_DragPanel = panel;
        }
        else
        {
            m_Ctrl = data;
        }
    }

    public void AddData(object data)
    {
        m_Datas.Add(data);
    }

    public void ClearData()
    {
        m_Datas.Clear();
    }

    public void RefreshGrid()
    {
        if (m_ItemPrefab == null)
        {
            return;
        }
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<DragablePanelItemBase>(m_ItemPrefab.gameObject, this, m_Offset, m_DragPanel);
        }
        else
        {
            m_ItemCache.ResetCache();
        }
        for (int i = 0; i < m_Datas.Count; ++i)
        {
            DragablePanelItemBase item = m_ItemCache.OccupyItem();
            if (item == null)
            {
                continue;
            }
            item.SetItemCtrl(m_Ctrl, this);
            item.InitItem(m_Datas[i]);
            item.RefreshItem();
        }
        if (m_DragPanel != null)
        {
            m_DragPanel.ResetPosition();
        }
    }
}

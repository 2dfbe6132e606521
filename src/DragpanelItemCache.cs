using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The items of a list, made from one prefab into a grid and reused: ResetCache puts every item
/// out of use (hidden), and OccupyItem takes the next one back into use before it makes a new one.
/// ItemList holds the items in use, in the order they were taken.
/// </summary>
public class DragpanelItemCache<T> where T : DragpanelItem
{
    private GameObject m_Prefab;
    private UISimpleGrid m_Grid;
    private Vector3 m_Offset;
    private UIDraggablePanel m_DragPanel;

    private List<T> m_AllItems = new List<T>();
    private List<T> m_ItemList = new List<T>();

    public DragpanelItemCache(GameObject prefab, UISimpleGrid grid)
        : this(prefab, grid, Vector3.zero, null)
    {
    }

    public DragpanelItemCache(GameObject prefab, UISimpleGrid grid, UIDraggablePanel dragPanel)
        : this(prefab, grid, Vector3.zero, dragPanel)
    {
    }

    public DragpanelItemCache(GameObject prefab, UISimpleGrid grid, Vector3 offset, UIDraggablePanel dragPanel = null)
    {
        m_Prefab = prefab;
        m_Grid = grid;
        m_Offset = offset;
        m_DragPanel = dragPanel;
    }

    public List<T> ItemList
    {
        get { return m_ItemList; }
    }

    public T OccupyItem()
    {
        T item = null;
        if (m_ItemList.Count < m_AllItems.Count)
        {
            item = m_AllItems[m_ItemList.Count];
        }
        else
        {
            GameObject go = Object.Instantiate(m_Prefab) as GameObject;
            item = go.GetComponent<T>();
            if (item == null)
            {
                Debug.LogError("DragpanelItemCache: the prefab " + m_Prefab.name + " has no " + typeof(T).Name);
                Object.Destroy(go);
                return null;
            }
            m_Grid.AddItemToGrid(go, m_Offset);
            if (m_DragPanel != null && item.DragPanelContents != null)
            {
                item.DragPanelContents.draggablePanel = m_DragPanel;
            }
            m_AllItems.Add(item);
            item.OnCreate();
        }
        item.gameObject.SetActive(true);
        item.OnShow();
        m_ItemList.Add(item);
        return item;
    }

    public void ResetCache()
    {
        for (int i = 0; i < m_ItemList.Count; ++i)
        {
            m_ItemList[i].OnHideItem();
            m_ItemList[i].gameObject.SetActive(false);
        }
        m_ItemList.Clear();
        if (m_DragPanel != null)
        {
            m_DragPanel.ResetPosition();
        }
    }
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A grid that makes one row from its prefab for each piece of data added. A new row is sent
/// OnCellCreate with everything attached to the grid (in the order it was attached) and then
/// OnCellAdd; each refresh sends every row OnCellShow with its data. Rows no data needs are hidden
/// and kept for later. A draggable panel attached is also the panel the rows drag, set back to its
/// start on each refresh.
/// </summary>
public class UIDraggableGrid : UISimpleGrid
{
    [SerializeField]
    private GameObject m_ItemPrefab;

    private Vector3 m_Offset = Vector3.zero;
    private UIDraggablePanel m_DragPanel;
    private List<object> m_AttachData = new List<object>();
    private List<object> m_Datas = new List<object>();
    private int m_CacheLine;

    /// <summary>
    /// The rows kept built beyond the visible ones; this grid keeps every row it has made, so
    /// every row is kept.
    /// </summary>
    public void SetCacheLine(int lines)
    {
        m_CacheLine = lines;
    }

    public void InitOffset(Vector3 offset)
    {
        m_Offset = offset;
    }

    public void AttachData(object data)
    {
        m_AttachData.Add(data);
        UIDraggablePanel panel = data as UIDraggablePanel;
        if (panel != null)
        {
            m_DragPanel = panel;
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
        if (m_ItemPrefab != null)
        {
            while (GridItems.Count < m_Datas.Count)
            {
                GameObject row = (GameObject)Instantiate(m_ItemPrefab);
                AddItemToGrid(row, m_Offset);
                row.SendMessage("OnCellCreate", m_AttachData, SendMessageOptions.DontRequireReceiver);
                row.SendMessage("OnCellAdd", SendMessageOptions.DontRequireReceiver);
            }
        }
        for (int i = 0; i < GridItems.Count; ++i)
        {
            GridItems[i].SetActive(i < m_Datas.Count);
        }
        SendMessageToGameObjects(0);
        if (m_DragPanel != null)
        {
            m_DragPanel.ResetPosition();
        }
    }

    /// <summary>
    /// The rows from startIndex on show their data again.
    /// </summary>
    public void SendMessageToGameObjects(int startIndex)
    {
        for (int i = startIndex; i < m_Datas.Count && i < GridItems.Count; ++i)
        {
            GridItems[i].SendMessage("OnCellShow", m_Datas[i], SendMessageOptions.DontRequireReceiver);
        }
    }
}

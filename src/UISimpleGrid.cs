using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays its items out in lines of MaxPerLine (0: one line), CellWidth apart along a line and
/// CellHeight apart from line to line, in the order they are added.
/// </summary>
public class UISimpleGrid : MonoBehaviour
{
    [SerializeField]
    protected float m_CellWidth = 100f;
    [SerializeField]
    protected float m_CellHeight = 100f;
    [SerializeField]
    protected int m_MaxPerLine = 0;

    private List<GameObject> m_GridItems = new List<GameObject>();

    public float CellWidth
    {
        get { return m_CellWidth; }
    }

    public float CellHeight
    {
        get { return m_CellHeight; }
    }

    public int MaxPerLine
    {
        get { return m_MaxPerLine; }
    }

    public List<GameObject> GridItems
    {
        get { return m_GridItems; }
    }

    public void AddItemToGrid(GameObject item)
    {
        AddItemToGrid(item, Vector3.zero);
    }

    /// <summary>
    /// Puts the item under the grid in the next cell, moved by shift.
    /// </summary>
    public void AddItemToGrid(GameObject item, Vector3 shift)
    {
        if (item == null)
        {
            return;
        }
        int index = m_GridItems.Count;
        int col = m_MaxPerLine > 0 ? index % m_MaxPerLine : index;
        int line = m_MaxPerLine > 0 ? index / m_MaxPerLine : 0;

        Transform trans = item.transform;
        trans.parent = transform;
        trans.localPosition = new Vector3(col * m_CellWidth, -line * m_CellHeight, 0f) + shift;
        trans.localScale = Vector3.one;
        m_GridItems.Add(item);
    }

    public void DestoryItems()
    {
        for (int i = 0; i < m_GridItems.Count; ++i)
        {
            if (m_GridItems[i] != null)
            {
                Destroy(m_GridItems[i]);
            }
        }
        m_GridItems.Clear();
    }
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pages side by side, CellWidth apart, shown one at a time through a few cells made from one
/// prefab: page p is shown by cell p % the number of cells, so the cells are reused as the pages
/// turn. A cell tells the grid how many pages there are (SyncCell). A drag of more than a quarter
/// cell turns the page.
/// </summary>
public class UIOverlappedGrid : MonoBehaviour
{
    [SerializeField]
    private GameObject m_CellPrefab;
    [SerializeField]
    private int m_CellCount = 3;
    [SerializeField]
    private float m_CellWidth = 100f;

    private List<UIOverlappedCell> m_Cells = new List<UIOverlappedCell>();
    private int m_PageCount;
    private int m_CurPage;
    private int m_ShowingPage = -1;
    private bool m_Pressed;
    private float m_DragDistance;

    public bool Pressed
    {
        get { return m_Pressed; }
    }

    private UIOverlappedCell GetCell(int page)
    {
        return m_Cells.Count > 0 && page >= 0 ? m_Cells[page % m_Cells.Count] : null;
    }

    private void CreateCells()
    {
        if (m_Cells.Count > 0)
        {
            return;
        }
        for (int i = 0; i < m_CellCount && m_CellPrefab != null; ++i)
        {
            GameObject go = Object.Instantiate(m_CellPrefab) as GameObject;
            UIOverlappedCell cell = go.GetComponent<UIOverlappedCell>();
            if (cell == null)
            {
                Debug.LogError("UIOverlappedGrid: the cell prefab " + m_CellPrefab.name + " has no UIOverlappedCell");
                Destroy(go);
                return;
            }
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
            m_Cells.Add(cell);
            cell.OnCellCreate(this, i);
            go.SetActive(false);
        }
    }

    private void HideShowing()
    {
        UIOverlappedCell cell = GetCell(m_ShowingPage);
        if (cell != null)
        {
            cell.OnCellHide();
            cell.gameObject.SetActive(false);
        }
        m_ShowingPage = -1;
    }

    private void ShowCurrent(bool bRefresh)
    {
        UIOverlappedCell cell = GetCell(m_CurPage);
        if (cell == null)
        {
            return;
        }
        if (m_ShowingPage != m_CurPage)
        {
            HideShowing();
            cell.transform.localPosition = new Vector3(m_CurPage * m_CellWidth, 0f, 0f);
            transform.localPosition = new Vector3(-m_CurPage * m_CellWidth, transform.localPosition.y, transform.localPosition.z);
            cell.gameObject.SetActive(true);
            m_ShowingPage = m_CurPage;
            cell.OnCellShow(m_CurPage);
        }
        if (bRefresh)
        {
            cell.OnCellRefresh(m_CurPage);
        }
        cell.OnCellSelect(m_CurPage);
    }

    /// <summary>
    /// Makes the cells for pageCount pages and starts at the first page.
    /// </summary>
    public void InitGrid(int pageCount)
    {
        CreateCells();
        HideShowing();
        m_PageCount = pageCount;
        m_CurPage = 0;
        ShowCurrent(false);
    }

    /// <summary>
    /// Back to the first page, with its data shown again.
    /// </summary>
    public void ReInitGrid()
    {
        HideShowing();
        m_CurPage = 0;
        ShowCurrent(true);
    }

    public void ShowGrid()
    {
        ShowCurrent(false);
    }

    public void RefreshCell()
    {
        UIOverlappedCell cell = GetCell(m_ShowingPage);
        if (cell != null)
        {
            cell.OnCellRefresh(m_ShowingPage);
        }
    }

    public void ShowPage(int page)
    {
        if (page < 0 || (page >= m_PageCount && page != 0))
        {
            return;
        }
        m_CurPage = page;
        ShowCurrent(false);
    }

    public void ShowNext()
    {
        ShowPage(m_CurPage + 1);
    }

    public void ShowPreviouse()
    {
        ShowPage(m_CurPage - 1);
    }

    public void DragNext()
    {
        ShowNext();
    }

    public void DragPrevious()
    {
        ShowPreviouse();
    }

    /// <summary>
    /// A cell gives the page it shows and the number of pages.
    /// </summary>
    public void SyncCell(int curPage, int totalPage)
    {
        m_PageCount = totalPage;
    }

    /// <summary>
    /// On release, a drag of more than a quarter cell turns to the next or the previous page.
    /// </summary>
    public void Press(bool pressed)
    {
        m_Pressed = pressed;
        if (pressed)
        {
            m_DragDistance = 0f;
            return;
        }
        if (m_DragDistance < -m_CellWidth / 4f)
        {
            DragNext();
        }
        else if (m_DragDistance > m_CellWidth / 4f)
        {
            DragPrevious();
        }
        m_DragDistance = 0f;
    }

    internal void Drag(Vector2 delta)
    {
        if (m_Pressed)
        {
            m_DragDistance += delta.x;
        }
    }
}

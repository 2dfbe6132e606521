using UnityEngine;

/// <summary>
/// One cell of a UIOverlappedGrid: a page view that the grid hands from page to page.
/// </summary>
public abstract class UIOverlappedCell : MonoBehaviour
{
    protected UIOverlappedGrid mParentGrid;
    /// <summary>
    /// The page the cell shows.
    /// </summary>
    protected int mCellIndex;

    /// <summary>
    /// Once, when the grid makes the cell.
    /// </summary>
    public abstract void OnCellCreate(UIOverlappedGrid parent, int nCellIndex);

    /// <summary>
    /// The cell is put on page nCellIndex.
    /// </summary>
    public abstract void OnCellShow(int nCellIndex);

    /// <summary>
    /// The cell's page becomes the current page.
    /// </summary>
    public abstract void OnCellSelect(int nCellIndex);

    /// <summary>
    /// The data of the cell's page is to be shown again.
    /// </summary>
    public abstract void OnCellRefresh(int nCellIndex);

    /// <summary>
    /// The cell leaves its page.
    /// </summary>
    public abstract void OnCellHide();
}

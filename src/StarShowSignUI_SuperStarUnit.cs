/*
 * One page cell of the idol list grid shows up to m_nItemCount entries from the
 * StarShowSignUI_SuperStar data list, taking item views from a cache, and reports its page and the
 * page total back to the grid. On create it finds the owning view and list among its parents.
 * Select fills a page freshly, refresh refills it without auto-selecting, and hide returns every
 * item to the cache. The list's IsLoading flag is set while a select fill runs and cleared on show
 * and after each fill.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarShowSignUI_SuperStarUnit : UIOverlappedCell
{
    [SerializeField]
    private int m_nItemCount = 4;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid = null;
    [SerializeField]
    private GameObject m_ItemPrefab = null;
    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero;

    private StarShowSignUI_SuperStar m_StarShowSignUI_Idol = null;
    private StarShowSignUI_IdolList m_StarShowIdolList = null;

    private DragpanelItemCache<StarShowSignUI_SuperStarItem> m_ItemCache = null;

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The cell index starts at 0 and is set on show; select and refresh fill the page only
        // when the requested index matches it.
        mCellIndex = 0;
        m_StarShowSignUI_Idol = NGUITools.FindInParents<StarShowSignUI_SuperStar>(gameObject);
        m_StarShowIdolList = NGUITools.FindInParents<StarShowSignUI_IdolList>(gameObject);
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
        if (m_StarShowIdolList != null)
        {
            m_StarShowIdolList.IsLoading = false;
        }
    }

    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (m_StarShowIdolList != null)
            {
                m_StarShowIdolList.IsLoading = true;
            }
            // A fresh fill, so the first item on the page is checked and previewed.
            FillData(nCellIndex, m_StarShowSignUI_Idol.DataList().Count, m_StarShowSignUI_Idol.DataList(), false);
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            FillData(nCellIndex, m_StarShowSignUI_Idol.DataList().Count, m_StarShowSignUI_Idol.DataList(), true);
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        HideAllItem();
    }

    void FillData(int curPage, int totalCount, List<System.Object> idolList, bool isRefresh)
    {
        // Example: with 4 items per page and 10 entries, page 2 gives start 8 and end 11, which is
        // clamped to 9, so 2 items are shown.
        int start = curPage * m_nItemCount;
        int end = start + m_nItemCount - 1;
        if (end >= totalCount)
        {
            end = totalCount - 1;
        }
        int curItemCount = end - start + 1;

        if (m_ItemCache == null)
        {
            // Created on the first fill from the prefab, grid and offset.
            m_ItemCache = new DragpanelItemCache<StarShowSignUI_SuperStarItem>(m_ItemPrefab
                                                                     , m_SimpleGrid
                                                                     , m_VectShifting);
        }
        // Every item is returned first, so a page never keeps items left over from the page shown
        // before.
        HideAllItem();

        for (int i = 0; i < curItemCount; ++i)
        {
            int idolIndex = start + i;
            StarShowSignUI_SuperStarItem cell = m_ItemCache.OccupyItem();
            if (cell != null)
            {
                // i is passed as the position within the page, which the item uses to auto-select
                // the first entry.
                cell.FillData(m_StarShowSignUI_Idol, i, idolList[idolIndex], this.transform, isRefresh);
            }
        }

        mCellIndex = curPage;

        // Rounds up: 10 entries at 4 per page gives 9/4+1 = 3 pages. With 0 entries, C# integer
        // division gives -1/4 = 0, so 1 page is reported and no items are filled.
        int totalPage = (totalCount - 1) / m_nItemCount + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, totalPage);
        }

        if (m_StarShowIdolList != null)
        {
            m_StarShowIdolList.IsLoading = false;
        }
    }

    void HideAllItem()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}

/*
 * One page of the fans list inside an overlapped grid. When its page is selected, it reads the fan
 * list from the enclosing fans panel and fills up to m_nItemCount rows from an item cache. It then
 * tells the parent grid the current page and the total page count. The list's IsLoading flag is
 * true while rows are being filled and false after a show or a fill. Hiding the page resets the
 * cache.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarShowSignUI_FunsUnit : UIOverlappedCell
{
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_ItemPrefab;

    StarShowSignUI_Funs mStarShowFanView;

    private StarShowSignUI_IdolList m_List;

    private DragpanelItemCache<StarShowSignUI_FunsItem> m_ItemCache;

    [SerializeField]
    private int m_nItemCount = 4;
    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero;

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The page index starts at 0 and is set to the real page in OnCellShow.
        mCellIndex = 0;
        mStarShowFanView = NGUITools.FindInParents<StarShowSignUI_Funs>(gameObject);
        m_List = NGUITools.FindInParents<StarShowSignUI_IdolList>(gameObject);
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
        if (m_List != null)
        {
            m_List.IsLoading = false;
        }
    }

    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (m_List != null)
            {
                m_List.IsLoading = true;
            }
            // A select event for any page other than the one shown is ignored and only logged.
            InitData(mCellIndex, mStarShowFanView.DataList().Count, mStarShowFanView.DataList());
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        HideAllItem();
    }

    void InitData(int curPage, int totalCount, List<object> funsList)
    {
        // Example: with 4 rows per page and 10 fans, page 1 covers 4 to 7, and page 2 covers 8 to
        // 11, clamped to 9, giving 2 rows; with 0 fans the end is -1 and no rows are filled.
        int itemBeginPos = curPage * m_nItemCount;
        int itemEndPos = itemBeginPos + m_nItemCount - 1;

        if (itemEndPos >= totalCount)
            itemEndPos = totalCount - 1;
        int itemCount = itemEndPos - itemBeginPos + 1;

        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<StarShowSignUI_FunsItem>(m_ItemPrefab, m_SimpleGrid, m_VectShifting);
        }

        for (int i = 0; i < itemCount; ++i)
        {
            int itemPos = itemBeginPos + i;

            StarShowSignUI_FunsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                // Passes the position within the page, so only the page's first row selects
                // itself, and a 1-based overall rank.
                item.FillData(mStarShowFanView, i, itemPos + 1, funsList[itemPos], transform);
            }
        }

        mCellIndex = curPage;
        //以每页条目数计算总页数
        int total = (totalCount - 1) / m_nItemCount + 1;
        // Example: 10 fans gives 9/4+1 = 3 pages; 0 fans gives -1/4+1 = 1, because integer
        // division truncates toward zero.
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, total);
        }

        if (m_List != null)
        {
            m_List.IsLoading = false;
        }
    }

    void HideAllItem()
    {
        if (m_ItemCache != null)
        {
            // Does nothing if this page has never been filled, since the cache is created on the
            // first fill.
            m_ItemCache.ResetCache();
        }
    }
}

/*
 * Fills one page of the exchange grid with up to m_nExchangeCount offer rows drawn from a lazily
 * created item cache. Its select and refresh overrides turn on the list's loading state and ask
 * the parent MagicArray_ExchangeControl for data through RequestSearch. The control later calls
 * InitExchanges with the page slice and the total count. InitExchanges fills the rows, clears
 * loading and syncs the parent grid's page count. Hiding resets the page and drops the control's
 * reference to this cell.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.MagicArray;

/// <summary>
/// each cell has 6 item.
/// </summary>
public class MagicArray_ExchangeUnit : UIOverlappedCell
{
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    /// <summary>
    /// Items per page. Awake raises values below 1 to 1, which keeps the page-count division in
    /// InitExchanges from dividing by zero.
    /// </summary>
    [SerializeField]
    private int m_nExchangeCount = 6;
    [SerializeField]
    private GameObject m_GoExchangePrefab;
    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero; // Shifting the drag panel item

    /// <summary>
    /// Rows filled by the last InitExchanges; reset on refresh and hide.
    /// </summary>
    private int m_nShowCount;

    private MagicArray_ExchangeControl m_ExchangeControl;
    private MagicArray_ExchangeList m_ExchangeList;

    private DragpanelItemCache<MagicArray_ExchangeItem> m_ItemCache;

    public int ExchangePage { get { return mCellIndex; } }
    public int ExchangeCount { get { return m_nExchangeCount; } }

    void Awake()
    {
        if (m_nExchangeCount < 1)
        {
            m_nExchangeCount = 1;
        }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // Starts at 0 whatever index is passed; OnCellShow and InitExchanges set the real page.
        mCellIndex = 0;

        m_ExchangeControl = NGUITools.FindInParents<MagicArray_ExchangeControl>(gameObject);
        m_ExchangeList = NGUITools.FindInParents<MagicArray_ExchangeList>(gameObject);
    }

    /// <summary>
    /// Loads data only when asked for the page this cell already holds. The loading block stays on
    /// until InitExchanges or OnCellShow turns it off.
    /// </summary>
    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (m_ExchangeList != null)
            {
                m_ExchangeList.Loading = true;
            }

            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        m_nShowCount = 0;

        if (mCellIndex == nCellIndex)
        {
            if (m_ExchangeList != null)
            {
                m_ExchangeList.Loading = true;
            }

            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;

        if (m_ExchangeList != null)
        {
            m_ExchangeList.Loading = false;
        }
    }

    /// <summary>
    /// Resets the page, tells the control to drop this cell, then returns all rows to the cache.
    /// </summary>
    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_nShowCount = 0;

        if (m_ExchangeControl != null)
        {
            m_ExchangeControl.DestorySearch(this);
        }

        HideAllExchange();
    }

    void OnDestory()
    {
        if (m_ExchangeControl != null)
        {
            m_ExchangeControl.DestorySearch(this);
        }
    }

    #region Search
    public void InitExchanges(int curPage, int totalCount, List<MagicArrayExchangeInfo> exchangeList)
    {
        if (m_ExchangeList != null)
        {
            m_ExchangeList.Loading = false;
        }

        // First init
        if (m_ItemCache == null)
        {            
            m_ItemCache = new DragpanelItemCache<MagicArray_ExchangeItem>(m_GoExchangePrefab, m_SimpleGrid, m_VectShifting);
        }

        HideAllExchange();

        // Fills no more rows than there are entries, e.g. 4 entries with 6 per page fill 4 rows.
        m_nShowCount = m_nExchangeCount > exchangeList.Count ? exchangeList.Count : m_nExchangeCount;
        for (int i = 0; i < m_nShowCount; ++i)
        {
            MagicArray_ExchangeItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitExchaneItem(exchangeList[i], m_ExchangeControl);
            }
        }

        // Init overlapped grid
        mCellIndex = curPage;

        // Rounds up: a total of 13 at 6 per page gives 3 pages, 12 gives 2, and 0 gives 0.
        int totalPage = totalCount % m_nExchangeCount == 0 ? totalCount / m_nExchangeCount : totalCount / m_nExchangeCount + 1;

        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, totalPage);
        }
    }

    private void RequestInit()
    {
        if (m_ExchangeControl != null)
        {
            m_ExchangeControl.RequestSearch(this);
        }
    }

    private void HideAllExchange()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
    #endregion
}

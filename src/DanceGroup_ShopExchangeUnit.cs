/*
 * Represents one page of the shop exchange grid, holding up to m_nExchangeCount pooled item cells.
 * When the grid selects or refreshes this cell, it turns on the list's loading state and asks the
 * exchange window to search for this page. InitExchanges fills the page from a result list,
 * records the page index and tells the parent grid the total page count. Hiding the cell withdraws
 * its search from the window and releases every pooled item.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network;
using PrideLor.Client.Data;

/// <summary>
/// 舞团商店单页物品
/// </summary>
public class DanceGroup_ShopExchangeUnit : UIOverlappedCell
{
    #region Insepctor

    /// <summary>
    /// Items per page; Awake clamps it to at least 1, so the page-count division in InitExchanges
    /// never divides by zero.
    /// </summary>
    [SerializeField]
    int m_nExchangeCount = 6;
    [SerializeField]
    UISimpleGrid m_SimpleGrid;
    [SerializeField]
    GameObject m_GoExchangePrefab;
    [SerializeField]
    Vector3 m_VectShifting = Vector3.zero;
    
    #endregion

    int m_nShowCount = 0;

    DanceGroup_ShopExchangeWnd m_ExchangeControl;
    DanceGroup_ShopExchangeList m_ExchangeList;
    DragpanelItemCache<DanceGroup_ShopExchangeItem> m_ItemCache;

    #region Properties

    public int ExchangePage
    {
        get
        {
            return mCellIndex;
        }
    }

    public int ExchangeCount
    {
        get
        {
            return m_nExchangeCount;
        }
    }

    #endregion

    #region interface UIOverlappedCell

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index starts at 0 whatever nCellIndex is; OnCellShow and InitExchanges set the real
        // page later.
        mCellIndex = 0;

        m_ExchangeControl = NGUITools.FindInParents<DanceGroup_ShopExchangeWnd>(gameObject);
        m_ExchangeList = NGUITools.FindInParents<DanceGroup_ShopExchangeList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // A request is made only when the grid's index matches this cell's recorded page; a
        // mismatch only logs an error.
        if(mCellIndex == nCellIndex)
        {
            if (null != m_ExchangeList)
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
        if(mCellIndex == nCellIndex)
        {
            if (null != m_ExchangeList)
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

        if (null != m_ExchangeList)
        {
            m_ExchangeList.Loading = false;
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_nShowCount = 0;

        if(null != m_ExchangeControl)
        {
            m_ExchangeControl.DestorySearch(this);
        }
        
        HideAllExchange();
    }

    #endregion
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="totalCount">总物品数量</param>
    /// <param name="exchangeList"></param>
    public void InitExchanges(int curPage, int totalCount, List<DanceGroupShopExchangeInfo> exchangeList)
    {
        if (null != m_ExchangeList)
        {
            m_ExchangeList.Loading = false;
        }
        
        if(null == m_ItemCache)
        {
            // The pool is created lazily on the first fill and reused across pages after that.
            m_ItemCache = new DragpanelItemCache<DanceGroup_ShopExchangeItem>(
                m_GoExchangePrefab, m_SimpleGrid, m_VectShifting);
        }

        HideAllExchange();

        // Shows at most a page's worth: with 6 per page and 4 results, 4 items are occupied.
        m_nShowCount = m_nExchangeCount > exchangeList.Count ? exchangeList.Count : m_nExchangeCount;
        for(int n=0; n<m_nShowCount; ++n)
        {
            DanceGroup_ShopExchangeItem item = m_ItemCache.OccupyItem();
            if(null != item)
            {
                item.InitExchaneItem(exchangeList[n], m_ExchangeControl);
            }
        }

        mCellIndex = curPage;
        // Ceiling division: 13 items at 6 per page gives 13/6 = 2 plus 1 = 3 pages, 12 items gives
        // 2 and 0 items gives 0.
        int totalPages = (totalCount % m_nExchangeCount) == 0 ? totalCount/m_nExchangeCount : totalCount/m_nExchangeCount + 1;
        if(null != mParentGrid)
        {
            mParentGrid.SyncCell(curPage, totalPages);
        }
    }

    void Awake()
    {
        if(m_nExchangeCount < 1)
        {
            m_nExchangeCount = 1;
        }
    }

    void OnDestory()
    {
        // Withdraws any search this cell registered with the window.
        if(null != m_ExchangeControl)
        {
            m_ExchangeControl.DestorySearch(this);
        }
    }

    void RequestInit()
    {
        if(null != m_ExchangeControl)
        {
            m_ExchangeControl.RequestSearch(this);
        }
    }

    /// <summary>
    /// Releases every occupied item back to the pool; before the first InitExchanges there is no
    /// pool and nothing happens.
    /// </summary>
    void HideAllExchange()
    {
        if(null != m_ItemCache)
        {
            m_ItemCache.ResetCache();
        }
    }
}

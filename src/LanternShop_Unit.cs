/*
 * Holds one page of the lantern shop grid, laying out up to m_nExchangeCount LanternShop_Item
 * entries. When the grid selects or refreshes the cell, it turns on the list's loading state and
 * asks the parent LanternShop_Control for data with RequestSearch(this). InitExchanges then clears
 * the page, fills items from a pooled cache, links the first two items to the mall guide if that
 * guide is not yet finished, and reports the current page and total page count back to the grid.
 * mCellIndex holds the page index through these calls, and OnCellHide and OnDestroy cancel the
 * pending search with the control.
 */
using PrideLor.Client.Network.Lantern;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Lantern;

public class LanternShop_Unit : UIOverlappedCell
{
    #region unit info res

    /// <summary>
    /// Awake raises values below 1 to 1, which keeps the page-count division in InitExchanges from
    /// dividing by zero.
    /// </summary>
    [UnityEngine.SerializeField]
    private int m_nExchangeCount = 6;//exchanges per page

    [UnityEngine.SerializeField]
    private UISimpleGrid m_SimpleGrid;

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_GoExchangePrefab;

    [UnityEngine.SerializeField]
    private UnityEngine.Vector3 m_VectShifting = UnityEngine.Vector3.zero;

    private int m_nShowCount = 0;

    private LanternShop_Control m_ExchangeControl;
    private LanternShop_List m_ExchangeList;

    /// <summary>
    /// Created on the first InitExchanges call, so HideAllExchange does nothing before any page has
    /// been filled.
    /// </summary>
    private DragpanelItemCache<LanternShop_Item> m_ItemCache;

    #endregion

    #region internal

    public int ExchangePage
    {
        get { return mCellIndex; }
    }

    public int ExchangeCount
    {
        get { return m_nExchangeCount; }
    }

    /// <summary>
    /// called when initial
    /// </summary>
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The page index starts at 0 whatever index the grid passes; OnCellShow and InitExchanges
        // set the real page later.
        mCellIndex = 0;

        m_ExchangeControl = NGUITools.FindInParents<LanternShop_Control>(gameObject);
        m_ExchangeList = NGUITools.FindInParents<LanternShop_List>(gameObject);
    }

    /// <summary>
    /// called when first show
    /// </summary>
    public override void OnCellSelect(int nCellIndex)
    {
        // A select only counts when the cell already holds that index; any other index is logged
        // as an error and no data is requested.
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
            UnityEngine.Debug.LogError("Overlapped cell select error!");
        }
    }

    /// <summary>
    /// called when drag panel refresh current page
    /// </summary>
    public override void OnCellRefresh(int nCellIndex)
    {
        // Clears the shown count before a new request so it does not describe items about to be
        // replaced.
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
            UnityEngine.Debug.LogError("Overlapped cell refresh error!");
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

    public override void OnCellHide()
    {
        // Resets the page index and count, cancels this cell's search with the control, then
        // releases all items back to the cache.
        mCellIndex = 0;
        m_nShowCount = 0;

        if (m_ExchangeControl != null)
        {
            m_ExchangeControl.DestorySearch(this);
        }
        HideAllExchange();
    }

    /// <summary>
    /// init the exchange items shown on one page
    /// </summary>
    public void InitExchanges(int curPage, int totalCount, List<LanternShopItemInfo> exchangeList)
    {
        if (m_ExchangeList != null)
        {
            m_ExchangeList.Loading = false;
        }

        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<LanternShop_Item>(m_GoExchangePrefab, m_SimpleGrid, m_VectShifting);
        }

        HideAllExchange();
        // Shows the smaller of the page size and the list size. For example, 6 per page with 4
        // entries shows 4; the list must not be null.
        m_nShowCount = m_nExchangeCount > exchangeList.Count ? exchangeList.Count : m_nExchangeCount;

        bool bFinished = LanternData.HasFinishedTargetGuide(ELanternGuideBigStep.Mall);
        // The unfinished guide needs a first and a second item to point at, so a page with fewer
        // than two entries is logged as an error.
        if (!bFinished && m_nShowCount < 2)
        {
            UnityEngine.Debug.LogError("LanternShop_Unit.InitExchanges m_nShowCount should larger than 2");
        }

        for (int i = 0; i < m_nShowCount; ++i)
        {
            LanternShop_Item tmpItem = m_ItemCache.OccupyItem();
            if (tmpItem != null)
            {
                if (!bFinished)
                {
                    if(0 == i)
                    {
                        m_ExchangeControl.CurLanternMallGuide.AttachTransform(LanternGuideSmallStep.MallFistItem, tmpItem.TransItem, tmpItem.GuideDockTLBR);
                        m_ExchangeControl.CurLanternMallGuide.AttachTransform(LanternGuideSmallStep.MallExchange, tmpItem.TransBtnExchange, tmpItem.GuideDockTLBR);
                    }
                    else if(1 == i)
                    {
                        m_ExchangeControl.CurLanternMallGuide.AttachTransform(LanternGuideSmallStep.MallSecondItem, tmpItem.TransItem, tmpItem.GuideDockTLBR);
                    }
                }

                // Items in the first column of each grid row get right-side tips. For example,
                // with 3 per line, indices 0 and 3 use right tips and the rest use left tips.
                bool bShowRightTips = (0 == i % m_SimpleGrid.MaxPerLine) ? true : false;
                tmpItem.InitExchaneItem(exchangeList[i], m_ExchangeControl, bShowRightTips);
                tmpItem.InitDragPanel(m_ExchangeControl.DockTL, m_ExchangeControl.DockBR);
            }
        }

        mCellIndex = curPage;
        // Rounds the page count up: 13 goods at 6 per page gives 13 % 6 = 1, so 13 / 6 + 1 = 3
        // pages, while 12 goods give exactly 2.
        int ToatalPageCount = (0 == (totalCount % m_nExchangeCount)) ?
            (totalCount / m_nExchangeCount) : (totalCount / m_nExchangeCount + 1);

        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, ToatalPageCount);
        }
    }

    #endregion

    #region internal

    private void Awake()
    {
        if (m_nExchangeCount < 1)
        {
            m_nExchangeCount = 1;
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
        if(m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }

    #endregion

    #region response

    private void OnDestroy()
    {
        if (m_ExchangeControl != null)
        {
            // Cancels any pending search so the control does not keep a reference to a destroyed
            // cell.
            m_ExchangeControl.DestorySearch(this);
        }
    }

    #endregion

}

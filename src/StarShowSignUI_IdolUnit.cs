/*
 * One page cell of the overlapped grid, holding up to m_nItemCount idol cards (4 by default) taken
 * from a pooled cache and laid out by a simple grid. On creation it finds the owning idol panel
 * and list among its parents. On select or refresh it shows loading, fills the cards for its page
 * from the panel's DataList, attaches the first card's detail and delete docks to the guide
 * manager, and reports the page count to the grid. Hiding resets the page index and returns every
 * card to the cache.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StarShowSignUI_IdolUnit : UIOverlappedCell
{
    [SerializeField]
    private UISimpleGrid m_SimpleGrid = null;
    [SerializeField]
    private GameObject m_ItemPrefab = null;
    
    [SerializeField]
    private int m_nItemCount = 4;
    
    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero;

    private StarShowSignUI_Idol m_StarShowSignUI_Idol = null;
    private StarShowSignUI_IdolList m_StarShowIdolList = null;

    private DragpanelItemCache<StarShowSignUI_IdolItem> m_ItemCache = null;

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // Starts at page 0; OnCellShow and FillData set the real page later.
        mCellIndex = 0;

        m_StarShowSignUI_Idol = NGUITools.FindInParents<StarShowSignUI_Idol>(this.gameObject);
        m_StarShowIdolList = NGUITools.FindInParents<StarShowSignUI_IdolList>(this.gameObject);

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
        // Acts only when the grid selects the page this cell already shows; otherwise it logs and
        // leaves the loading state unchanged.
        if (mCellIndex == nCellIndex)
        {
            if (m_StarShowIdolList != null)
            {
                m_StarShowIdolList.IsLoading = true;
            }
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
            if (m_StarShowIdolList != null)
            {
                m_StarShowIdolList.IsLoading = true;
            }
            // Passing true lets cards keep their current face and checkbox state.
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

    private void FillData(int curPage, int totalCount, List<object> idolList, bool isRefresh)
    {
        // Example: page 2, 4 per page, 10 idols gives base 8 and max 11, clamped to 9, so 2 cards.
        // With 0 idols itemCount is zero or less and no card is filled.
        int baseIndex = curPage * m_nItemCount;
        int maxIndex = baseIndex + m_nItemCount - 1;
        if (maxIndex >= totalCount)
        {
            maxIndex = totalCount - 1;
        }
        int itemCount = maxIndex - baseIndex + 1;

        if (m_ItemCache == null)
        {
            // The cache is created lazily on the first fill and reused by later fills.
            m_ItemCache = new DragpanelItemCache<StarShowSignUI_IdolItem>(m_ItemPrefab, m_SimpleGrid, m_VectShifting);
        }

        // Every card is returned first, so a short last page does not keep cards from the previous
        // page.
        HideAllItem();
        for (int i = 0; i < itemCount; ++i)
        {
            int dataIndex = baseIndex + i;
            StarShowSignUI_IdolItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitUIView(m_StarShowSignUI_Idol);
                // Passes the in-page position i rather than dataIndex, which makes the first card
                // of each page the default selection.
                item.FillData(i, idolList[dataIndex], transform, isRefresh);

                // Only the page's first card supplies guide anchors, and they are re-attached on
                // every fill.
                if (i == 0)
                {
                    m_StarShowSignUI_Idol.StarShowSignUpGuideMgr.AttachTransform(PrideLor.Client.Common.EStarShowSignUpGuideStep.ThreePoinIdolDetailBtn, item.GuideDockDetail, item.GuideDockDetailTL_BR);
                    m_StarShowSignUI_Idol.StarShowSignUpGuideMgr.AttachTransform(PrideLor.Client.Common.EStarShowSignUpGuideStep.ThreePoinIdolDeleteBtn, item.GuideDockDelete, item.GuideDockDeleteTL_BR);
                }
            }
        }

        mCellIndex = curPage;
        // Integer division gives 10 idols → 3 pages and 8 → 2; 0 idols gives (-1)/4 + 1 = 1,
        // because C# truncates toward zero.
        int pageCount = (totalCount - 1) / m_nItemCount + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(curPage, pageCount);
        }

        if (m_StarShowIdolList != null)
        {
            m_StarShowIdolList.IsLoading = false;
        }
    }

    private void HideAllItem()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }

}

/*
 * Shows one page of interaction items inside an overlapped grid. The parent grid reports create,
 * show, select, refresh and hide; select or refresh with a matching page index fills this cell
 * from the interaction view's DataList. FillData slices the list into pages of m_nItemCount, takes
 * items from a lazily created cache, tells the grid the page count and clears the idol list's
 * loading flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PrideLor.Client.Common;

public class StarShowSignUI_InteractionUnit : UIOverlappedCell 
{
    private StarShowSignUI_Interaction m_StarShowSignUI_Interaction;
    private StarShowSignUI_IdolList m_StarShowIdolList;

    [SerializeField] private int m_nItemCount = 4;
    [SerializeField]
    private UnityEngine.Vector3 m_VectShifting = Vector3.zero;

    private DragpanelItemCache<StarShowSignUI_InteractionItem> m_ItemCache;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_ItemPrefab;

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;
        m_StarShowSignUI_Interaction = NGUITools.FindInParents<StarShowSignUI_Interaction>(this.gameObject);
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
        // A mismatched index is only logged, and the cell keeps its current items.
        if (mCellIndex == nCellIndex)
        {
            if (m_StarShowIdolList != null)
            {
                m_StarShowIdolList.IsLoading = true;
            }
            // IsLoading is raised before filling and cleared at the end of FillData.
            FillData(nCellIndex, m_StarShowSignUI_Interaction.DataList().Count, m_StarShowSignUI_Interaction.DataList());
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
            FillData(nCellIndex, m_StarShowSignUI_Interaction.DataList().Count, m_StarShowSignUI_Interaction.DataList());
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

    private void FillData(int curPage, int totalCount, List<object> idolList)
    {
        //processing indices
        int minIndex = curPage * m_nItemCount;
        // Example with 4 per page, page 2 and 10 entries: minIndex 8, maxIndex 11 clamped to 9, so
        // 2 items show.
        int maxIndex = minIndex + m_nItemCount - 1;
        if (maxIndex >= totalCount)
        {
            maxIndex = totalCount - 1;
        }

        int visibleCount = maxIndex - minIndex + 1;
        //operating data window
        if (this.m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<StarShowSignUI_InteractionItem>(m_ItemPrefab, m_SimpleGrid, m_VectShifting);
        }
        // The cache is reset before each fill, then one item is occupied per visible entry.
        HideAllItem();
        for (int i = 0; i < visibleCount; i++)
        {
            int dataIndex = minIndex + i;
            StarShowSignUI_InteractionItem starShowItemView = m_ItemCache.OccupyItem();
            // A null from the cache skips that entry.
            if (starShowItemView != null)
            {
                starShowItemView.InitUIView(m_StarShowSignUI_Interaction);
                starShowItemView.FillData(idolList[dataIndex]);
            }
        }
        mCellIndex = curPage;
        // Ceiling division: 10 entries give 9 / 4 + 1 = 3 pages; 0 entries give -1 / 4 + 1 = 1,
        // because integer division truncates toward zero, and no item is shown.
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


    private void HideAllItem()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}

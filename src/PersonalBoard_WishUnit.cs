/*
 * One page cell of the wish grid. Selecting or refreshing the cell turns on the list's loading
 * state and asks the PersonalBoard_WishControl found in its parents to search for this page.
 * InitWishList fills pooled item views from a list of ids, clears loading and tells the parent
 * grid the page count. Hiding the cell clears its items and drops its search.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

public class PersonalBoard_WishUnit : UIOverlappedCell
{
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_GoWishPrefab;

    // 可预制体数量
    [SerializeField]
    private int m_nWishCount = 6;
    // 为了显示效果Prefab的位置需要做微调
    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero;

    private int m_nShowCount = 0;

    private PersonalBoard_WishControl m_WishControl;

    private PersonalBoard_WishList m_WishList;

    private DragpanelItemCache<PersonalBoard_WishItem> m_ItemCache;

    public int WishPage
    {
        get { return mCellIndex; }
    }

    public int WishCount
    {
        get { return m_nWishCount; }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        // 初始化索引内容
        mParentGrid = parent;
        // The cell index doubles as the page number, so WishPage reads 0 until a page is shown or
        // filled.
        mCellIndex = 0;
        m_WishControl = NGUITools.FindInParents<PersonalBoard_WishControl>(gameObject);
        m_WishList = NGUITools.FindInParents<PersonalBoard_WishList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // A mismatch means the grid and this cell disagree on the page; it is logged and no
        // request is sent.
        if (mCellIndex == nCellIndex)
        {
            // 选中
            if (m_WishList != null)
            {
                m_WishList.Loading = true;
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
        // 初始化显示（只重置显示数量）
        m_nShowCount = 0;

        if(mCellIndex == nCellIndex)
        {
            if (m_WishList != null)
            {
                m_WishList.Loading = true;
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
        // 初始化显示（只重置显示数量以及索引）
        mCellIndex = nCellIndex;
        if (m_WishList != null)
        {
            m_WishList.Loading = false;
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_nShowCount = 0;

        if (m_WishControl != null)
        {
            m_WishControl.DestorySearch(this);
        }
        HideAllItem();
    }

    public void InitWishList(int curPage, int totalCount, List<uint> wishItemIdList, List<bool> listIsItemOnSell)
    {
        if (m_WishList != null)
        {
            m_WishList.Loading = false;
        }

        // 返回消息后需要更新界面
        if (m_ItemCache == null)
        {
            // The cache is built lazily on the first fill, from the item prefab, the simple grid
            // and the position shift.
            m_ItemCache = new DragpanelItemCache<PersonalBoard_WishItem>(m_GoWishPrefab, m_SimpleGrid, m_VectShifting);
        }
        HideAllItem();

        // listIsItemOnSell is read with the same index, so it must have at least as many entries
        // as wishItemIdList; a null from OccupyItem skips that id.
        for (int i = 0; i < wishItemIdList.Count; ++i)
        {
            PersonalBoard_WishItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.SetWishItemInfo(wishItemIdList[i], listIsItemOnSell[i], m_WishControl);
            }
        }

        mCellIndex = curPage;

        //totalCount 指的是总数量
        int nPageCount = totalCount % m_nWishCount == 0 ? totalCount / m_nWishCount : totalCount / m_nWishCount + 1;
        mParentGrid.SyncCell(mCellIndex, nPageCount);
    }

    void Awake()
    {
        if (m_nWishCount < 1)
        {
            m_nWishCount = 1;
        }
    }

    void OnDestory()
    {
        if (m_WishControl != null)
        {
            m_WishControl.DestorySearch(this);
        }
    }

    private void RequestInit()
    {
        if (m_WishControl != null)
        {
            m_WishControl.RequestSearch(this);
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

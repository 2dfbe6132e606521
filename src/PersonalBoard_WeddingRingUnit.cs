/*
 * One page cell of the overlapped ring grid. Selecting or refreshing the cell turns on the list's
 * loading state and asks the control, found among its parents, for its page. The control calls
 * InitRingList back with the ring infos. InitRingList fills up to m_nRingCount pooled items,
 * stores the page as the cell index and tells the parent grid the page count. Hiding resets the
 * index, tells the control to drop this unit and returns all items to the cache.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Data.Couple;

public class PersonalBoard_WeddingRingUnit : UIOverlappedCell
{
    #region Variable
    [SerializeField]
    UISimpleGrid m_SimpleGrid = null;
    [SerializeField]
    GameObject m_GoRingPrefab = null;
    
    /// <summary>
    /// Rings per page. Awake raises it to at least 1, so the page divisions here and in the control
    /// never divide by zero.
    /// </summary>
    [SerializeField]
    int m_nRingCount = 6;
    [SerializeField]
    Vector3 m_VectShifting = Vector3.zero;

    int m_nShowCount = 0;
    PersonalBoard_WeddingRingControl m_RingControl = null;
    PersonalBoard_WeddingRingList m_RingList = null;

    DragpanelItemCache<PersonalBoard_WeddingRingItem> m_ItemCache;

    #endregion

    #region Function
    public int RingPage
    {
        get { return mCellIndex; }
    }
    public int RingCount
    {
        get { return m_nRingCount; }
    }
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index starts at 0 whatever the grid passes; OnCellShow and InitRingList set the real
        // page.
        mCellIndex = 0;
        m_RingControl = NGUITools.FindInParents<PersonalBoard_WeddingRingControl>(gameObject);
        m_RingList = NGUITools.FindInParents<PersonalBoard_WeddingRingList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Acts only when the grid's index matches this cell's; otherwise it just logs an error.
        if (mCellIndex == nCellIndex)
        {
            if (m_RingList != null)
            {
                m_RingList.Loading = true;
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
            if (m_RingList != null)
            {
                m_RingList.Loading = true;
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
        if (m_RingList != null)
        {
            m_RingList.Loading = false;
        }
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_nShowCount = 0;
        if (m_RingControl != null)
        {
            m_RingControl.DestorySearch(this);
        }
        HideAllItem();
    }

    public void InitRingList(int curPage, int totalCount, List<WeddingRingInfo> ringList)
    {
        if (m_RingList != null)
        {
            m_RingList.Loading = false;
        }
        if (m_ItemCache == null)
        {
            // The item cache is created the first time the page is filled.
            m_ItemCache = new DragpanelItemCache<PersonalBoard_WeddingRingItem>(
                m_GoRingPrefab, m_SimpleGrid, m_VectShifting
                );
        }

        HideAllItem();
        // Shows the smaller of page size and slice length; for example, 6 per page with 2 rings
        // shows 2 items.
        m_nShowCount = (m_nRingCount > ringList.Count) ? (ringList.Count) : (m_nRingCount);
        for (int index = 0; index < m_nShowCount; index ++)
        {
            PersonalBoard_WeddingRingItem ringItem = m_ItemCache.OccupyItem();
            if (ringItem != null)
            {
                ringItem.SetRingItemInfo(ringList[index]);
            }
        }

        mCellIndex = curPage;
        // Same ceiling as the control: 13 rings at 6 per page gives 3 cells to sync.
        int count = totalCount % m_nRingCount == 0 ? totalCount / m_nRingCount : totalCount / m_nRingCount + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(mCellIndex, count);
        }
    }

    private void Awake()
    {
        if (m_nRingCount < 1)
        {
            m_nRingCount = 1;
        }
    }

    void OnDestory()
    {
        if (m_RingControl != null)
        {
            m_RingControl.DestorySearch(this);
        }
    }

    void RequestInit()
    {
        if (m_RingControl != null)
        {
            m_RingControl.RequestSearch(this);
        }
    }

    void HideAllItem()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
    #endregion
}

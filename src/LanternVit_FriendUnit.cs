/*
 * Acts as one page cell of the overlapped grid and lays out up to m_nMaxShowCount friend items
 * taken from a pooled cache. When the grid selects the cell, it turns on the list's loading
 * animation and asks LanternVit_FriendGrid to search for this cell. The results come back through
 * InitFriends, which fills the items, records the page index and reports the current and total
 * page counts to the parent grid. Hiding or disabling the cell returns every item to the cache and
 * resets the index and count to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UISimpleGrid))]
public class LanternVit_FriendUnit : UIOverlappedCell
{
    [SerializeField]
    private UISimpleGrid m_SimpleGrid = null;
    [SerializeField]
    private GameObject m_FriendPrefab = null;
    [SerializeField]
    private int m_nMaxShowCount = 5;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;
    private int m_ShowCount = 0;
    private LanternVit_FriendList m_FriendList = null;
    private DragpanelItemCache<LanternVit_FriendItem> m_ItemCache = null;

    /// <summary>
    /// The cache is created on first use, after the serialized prefab, grid and offset are set, and
    /// the same cache is reused for every page this cell shows.
    /// </summary>
    private DragpanelItemCache<LanternVit_FriendItem> ItemCache
    {
        get
        {
            if (m_ItemCache == null)
            {
                m_ItemCache = new DragpanelItemCache<LanternVit_FriendItem>(m_FriendPrefab, m_SimpleGrid, m_Shifting);
            }
            return m_ItemCache;
        }
    }
    public int MaxShowCount { get { return m_nMaxShowCount; } }
    public int CurPageIndex { get { return mCellIndex; } }
    /// <summary>
    /// Clamping to at least 1 keeps the page-count division in InitFriends from dividing by zero.
    /// </summary>
    private void Awake()
    {
        if (m_nMaxShowCount < 1)
        {
            m_nMaxShowCount = 1;
        }
    }

    void OnDisable()
    {
        OnCellHide();
    }
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The index starts at 0 here and is only set later by OnCellShow or InitFriends.
        mCellIndex = 0;
        m_FriendList = parent.gameObject.GetComponent<LanternVit_FriendList>();
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // The cell only responds when the selected index equals the one recorded by OnCellShow. A
        // mismatch is just logged.
        if (mCellIndex == nCellIndex)
        {
            if (m_FriendList != null)
            {
                m_FriendList.IsLoading = true;
                LanternVit_FriendGrid vitFriendGrid = m_FriendList.VitFriendGrid;
                if (vitFriendGrid != null)
                {
                    vitFriendGrid.RequestSearch(this);
                }
            }
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    /// <summary>
    /// Only the count is reset here. The items stay occupied until OnCellHide or the next
    /// InitFriends.
    /// </summary>
    public override void OnCellRefresh(int nCellIndex)
    {
        m_ShowCount = 0;
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_ShowCount = 0;
        ItemCache.ResetCache();
    }

    /// <summary>
    /// Runs as a coroutine, but all the work happens before its single yield. userList must not be
    /// null. The count shown is the smaller of m_nMaxShowCount and userList.Count: with a maximum
    /// of 5, three users show 3 items and eight users show only the first 5.
    /// </summary>
    public IEnumerator InitFriends(int nCurPage, int nTotalCount, List<uint> userList, LanternVitControl control)
    {
        ItemCache.ResetCache();
        m_ShowCount = m_nMaxShowCount > userList.Count ? userList.Count : m_nMaxShowCount;
        for (int i = 0; i < m_ShowCount; i++)
        {
            LanternVit_FriendItem item = ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitFriendItem(userList[i], control);
            }
            else
            {
                Debug.LogError("LanternGift_FriendUnit,InitFriends,Fail to OccupyItem(),index:" + i);
            }
        }
        // The page index comes from the search result, replacing whatever OnCellShow set.
        mCellIndex = nCurPage;
        // This is ceiling division. For example, 12 friends at 5 per page leave a remainder,
        // giving 3 pages, 10 friends give exactly 2 pages, and 0 friends give 0 pages.
        int nTotalPage = (nTotalCount % m_nMaxShowCount == 0) ? nTotalCount / m_nMaxShowCount : nTotalCount / m_nMaxShowCount + 1;
        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(nCurPage, nTotalPage);
        }
        yield return null;
    }
}

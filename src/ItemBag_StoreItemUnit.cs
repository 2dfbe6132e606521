/*
 * One page cell of the overlapped grid, holding up to m_ItemCount storage slot views from a cache.
 * When the grid selects or refreshes the cell, it turns on loading and asks the ItemBagStoreGrid
 * on the same object for its page through RequestSearch. That grid later drives InitItems, which
 * fills the views, syncs the shown page back to the overlapped grid and updates the page label.
 * mCellIndex holds the page the cell shows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.Item;

public class ItemBag_StoreItemUnit : UIOverlappedCell
{
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    /// <summary>
    /// Slots per page; Awake raises anything below 1 to 1, which keeps the page divisions here and
    /// in the grid from dividing by zero.
    /// </summary>
    [SerializeField]
    private int m_ItemCount = 9;
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    private int mShowCount;
    private ItemBagStoreItem[] mItemArr;
    private ItemBagStoreGrid mItemGrid;
    private DragpanelItemCache<ItemBagStoreItem> m_ItemCache;

    public int ItemPage
    {
        get { return mCellIndex; }
    } 

    public int ItemCount
    {
        get { return m_ItemCount; }
    }
    
    DragpanelItemCache<ItemBagStoreItem> ItemCache
    {
        get
        {
            // The cache is created on first use, so it exists even when HideAllItem runs before
            // CreateItems.
            if (m_ItemCache == null)
            {
                m_ItemCache = new DragpanelItemCache<ItemBagStoreItem>(m_ItemPrefab, m_SimpleGrid, m_Shifting);
            }

            return m_ItemCache;
        }
    }
    #region Unit

    void Awake()
    {
        if (m_ItemCount < 1)
            m_ItemCount = 1;
    }

	void OnDisable () 
    {
        OnCellHide();
	}

    void OnDestory()
    {
        if (mItemGrid != null)
        {
            mItemGrid.DestorySearch(this);
        }
    }

	#endregion

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The cell starts at page 0 whatever index it is created with; OnCellShow and InitItems
        // set the real page.
        mCellIndex = 0;
        mItemGrid = parent.GetComponent<ItemBagStoreGrid>();
        CreateItems();
    }

    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (mItemGrid != null)
            {
                mItemGrid.Loading = true;
            }
			
            RequestInit(); // 进入选中状态时刷新显示装备
        }
        else Debug.LogError("Overlapped cell select error!");
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        mShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
            if (mItemGrid != null)
            {
                mItemGrid.Loading = true;
            }

            RequestInit();
        }
        else Debug.LogError("Overlapped cell refresh error!");
    }

    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
    }

    public override void OnCellHide()
    {
        mCellIndex = 0;
        mShowCount = 0;

        HideAllItem();
    }

    void HideAllItem()
    {
        if (ItemCache != null)
        {
            ItemCache.ResetCache();
        }
    }

    void CreateItems()
    {
        // Runs once per cell and gives each view the bag control as handler; InitItems takes views
        // from the same cache without calling SetHandler.
        if (m_ItemPrefab != null && mItemArr == null)
        {
            mItemArr = new ItemBagStoreItem[m_ItemCount];
            for (int i = 0; i < m_ItemCount; ++i)
            {
                ItemBagStoreItem item = ItemCache.OccupyItem();
                if (item)
                {
                    mItemArr[i] = item;
                    if (mItemGrid != null)
                    {
                        item.SetHandler(mItemGrid.ItemBagCtrl);
                    }
                }
            }
        }
    }

    //----------------  init items  -------------
    public IEnumerator InitItems(int curPage, int nTotalCount, List<CItemBase> itemList)
    {
        if (mItemGrid != null)
        {
            mItemGrid.Loading = true;
        }

        HideAllItem();

        // itemList is already one page slice, so this is its length capped at m_ItemCount.
        mShowCount = m_ItemCount > itemList.Count ? itemList.Count : m_ItemCount;

        yield return new WaitForEndOfFrame();

        // The page can differ from the one requested, because RequestItem may move or clamp it.
        mCellIndex = curPage;
        // Ceiling division: 28 entries at 9 slots per page give 4 pages.
        int nTotalPage = nTotalCount % m_ItemCount == 0 ? nTotalCount / m_ItemCount : (nTotalCount / m_ItemCount) + 1;

        for(int i = 0; i < mShowCount; i++)
        {
            ItemBagStoreItem item = ItemCache.OccupyItem();

            if (item != null)
            {
                item.InitItem(itemList[i]);
            }
            
        }

        if (mParentGrid != null)
        {
            // Tells the overlapped grid which page this cell now shows and how many pages exist.
            mParentGrid.SyncCell(curPage, nTotalPage);
        }

        if (mItemGrid != null)
        {
            mItemGrid.UpdatePageLabel(curPage, nTotalPage);
            mItemGrid.Loading = false;
        }
    }

    void RequestInit()
    {
        if (mItemGrid != null)
        {
            mItemGrid.RequestSearch(this);
        }
    }

    // refresh detail info
    public void RefresItemDetialInfo()
    {
        // Refreshes the cached views in place without asking the grid for a new page.
        for (int i=0, count = ItemCache.ItemList.Count;i<count;++i)
        {
            m_ItemCache.ItemList[i].RefreshItem();
        }
    }
}

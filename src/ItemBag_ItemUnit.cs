/*
 * Holds one page of the item bag grid. When the overlapped grid selects or refreshes this page, it
 * turns on the list's loading state and asks ItemBagGrid for a search. InitItems fills up to
 * m_ItemCount pooled ItemBag_Item views from a list and tells the parent grid the current page and
 * the page total. mCellIndex holds the page shown; it is 0 after creation and after hiding.
 * Hiding, which disabling also triggers, returns every item to the cache.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Item;

public class ItemBag_ItemUnit : UIOverlappedCell
{
    [SerializeField]
    int m_ItemCount = 9;

    [SerializeField]
    UISimpleGrid m_SimpleGrid;

    [SerializeField]
    GameObject m_ItemPrefab;

    [SerializeField]
    Vector3 m_Shifting = Vector3.zero;

    private int m_ShowCount;

    private ItemBagControl m_Control;

    private ItemBagGrid m_Grid;

    private ItemBag_ItemList m_ItemList;

    private DragpanelItemCache<ItemBag_Item> m_ItemCache;

    public int ItemPage
    {
        get { return this.mCellIndex; }
    }

    public int ItemCount
    {
        get { return m_ItemCount; }
    }

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        this.mParentGrid = parent;

        // The real page index arrives later, through OnCellShow or InitItems.
        mCellIndex = 0;

        m_Control = NGUITools.FindInParents<ItemBagControl>(this.gameObject);
        m_Grid = NGUITools.FindInParents<ItemBagGrid>(this.gameObject);
        m_ItemList = NGUITools.FindInParents<ItemBag_ItemList>(this.gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Only the page currently shown may be selected; any other index is logged as an error.
        if (mCellIndex == nCellIndex)
        {
            if (m_ItemList != null)
            {
                m_ItemList.Loading = true;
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
        // The shown count is cleared before checking that the refresh targets this page.
        m_ShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
            if (m_ItemList != null)
            {
                m_ItemList.Loading = true;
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
    }

    public override void OnCellHide()
    {
        // Clearing the index means a later select or refresh for any page fails the match until
        // OnCellShow sets it again.
        mCellIndex = 0;
        m_ShowCount = 0;
        if (m_ItemList != null && m_ItemList.ArrangeAnimation != null)
        {
            m_ItemList.ArrangeAnimation.Hide();
        }
        HideAllItem();
    }


    public void InitItems(int nCurPage, int nTotalCount, List<CItemBase> itemList)
    {
        // The item cache is created on first use from the prefab, the simple grid and the shift
        // offset.
        if (m_ItemCache == null) { m_ItemCache = new DragpanelItemCache<ItemBag_Item>(m_ItemPrefab, m_SimpleGrid, m_Shifting); }

        HideAllItem();

        // Shows the smaller of capacity and list length: 9 slots with 4 items shows 4, and items
        // beyond capacity are ignored.
        m_ShowCount = m_ItemCount > itemList.Count ? itemList.Count : m_ItemCount;

        for (int i = 0; i < m_ShowCount; ++i)
        {
            ItemBag_Item item = m_ItemCache.OccupyItem();

            if (item != null)
            {
                // Items at the start of each row get right-side tips; with MaxPerLine 3 those are
                // indices 0, 3 and 6.
                bool shiftRightTips = i % m_SimpleGrid.MaxPerLine == 0 ? true : false;
                // Slots are passed 1-based to match the guide arrow directions in ItemBag_Item.
                item.InitBagItem(itemList[i], m_Control, i + 1, shiftRightTips);
            }
        }

        mCellIndex = nCurPage;
        // The page count is the total divided by capacity, rounded up: 20 items at 9 per page
        // gives 3 pages, and 18 gives 2.
        int cellCout = nTotalCount % m_ItemCount == 0 ? nTotalCount / m_ItemCount : (nTotalCount / m_ItemCount) + 1;

        if (mParentGrid != null)
        {
            mParentGrid.SyncCell(nCurPage, cellCout);
        }
    }

    public void RefresItemDetialInfo()
    {
        if (m_ItemCache != null)
        {
            int count = m_ItemCache.ItemList.Count;
            for (int i = 0; i < count; ++i)
            {
                // Every item currently held by the cache is refreshed in place, without fetching
                // new data.
                m_ItemCache.ItemList[i].RefreshItemDetialInfo();
            }
        }
    }


    public bool CheckItemOnCurrentPage(uint itemType)
    {
        bool bCheck = false;
        // Only items already in the cache are scanned, so only the page shown now is checked.
        if (m_ItemCache != null && m_ItemCache.ItemList != null)
        {
            int count = m_ItemCache.ItemList.Count;
            for (int i = 0; i < count; ++i)
            {
                if (m_ItemCache.ItemList[i].BagUnitItem != null)
                {

                    if (m_ItemCache.ItemList[i].BagUnitItem.ItemInfo.m_nType == itemType)
                    {
                        bCheck = true;
                        break;
                    }
                }
            }
        }

        return bCheck;
    }

    void Awake()
    {
        // Capacity is clamped to at least 1, so the page count in InitItems never divides by zero.
        if (m_ItemCount < 1)
        {
            m_ItemCount = 1;
        }
    }

    void OnDestory()
    {
        if (m_Grid != null)
        {
            m_Grid.DestorySearch(this);
        }
    }

    void OnDisable()
    {
        // Disabling the cell runs the full hide path: the page index and count are cleared and the
        // items are released.
        OnCellHide();
    }

    private void RequestInit()
    {
        if (m_Grid != null)
        {
            m_Grid.RequestSearch(this);
        }
    }

    private void HideAllItem()
    {
        if (m_ItemCache != null) { m_ItemCache.ResetCache(); }
    }
}

/*
 * Builds the paged list of storage items for the bag window and hands one page at a time to the
 * cell that asks for it. The parent calls RefreshGrid, ResetByName or ResetByAttribute to choose a
 * filter or a search, then rebuilds the overlapped grid. Each shown cell calls RequestSearch,
 * which gathers the current list, picks and clamps a page and slices it. It then runs InitList as
 * a coroutine that drives the cell's InitItems. The search fields, mListDestInfo and mHasArrange
 * are shared between these calls, and mHasArrange is cleared by the first RequestItem after it is
 * set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.Tips;


public class ItemBagStoreGrid : MonoBehaviour {

    [SerializeField]
    private UIOverlappedGrid mOverlappedGrid;

    [SerializeField]
    private UISprite mLoadingAni;

    [SerializeField]
    private BoxCollider mLoadingBlock;

    [SerializeField]
    private UILabel mLabelPage;

    [SerializeField]
    private ItemBagControl m_ItemBagControl;

    private bool mHasInited;

    private PrideLor.Client.Logic.Role.PlayerItem m_PlayerItem;
    private int mTotalCount;

    private ItemBag_StoreItemUnit m_RequestUnit;
    /// <summary>
    /// Items per page, taken from the requesting cell; it stays 2 until the first RequestSearch and
    /// only feeds the page count in InitList.
    /// </summary>
    private int m_PerPageCount;

    private ItemBagSort mSort = new ItemBagSort();

    private string mSearchName = string.Empty;

    /// <summary>
    /// Set by RefreshGrid when the control asks for a store arrange; RequestItem then shows the
    /// page of the last real item and clears it.
    /// </summary>
    private bool mHasArrange;
    /// <summary>
    /// Copy of the control's destination list, taken when an arrange is pending; the default sort
    /// in GetFilterItems passes it to SortArrange.
    /// </summary>
    private List<MoveItemInfo> mListDestInfo = new List<MoveItemInfo>();

    private ItemBagFilter m_CurFilterType;

    /// <summary>
    /// Max together with m_IsNeedSearchAttr false means no attribute search; ResetByAttribute sets
    /// both, while RefreshGrid and ResetByName put them back.
    /// </summary>
    private ItemBagFilter m_nSearchFilter = ItemBagFilter.Max;
    private byte m_nSearchAttr;
    private bool m_IsNeedSearchAttr;

    /// <summary>
    /// Switches the spinner and the blocking collider together; a missing reference only logs a
    /// warning, and the other one is still set.
    /// </summary>
    public bool Loading {
        set {
            if (mLoadingAni != null)
                mLoadingAni.gameObject.SetActive(value);
            else
                Debug.LogWarning("Can not find mall goods loading animation");

            if (mLoadingBlock != null)
                mLoadingBlock.gameObject.SetActive(value);
            else
                Debug.LogWarning("Can not find mall goods loading Block");
        }
    }

    public ItemBagControl ItemBagCtrl
    {
        get { return m_ItemBagControl; }
    }

    public ItemBagFilter CurFilterType
    {
        get
        {
            return m_CurFilterType;
        }
    }

    void Awake()
    {
        Loading = false;
    }

    // init grid bag item info
    public void SetBagItem(PrideLor.Client.Logic.Role.PlayerItem playerItem)
    {
        m_PlayerItem = playerItem;
	}

    public void SetTotalCount(int totalCount)
    {
        mTotalCount = totalCount;
    }

    //-----  unit -----  
    public void DestorySearch(ItemBag_StoreItemUnit unit)
    {
        // Drops the requesting cell, so RefreshState does nothing until the next RequestSearch.
        m_RequestUnit = null;
    }

    public void RequestSearch(ItemBag_StoreItemUnit unit)
    {
        // The cell is kept for RefreshState and the InitList coroutine; its index is the requested
        // page and its ItemCount is the page size.
        m_RequestUnit = unit;
        m_PerPageCount = unit.ItemCount;
        RequestItem(unit.ItemPage, unit.ItemCount);
    }

    //-----  parent  -----
    public void RefreshGrid(ItemBagFilter filterType, bool bViolent)
    {
        if (m_ItemBagControl != null)
        {
            // Pending arrange info is copied out of the control and then cleared there, so it is
            // taken once; this happens even when the filter below is unchanged.
            mHasArrange = m_ItemBagControl.NeedArrange(ItemBagControl.ItemBagCategory.Store);
            if (mHasArrange)
            {
                mListDestInfo.Clear();
                mListDestInfo.AddRange(m_ItemBagControl.ListDestInfo);
                m_ItemBagControl.ClearDestInfo();
            }
        }

        // The list is rebuilt only when the filter changes or bViolent forces it, and any such
        // rebuild drops a running name or attribute search.
        if (m_CurFilterType != filterType || bViolent)
        {
            mSearchName = string.Empty;
            m_CurFilterType = filterType;
            m_nSearchFilter = ItemBagFilter.Max;
            m_nSearchAttr = 0;
            m_IsNeedSearchAttr = false;

            if (!mHasInited)
            {
                m_PerPageCount = 2; // 设置最初初始化的时候2个cell
                // mHasInited is set here, and the InitList coroutine waits on it, so page requests
                // are held until the first RefreshGrid has built the grid.
                mHasInited = true;
                InitList(2);
            }
            else
            {
                ReInitList();
            }
        }
    }
    
    public void ResetByName(string searchName)
    {
        mSearchName = searchName;
        // Setting the filter to Max makes a later RefreshGrid with any real filter count as a
        // change.
        m_CurFilterType = ItemBagFilter.Max;
        m_nSearchFilter = ItemBagFilter.Max;
        m_nSearchAttr = 0;
        m_IsNeedSearchAttr = false;
        ReInitList();
    }

    //-- 按照属性进行过滤搜索
    public void ResetByAttribute(ItemBagFilter type, byte nAttr)
    {
        // Null reads as no name search because GetCurrentItems tests it with IsNullOrEmpty.
        mSearchName = null;
        m_CurFilterType = ItemBagFilter.Max;
        m_nSearchFilter = type;
        m_nSearchAttr = nAttr;
        m_IsNeedSearchAttr = true;
        ReInitList();
    }

    public bool HasSearchResult(string searchName)
    {
        // Runs the name search on its own without touching the grid's search fields, so a result
        // can be checked before switching to it.
        bool hasResult = false;
        List<CItemBase> itemList = GetSearchList(searchName);
        if (itemList.Count != 0)
            hasResult = true;

        return hasResult;
    }

    //-- 是否有属性搜索的结果
    public bool HasSearchAttrResult(ItemBagFilter filterType, byte nAttr)
    {
        bool hasResult = false;

        List<CItemBase> itemList = GetSearchAttributeList(filterType, nAttr);
        if (itemList.Count != 0)
            hasResult = true;

        return hasResult;
    }

    void InitList(int nPage)
    {
        mOverlappedGrid.InitGrid(nPage);
    }

    public void ReInitList()
    {
        mOverlappedGrid.ReInitGrid();
    }

    public void RefreshState()
    {
        // Refreshes the last requesting cell's views in place, without rebuilding or repaging the
        // list.
        if (m_RequestUnit != null)
        {
            m_RequestUnit.RefresItemDetialInfo();
        }
    }

    public void UpdatePageLabel(int curPage, int totalPage)
    {
        // curPage is zero-based, so page 0 of 4 reads 1/4.
        mLabelPage.text = string.Format("{0}/{1}", (curPage + 1), totalPage);
    }

    public void RefreshPage()
    {
        mOverlappedGrid.RefreshCell();
    }

    #region Request
    List<CItemBase> GetCurrentItems()
    {
        List<CItemBase> itemList = new List<CItemBase>();
        // Priority: a non-empty name search, then an attribute search, then the plain filter with
        // the control's sort, or the default sort when there is no control.
        if (!string.IsNullOrEmpty(mSearchName))
        {
            itemList = GetSearchList(mSearchName);
        }
        else if (m_IsNeedSearchAttr)
        {
            itemList = GetSearchAttributeList(m_nSearchFilter, m_nSearchAttr);
        }
        else if (m_ItemBagControl != null)
        {
            itemList = GetFilterItems(m_CurFilterType, m_ItemBagControl.SortState);
        }
        else
        {
            itemList = GetFilterItems(m_CurFilterType, ItemBagSortType.SortType_Begin);
        }

        return itemList;
    }

    //----  属性搜索  ----
    List<CItemBase> GetSearchAttributeList(ItemBagFilter filterType, byte nAttr)
    {
        // Starts from the default-sorted list, which includes the trailing null entry and, for
        // ALL, the empty padding slots.
        List<CItemBase> tempList = GetFilterItems(filterType, ItemBagSortType.SortType_Begin);
        return PrideLor.Client.Logic.Cloth.ClothAttributeData.GetItemBagListByAttr(tempList, nAttr);
    }

    //------  按照名字搜索  ------
    List<CItemBase> GetSearchList(string searchName)
    {
        List<CItemBase> itemList = new List<CItemBase>();
        // Tests the searchName parameter, so HasSearchResult works whether or not a name search
        // is already active.
        if (!string.IsNullOrEmpty(searchName))
        {
            // Searches all storage entries in default order; the ItemInfo check drops padding
            // slots and the trailing null, and Contains is case-sensitive.
            List<CItemBase> tempList = GetFilterItems(ItemBagFilter.ALL, ItemBagSortType.SortType_Begin);
            for (int i = 0; i < tempList.Count; i++)
            {
                if (tempList[i] != null && tempList[i].ItemInfo != null && tempList[i].ItemInfo.m_strName.Contains(searchName))
                {
                    itemList.Add(tempList[i]);
                }
            }
        }
        return itemList;
    }

    List<CItemBase> GetFilterItems(ItemBagFilter filterType, ItemBagSortType sortType)
    {
        List<CItemBase> itemList = new List<CItemBase>();
        CItemBagFilter itemFilter = new CItemBagFilter();

        // m_PlayerItem must be set through SetBagItem before any list is built.
        List<CItemBase> storeList = m_PlayerItem.GetItemList(Item_Column.ItemBagColumn_Storage);
        int storeCount = storeList.Count;

        for (int i = 0; i < storeCount; i++)
        {
            CItemBase item = storeList[i];
            if (item != null && item.IsValid() && itemFilter.CheckFilter(filterType, item))
            {
                itemList.Add(item);
            }
        }

        switch (sortType)
        {
            case ItemBagSortType.SortType_Time_UP:
                mSort.SortByTime(itemList, true);
                break;

            case ItemBagSortType.SortType_Time_Down:
                mSort.SortByTime(itemList, false);
                break;

            case ItemBagSortType.SortType_Fashion_UP:
                mSort.SortByFashion(itemList, true);
                break;

            case ItemBagSortType.SortType_Fashion_Down:
                mSort.SortByFashion(itemList, false);
                break;

            case ItemBagSortType.SortType_Begin:
                mSort.Sort(itemList);
                // After the plain sort, the copied destination list is applied, so a pending
                // arrange affects this order.
                mSort.SortArrange(itemList, mListDestInfo);
                break;

            // An unknown sort state is logged and the list keeps storage order.
            default: Debug.LogError("ItemBagGrid GetFilterItems, Error SortState: " + sortType);
                break;
        }

        // 添加 仓库容量
        if (filterType == ItemBagFilter.ALL && mTotalCount > itemList.Count)
        {
            // With the ALL filter, the list is padded with empty entries up to mTotalCount, so
            // free capacity shows as empty slots; for example, 20 items and a capacity of 27 add
            // 7.
            for (int i = itemList.Count; i < mTotalCount; i++)
            {
                itemList.Add(new CItemBase());
            }
        }

        // 增加+1按钮
        itemList.Add(null);

        // The trailing null counts in every page and total computed from this list, so 27 slots
        // give 28 entries and four pages of nine.
        return itemList;
    }

    #endregion

    #region International

    void RequestItem(int page, int count)
    {
        List<CItemBase> itemList = GetCurrentItems();
        // When everything fits on one page, the requested page is ignored and page 0 is used.
        if (itemList.Count <= count)
        {
            page = 0;
        }

        // In the long-press guide step, the first real item becomes the guide target; the loop
        // stops with nItemCount 1, and GetPage(1, 9) gives page 0.
        if (m_ItemBagControl.BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.StorageStartLongPress)
        {
            int nItemCount = 0;
            bool bFind = false;
            for (int i = 0, iMax = itemList.Count; i < iMax; i++)
            {
                CItemBase item = itemList[i];
                if (item != null && item.ItemInfo != null)
                {
                    bFind = true;
                    ++nItemCount;
                    m_ItemBagControl.BagGuide.GuideItem = item.ItemInfo.m_nType;
                    break;
                }
            }

            if (bFind)
                page = GetPage(nItemCount, count);
        }
        else if (mHasArrange)       // 整理仓库
        {
            // After an arrange, the page of the last real item is shown: 20 items at 9 per page
            // give GetPage(20, 9) = 2, the third page.
            int nItemCount = 0;
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i] != null && itemList[i].ItemInfo != null)
                {
                    nItemCount++;
                }
            }

            page = GetPage(nItemCount, count);
            mHasArrange = false;
        }
        else if (m_ItemBagControl.AddStorageCapacity())     //  增加仓库容量
        {
            // After capacity is added, the page holding the last entry is shown: 28 entries at 9
            // per page give page 3.
            page = GetPage(itemList.Count, count);
        }

        int maxPage = GetPage(itemList.Count, count);
        // A page past the end (items gone while the last page showed) becomes the last page.
        if (page > maxPage)
        {
            page = maxPage;
        }

        List<CItemBase> listItem = new List<CItemBase>();
        // Takes at most count entries from page * count onward and stops at the list's end, so the
        // last page may be short.
        for (int i = page * count; i < (page * count + count); i++)
        {
            if (i >= 0 && i < itemList.Count)
            {
                listItem.Add(itemList[i]);
            }
            else
                break;
        }

        // Stopping earlier coroutines drops any page build still waiting, so only the latest
        // request reaches the cell.
        StopAllCoroutines();
        StartCoroutine(InitList(page, itemList.Count, listItem));
    }

    int GetPage(int index, int count)
    {
        // Maps a one-based item count to the zero-based page holding that item: GetPage(18, 9) is
        // 1 and GetPage(19, 9) is 2.
        int iPage = index / count;

        if (index % count == 0)
            --iPage;

        return iPage;
    }


    IEnumerator InitList(int page, int total, List<CItemBase> itemlist)
    {
        while (!mHasInited)
        {
            yield return null;
        }

        // The cell's InitItems is stepped here once per frame; its yielded values are not passed
        // to Unity, so its WaitForEndOfFrame lasts only until the next frame.
        IEnumerator itor = m_RequestUnit.InitItems(page, total, itemlist);
        while (itor.MoveNext())
        {
            yield return null;
        }

        int totalCount = total;
        int curPageCount = m_PerPageCount == 0 ? 1 : m_PerPageCount;

        // Ceiling division with a floor of one page: 28 entries at 9 per page give 4, and 0
        // entries still give 1.
        int totalPage = totalCount % curPageCount == 0 ? totalCount / curPageCount : (totalCount / curPageCount) + 1;

        if (totalPage == 0)
            ++totalPage;

        // Replaces the plain x/y text the cell set through UpdatePageLabel with the ItemBag_Page
        // tip, whose first argument is left empty.
        mLabelPage.text = SystemTips.GetTipsContent("ItemBag_Page", new string[] { string.Empty, (page + 1).ToString(), totalPage.ToString() } );

        Loading = false;
    }

    #endregion
}

/*
 * Pages the player's bag items for the bag view. It builds the current item list from a name
 * search, an attribute search, or the current filter with the bag control's sort state, then
 * slices out one page and hands it to the requesting unit. The Reset methods choose which list is
 * used, reinitialise the list view and set m_ListInit. RequestSearch then picks the page, steering
 * toward a new-player guide item, the first movable item during the long-press guide step, or the
 * last page after an arrange. InitList waits for m_ListInit before filling the unit and the page
 * label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network.Item;
using UnityEngine;

public class ItemBagGrid : MonoBehaviour
{
    [SerializeField]
    private ItemBagControl m_ItemBagControl;

    [SerializeField]
    private ItemBag_ItemList m_ItemList;

    [SerializeField]
    private UILabel m_ItemPage;

    /// <summary>
    /// Page count handed to ReinitList; each Reset method sets it back to 2.
    /// </summary>
    private int m_PageCount = 2;

    private ItemBagSort mSort = new ItemBagSort();

    // 做进背包新手引导时的标识，为快速定位背包玩家需要使用的道具的位置
    private bool m_ShowNewGuide = false;

    private PlayerItem m_PlayerItem;

    private ItemBagFilter m_CurFilterType;

    private bool m_ListInit = false;

    /// <summary>
    /// Items per page from the last RequestSearch; InitList uses it for the page total and treats 0
    /// as 1 so the division is defined.
    /// </summary>
    private int m_PerPageCount;

    /// <summary>
    /// Unit that made the last RequestSearch; its ItemPage and ItemCount are the page being shown
    /// and the page size, and InitList fills it with the page's items.
    /// </summary>
    private ItemBag_ItemUnit m_RequestUnit;

    /// <summary>
    /// Set in ResetFilter when the bag control reports a pending arrange; the next RequestItem
    /// jumps to the last page and clears it.
    /// </summary>
    private bool mHasArrange;

    private string mSearchName = string.Empty;
    private byte m_nSearchAttr;
    private bool m_IsNeedSearchAttr = false;
    /// <summary>
    /// Filter used by the searches: Max while no search is active, ALL for a name search.
    /// RefreshState tests items against it as well as against m_CurFilterType.
    /// </summary>
    private ItemBagFilter m_nSearchFilter = ItemBagFilter.Max;

    /// <summary>
    /// Snapshots copied from ItemBagControl in ResetFilter; the default sort uses them to place
    /// arranged items and new items.
    /// </summary>
    private List<MoveItemInfo> mListDestInfo = new List<MoveItemInfo>();
    private List<MoveItemInfo> mListNewInfo = new List<MoveItemInfo>();

    public ItemBagFilter CurFilterType
    {
        get { return m_CurFilterType; }
    }

    public void SetBagItem(PlayerItem playerItem)
    {
        m_PlayerItem = playerItem;
    }

    public void DestorySearch(ItemBag_ItemUnit unit)
    {
        // Clearing the unit makes the refresh methods do nothing until the next RequestSearch.
        m_RequestUnit = null;
    }

    public void RequestSearch(ItemBag_ItemUnit unit)
    {
        // Stored first because the InitList coroutine started by RequestItem fills m_RequestUnit
        // once the list is ready.
        m_RequestUnit = unit;
        
        m_PerPageCount = unit.ItemCount;
        RequestItem(unit.ItemPage, unit.ItemCount);
    }

    //单页面数据刷新
    public void RefreshPage()
    {
        if(m_ItemList != null)
        {
            m_ItemList.RefreshCurrent();
        }
		else
        {
            Debug.LogError("ItemBagGrid RefreshPage, m_ItemList can not be null.");
        }
    }

    //判断是否需要刷新
    public bool CheckIsNeedRefresh(Item_Column itemColumn, CItemBase itemBase)
    {
        bool isRefresh = false;
        //判断该道具是否在当前页内，如果不在，则需重刷所有页面
        if (itemBase != null)
        {
            //获得当前显示的该列表道具
            List<CItemBase> itemList = GetCurrentItems();
            //找到更新道具所在的位置
            int itemPos = 0;
            // If itemBase is not in the list, the loop ends with itemPos equal to count, so the
            // item is treated as lying past the end.
            int count = itemList.Count;
            for (int i = 0; i < count; ++i)
            {
                if (itemList[i] == itemBase)
                {
                    break;
                }
                ++itemPos;
            }

            //根据单页个数，判断是否在当前页中
            int curPage = itemPos / m_RequestUnit.ItemCount;
            if (curPage == m_RequestUnit.ItemPage)
            {
                isRefresh = true;
            }
            //如果是从最后一页中，删除所有道具，则不刷新
            else
            {
                //如果只剩余一个物品，则需要刷新
                if (count % m_RequestUnit.ItemCount == 1 && itemPos + 1 == count)
                {

                    // E.g. with 8 per page and 9 items, the ninth item at position 8 sits alone on
                    // page 1, so a change to it refreshes even when page 0 is shown.
                    isRefresh = true;
                }
            }
        }
		else
        {
            // A null item cannot be located, so the page is always refreshed.
            isRefresh = true;
        }

        return isRefresh;
    }

    public bool CheckItemOnCurrentPage(uint itemType)
    {
        bool res = false;
        if(m_RequestUnit != null)
        {
            res = m_RequestUnit.CheckItemOnCurrentPage(itemType);
        }
        return res;
    }

    public void ResetFilter(ItemBagFilter filterType, bool bViolent)
    {
        // 整理页面不会刷新，无法写入Arrange标记
        if (m_ItemBagControl != null)
        {
            // Done before the filter check below, so the arrange and new-item snapshots are taken
            // on every call, even when the list is not reinitialised.
            mHasArrange = m_ItemBagControl.NeedArrange(ItemBagControl.ItemBagCategory.Bag);
            mListDestInfo.Clear();
            if (mHasArrange)
            {
                mListDestInfo.AddRange(m_ItemBagControl.ListDestInfo);
                // Clearing the control's copy means each arrange result is consumed by one reset
                // only.
                m_ItemBagControl.ClearDestInfo();
            }

            mListNewInfo.Clear();
            mListNewInfo.AddRange(m_ItemBagControl.GetNewItemList());
        }

        // Search state is cleared and the list rebuilt only when the filter changes or bViolent
        // forces it; otherwise the current list and search stay as they are.
        if(m_CurFilterType != filterType || bViolent)
        {
            mSearchName = string.Empty;
            m_nSearchFilter = ItemBagFilter.Max;
            m_nSearchAttr = 0;
            m_IsNeedSearchAttr = false;
            // Lets the next RequestItem jump to the new-player guide item; InitList clears the
            // flag after one page load.
            m_ShowNewGuide = true;

            m_CurFilterType = filterType;

            m_PageCount = 2;
            m_ItemList.ReinitList(m_PageCount);
            m_ListInit = true;
        }
    }

    public void ResetByName(string searchName)
    {
        mSearchName = searchName;

        // Max as the current filter and ALL as the search filter: the name search spans the whole
        // bag, and RefreshState matches items through m_nSearchFilter.
        m_CurFilterType = ItemBagFilter.Max;
        m_nSearchFilter = ItemBagFilter.ALL;
        m_nSearchAttr = 0;
        m_IsNeedSearchAttr = false;

        m_PageCount = 2;
        m_ItemList.ReinitList(m_PageCount);
        m_ListInit = true;
    }

    public void ResetByAttribute(ItemBagFilter type, byte nAttr)
    {
        // Null still makes GetCurrentItems skip the name search, so the attribute search takes
        // over.
        mSearchName = null;

        m_CurFilterType = ItemBagFilter.Max;
        m_nSearchFilter = type;
        m_nSearchAttr = nAttr;
        m_IsNeedSearchAttr = true;
		
		m_PageCount = 2;
        m_ItemList.ReinitList(m_PageCount);
        m_ListInit = true;
    }

    public bool HasSearchResult(string searchName)
    {
        bool haveResult = false;
        // Builds the full match list only to test it for emptiness; an empty or null name gives no
        // result.
        List<CItemBase> list = GetSearchNameList(searchName);
        if (list.Count != 0)
        {
            haveResult = true;
        }
        return haveResult;
    }
    public bool HasSearchAttrResult(ItemBagFilter filterType, byte nAttr)
    {
        bool haveResult = false;
        List<CItemBase> list = GetSearchAttributeList(filterType, nAttr);
        if (list.Count != 0)
        {
            haveResult = true;
        }
        return haveResult;
    }

    public void RefreshState(CItemBase itemBase)
    {
        CItemBagFilter itemFilter = new CItemBagFilter();
        // Refreshes detail info only when the changed item could appear in the shown list, through
        // either the current filter or the search filter.
        if (itemFilter.CheckFilter(m_CurFilterType, itemBase) || itemFilter.CheckFilter(m_nSearchFilter, itemBase))
        {
            if (m_RequestUnit != null)
            {
                m_RequestUnit.RefresItemDetialInfo();
            }
        }
    }
	
	public void RefreshState()
    {
        if( m_RequestUnit != null)
        {
            m_RequestUnit.RefresItemDetialInfo();
        }
    }

    public void RefreshCurFilterType()
    {
        if (m_RequestUnit != null)
        {
            m_RequestUnit.RefresItemDetialInfo();
        }
    }

    #region 做进背包新手引导时的背包和未进背包的背包逻辑处理

    private void RequestItem(int page, int count)
    {
        List<CItemBase> itemlist = GetCurrentItems();
        // When all items fit on one page, the requested page is ignored.
        if (itemlist.Count <= count)
        {
            page = 0;
        }

        // 背包道具进背包的新手指引
        bool isItemBagGuide = false;
        if (!PrideLor.Client.Logic.Guide.NewGuideData.m_GuideStepComplete &&
            PrideLor.Client.Logic.Guide.NewGuideData.m_NewGuideParam != 0 &&
            PrideLor.Client.Logic.Guide.NewGuideData.m_NewGuideStep == NewGuideStep.Item_Bag)
        {
            isItemBagGuide = true;
        }

        // The guide item lookup runs only on the first load after a filter reset, since InitList
        // clears m_ShowNewGuide.
        if (m_ShowNewGuide && isItemBagGuide)
        {
            int index = 0;
            bool find = false;
            for (int i = 0, count0 = itemlist.Count; i < count0; ++i)
            {
                if (itemlist[i].ItemInfo.m_nType == PrideLor.Client.Logic.Guide.NewGuideData.m_NewGuideParam)
                {
                    find = true;
                    break;
                }

                ++index;
            }

            if (find)
            {
                // index is 0-based and GetPage takes a 1-based position, hence the +1; e.g. with 8
                // per page, index 8 gives page 1 and index 7 gives page 0.
                page = GetPage(index + 1, count);
            }
        }
        else if(m_ItemBagControl.BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.BagStartLongPress)
        {
            int index = 0;
            bool find = false;
            for(int i = 0, count0 = itemlist.Count; i < count0; ++i)
            {
                // index is incremented before the test, so it already holds the 1-based position
                // that GetPage expects.
                ++index;
                CItemBase itemBase = itemlist[i];
                // Same movable-item test as ItemBagGuide.CanMoveItem: not a default cloth, not
                // equipped and not in a collocation.
                if (!PrideLor.Client.Logic.Itembag.ItemBagData.IsDefaultCloth(itemBase) &&
                    !PrideLor.Client.Logic.Itembag.ItemBagData.HasEquip(itemBase) &&
                    !PrideLor.Client.Logic.Itembag.ItemBagData.HasCollocation(itemBase))
                {
                    find = true;
                    // Records the item type the long-press guide step should point at.
                    m_ItemBagControl.BagGuide.GuideItem = itemBase.ItemInfo.m_nType;
                    break;
                }
            }
            if(find)
            {
                page = GetPage(index, count);
            }
            else
            {
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("ItemBag_GuideNoMoveItem"));
                // With nothing movable the guide cannot continue, so it is ended after the toast.
                m_ItemBagControl.BagGuide.EndGuide();
            }
        }
        else if(mHasArrange)
        {
            // After an arrange the last page is shown; the flag is cleared so this happens only
            // once.
            page = GetPage(itemlist.Count, count);
            mHasArrange = false;
        }

        int maxPage = GetPage(itemlist.Count, count);
        // A page past the end (items gone while the last page showed) becomes the last page.
        if (page > maxPage)
        {
            page = maxPage;
        }

        List<CItemBase> list = new List<CItemBase>();
        // Slice of at most count items starting at page * count; it stops at the list end or at
        // the first null entry.
        for(int i = page * count; i < page * count + count; ++i)
        {
            if(i >= 0 && i < itemlist.Count && itemlist[i] != null)
            {
                list.Add(itemlist[i]);
            }
            else
            {
                break;
            }
        }

        // Stopping earlier coroutines keeps an older InitList that is still waiting from
        // overwriting this page.
        StopAllCoroutines();
        StartCoroutine(InitList(page, itemlist.Count, list));
    }

    /// <summary>
    /// Turns a 1-based position into a 0-based page for page size count: positions up to count give
    /// 0, 16 with 8 per page gives 1, and 17 gives 2. Expects a positive count when index exceeds
    /// it.
    /// </summary>
    private int GetPage(int index, int count)
    {
        int page = 0;
        if(index > count)
        {
            page = index / count;
            if (index % count == 0)
            {
                --page;
            }
        }

        return page;
    }

    private List<CItemBase> GetCurrentItems()
    {
        List<CItemBase> list = new List<CItemBase>();

        // Priority order: name search, then attribute search, then the current filter with the
        // control's sort state, or the default sort when there is no control.
        if (!string.IsNullOrEmpty(mSearchName))
        {
            list = GetSearchNameList(mSearchName);
        }
        else if (m_IsNeedSearchAttr)
        {
            list = GetSearchAttributeList(m_nSearchFilter, m_nSearchAttr);
        }
        else if (null != m_ItemBagControl)
        {
            list = GetFilterItems(m_CurFilterType, m_ItemBagControl.SortState);
        }
        else
        {
            list = GetFilterItems(m_CurFilterType, ItemBagSortType.SortType_Begin);
        }
        return list;
    }

    private List<CItemBase> GetFilterItems(ItemBagFilter filterType, ItemBagSortType sortType)
    {
        List<CItemBase> listItems = new List<CItemBase>();

        CItemBagFilter itemFilter = new CItemBagFilter();
        List<Item_Column> listFilterColumn = itemFilter.GetFilterColumns(filterType);
        for (int i = 0, count = listFilterColumn.Count; i < count; ++i)
        {
            // A column can hold items outside the filter, so each valid item is checked against
            // the filter again.
            List<CItemBase> list = m_PlayerItem.GetItemList(listFilterColumn[i]);
            for (int j = 0, count0 = list.Count; j < count0; ++j)
            {
                CItemBase item = list[j];
                if (item != null && item.IsValid())
                {
                    if (itemFilter.CheckFilter(filterType, item))
                    {
                        listItems.Add(item);
                    }
                }
            }
        }

        switch (sortType)
        {
            case ItemBagSortType.SortType_Time_UP:
                {
                    mSort.SortByTime(listItems, true);
                }
                break;
            case ItemBagSortType.SortType_Time_Down:
                {
                    mSort.SortByTime(listItems, false);
                }
                break;
            case ItemBagSortType.SortType_Fashion_UP:
                {
                    mSort.SortByFashion(listItems, true);
                }
                break;
            case ItemBagSortType.SortType_Fashion_Down:
                {
                    mSort.SortByFashion(listItems, false);
                }
                break;
            // Default order: base sort, then arranged items placed from mListDestInfo, then new
            // items from mListNewInfo. Later steps reorder the result of earlier ones.
            case ItemBagSortType.SortType_Begin:
                {
                    mSort.Sort(listItems);
                    mSort.SortArrange(listItems, mListDestInfo);
                    mSort.SortNew(listItems, mListNewInfo);
                }
                break;
            default:
                {
                    // An unknown sort state leaves the list in column order.
                    Debug.LogError("ItemBagGrid GetFilterItems, Error SortState: " + sortType);
                }
                break;
        }
        return listItems;
    }

    private IEnumerator InitList(int page, int totle, List<CItemBase> itemlist)
    {
        // Waits frame by frame until a Reset method has reinitialised the list view.
        while(!m_ListInit)
        {
            yield return null;
        }

        m_RequestUnit.InitItems(page, totle, itemlist);

        int totalCount = totle;
        // Ceiling division; e.g. 17 items at 8 per page gives 3 pages, and an empty list still
        // shows page 1 of 1.
        int curPageCount = m_PerPageCount == 0 ? 1 : m_PerPageCount;
        int totalPage = totalCount % curPageCount == 0 ?
                   totalCount / curPageCount : totalCount / curPageCount + 1;

        if (totalPage == 0)
            totalPage++;

        m_ItemPage.text = SystemTips.GetTipsContent("ItemBag_Page", new string[] { string.Empty, (page + 1).ToString(), totalPage.ToString() });

        // Guide targeting applies to one load only.
        m_ShowNewGuide = false;
        if (m_ItemList != null)
        {
            m_ItemList.Loading = false;
        }
    }

    private List<CItemBase> GetSearchNameList(string searchName)
    {
        List<CItemBase> searchlist = new List<CItemBase>();
        if (!string.IsNullOrEmpty(searchName))
        {
            // Searches all bag items whatever the current filter, in default sort order; the match
            // is a case-sensitive substring of the item name.
            List<CItemBase> itemList = GetFilterItems(ItemBagFilter.ALL, ItemBagSortType.SortType_Begin);
            for (int i = 0; i < itemList.Count; ++i)
            {
                if (itemList[i] != null && itemList[i].ItemInfo != null && itemList[i].ItemInfo.m_strName.Contains(searchName))
                {
                    searchlist.Add(itemList[i]);
                }
            }
        }
        return searchlist;
    }

    private List<CItemBase> GetSearchAttributeList(ItemBagFilter filterType,byte nAttr)
    {
        List<CItemBase> itemList = GetFilterItems(filterType, ItemBagSortType.SortType_Begin);
        // Applies the attribute selection to the filtered list in default sort order.
        return ClothAttributeData.GetItemBagListByAttr(itemList, nAttr);
    }

    #endregion
}

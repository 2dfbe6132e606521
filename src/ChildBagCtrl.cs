/*
 * Shows a child's item bag as a Unity window. It sorts the main player's child-related bag items
 * into category lists, shows the chosen list in a paged overlapped grid, and lets the player try
 * clothes on the current child or use child props. InitWnd rebuilds the whole state on show and
 * refresh. Filter tabs and name search only decide which list m_CurItemList holds, and
 * RefreshItemGrid passes that list to the grid. Network handlers registered in Start update the
 * coin labels, rebuild the grid at the same page when child items change, and reinitialise the
 * window when a child is sent away or a divorce happens. Leaving goes through the ExitChildBag
 * coroutine, which reverts the clothes, clears the caches and closes the window before any
 * follow-up callback runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using Messengers = PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using UnityEngine;

/// <summary>
/// The class acts as the search handler for SearchUI and as the page handler for the grid. It is
/// passed as both handlers in each RefreshGrid call.
/// </summary>
public class ChildBagCtrl : UIMenuWnd, IUISearchHandler, IUpdatePageHandler
{
    //搜索界面的预设
    [SerializeField]
    private CreatePrefab m_PrefabSearchUI;

    //道具的滚动列表
    [SerializeField]
    private OverlappedGrid m_BagItemOverlapped;
    //通用币,道具币，角色币的显示UILabel
    [SerializeField]
    private UILabel m_MCoinLabel;
    [SerializeField]
    private UILabel m_GCoinLabel;
    [SerializeField]
    private UILabel m_MBindLabel;

    [SerializeField]
    private ChildBag_ChildOption m_ChildOption;

    [SerializeField]
    private ItemBagMutipleUse m_MutipleUse;

    [SerializeField]
    private UILabel m_PageLabel;

    [SerializeField]
    private UIDragPanelDirectionCtrl m_FilterDirectionCtrl;

    /// <summary>
    /// When a filter tab is active, this holds the same list object as the dictionary entry, so
    /// sorting it also reorders that entry. A name search replaces it with a new list.
    /// </summary>
    private List<CItemBase> m_CurItemList = new List<CItemBase>();

    /// <summary>
    /// Holds Max while a name search is active. CheckChildFilter never returns Max, so Max never
    /// has a list, and any tab click after a search counts as a change in ChangeFilter.
    /// </summary>
    private ChildBagFilter m_nCurrentFilter;      /// 当前筛选

    private  PlayerBase m_PlayerBase;

    /// <summary>
    /// 筛选的物品列表
    /// </summary>
    private Dictionary<ChildBagFilter, List<CItemBase>> m_FilterItemDic;

    /// <summary>
    /// The child attributes passed by whoever opened the window. The value is null when no window
    /// data was given or the extra data is not a ChildAttr.
    /// </summary>
    private ChildAttr m_ExtraData;

    //搜索界面
    private SearchUI m_SearchUI;
    //服饰的多页展示,0开始
    private int m_CurPage;
    private int m_TotalPage;

    /// <summary>
    /// A non-empty value means search mode. GetCurrentItems then rebuilds the shown list from this
    /// name instead of from the filter.
    /// </summary>
    private string mSearchName = string.Empty;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_childbag;
        }
    }

    /// <summary>
    /// 搜索UI的使用界面类型
    /// </summary>
    public ESerchUIUseAddress SerchUIUseAddress
    {
        get { return ESerchUIUseAddress.ChildBag; }
    }

  
    /// <summary>
    /// 根据名称搜索的回调
    /// </summary>
    /// <param name="itemName"></param>
    public void OnSearchName(string itemName)
    {
        // An empty name leaves the filter, the search name and the list untouched. It only shows
        // the "nothing found" tip, because bhasRes stays false.
        bool bhasRes = false;
        if (!string.IsNullOrEmpty(itemName))
        {
            // Switching to Max marks search mode, so a later rebuild or tab click knows no
            // category is selected.
            m_nCurrentFilter = ChildBagFilter.Max;
            mSearchName = itemName;
            bhasRes=GetSearchNameList(itemName);
            RefreshItemGrid();
        }
        if (!bhasRes)
        {
            string tips = SystemTips.GetTipsContent("Goods_SearchGoods_Null");
            TipsBoxMgr.ShowOKTipsBox(tips, (CallBKNoData)null);
        }
    }
    /// <summary>
    /// 根据属性搜索的回调
    /// </summary>
    /// <param name="filter"></param>
    /// <param name="nAttr"></param>
    public void OnSearchAttribute(EItemSearchFilter filter, byte nAttr)
    {
    }

    public List<EItemSearchFilter> GetFilterList()
    {
        return new List<EItemSearchFilter>();
    }

    // Use this for initialization
    void Start()
    {
        // The attribute-change hook is set before the messages are registered. When the shown
        // child changes, the list is re-sorted against the new child's sex.
        if (m_ChildOption != null)
        {
            m_ChildOption.OnAttrChange = OnAttrChange; //设置小孩的属性改变事件
        }
        RegisterMsg();
    }

    void Update()
    {
        // Runs every frame for as long as the component updates.
        if (m_FilterDirectionCtrl != null)
        {
            m_FilterDirectionCtrl.Refresh();
        }
    }

    protected override void OnEnable()
    {
        // The listener is added here and removed in OnDisable, so deletions only rebuild the grid
        // while the window is active.
        Messengers.Messenger<CItemBase>.AddListener("ON_ITEM_DEL",OnItemDel);
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        Messengers.Messenger<CItemBase>.RemoveListener("ON_ITEM_DEL",OnItemDel);
        base.OnDisable();
    }

    //注册消息
    void RegisterMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, OnRefreshItem);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BatchRefreshItem, OnBatchRefreshItem);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPt, OnRefreshPt);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPtBind, OnRefreshPtBind);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshMoney, OnRefreshMoney);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChildDressUpRes, OnChildDressUpRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, OnGetGoodsResult); //添加获取商品结果
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendAwayChildRes, OnSendAwayChildRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDivorceSuc, OnRequestDivorceSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyDivorced, OnNotifyDivorced);
    }


    /// <summary>
    /// 显示UI
    /// </summary>
    /// <param name="wndData"></param>
    public override void OnShowWnd(WndData wndData)
    {
        // The `as` cast turns any ExData that is not a ChildAttr into null, and InitChildArea then
        // receives null.
        m_ExtraData = wndData != null ? wndData.ExData as ChildAttr : null;

        // The window is initialised before the base show runs. OnRefreshWnd uses the opposite
        // order and calls the base first.
        InitWnd();
        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd()
    {
        base.OnRefreshWnd();
        InitWnd();
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
        // Deletes the new-item record that CheckNew reads, so hiding the window resets what counts
        // as new.
        ChildData.mItemBagNewItem.Delete();
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    void InitWnd()
    {
        // Must be set before InitAllFilterDic, which reads RoleItem from this player for every bag
        // column.
        m_PlayerBase = CommonLogicData.MainPlayer;

        InitAllFilterDic();
        UIUtils.SetActive(m_MutipleUse, false);

        // Tells listeners the child bag is open. ExitChildBag broadcasts false on the same
        // message.
        Messengers.Messenger<bool>.Broadcast("CHILD_BAGOPEN",true);
        if (m_ChildOption != null)
        {
            m_ChildOption.InitChildArea(m_ExtraData);  //初始化小孩的显示
        }
      
        //默认选择全部
        m_nCurrentFilter = ChildBagFilter.All;
        mSearchName = string.Empty;
        GetSortFilterItems();
        RefreshItemGrid();

        RefreshCoinShow(); //刷新显示币信息
    }

    /// <summary>
    /// 刷新道具列表
    /// </summary>
    void RefreshItemGrid()
    {
        // Skipped when m_CurItemList is null, for example after GetSortFilterItems finds no entry.
        // The grid then keeps its previous contents.
        if (m_BagItemOverlapped != null && m_CurItemList!=null)
        {
            m_BagItemOverlapped.RefreshGrid(m_CurItemList, this,this); //不需要点击回调   
        }
    }
    /// <summary>
    /// 保留当前页数
    /// </summary>
    void RefreshItemGridByPage()
    {
        if (m_BagItemOverlapped != null)
        {
            InitAllFilterDic();
            // The dictionary is rebuilt from the player's columns, so counts and removed items are
            // current before the list is picked by the search name or m_nCurrentFilter.
            GetCurrentItems();
            // The page is copied before RefreshGrid, so any OnUpdatePage call made during the
            // refresh cannot change the page that ShowPage restores.
            int curPage = m_CurPage;
            m_BagItemOverlapped.RefreshGrid(m_CurItemList, this, this); //不需要点击回调 
            m_BagItemOverlapped.ShowPage(curPage);
        }
    }

    void RefreshItemGridState()
    {
        if (m_BagItemOverlapped != null)
        {
            // Refreshes only the state of the cells already shown, without rebuilding the list.
            // ClickItemRes uses it after a try-on.
            m_BagItemOverlapped.RefreshState();
        }
    }

    /// <summary>
    /// 小孩的属性发生改变
    /// </summary>
    void OnAttrChange()
    {
        // Re-sorts the selected category, because NeedShow compares item sex with the current
        // child's sex.
        GetSortFilterItems();
        RefreshItemGrid();
    }
    /// <summary>
    /// 获取当前的物品列表，根据搜索名称或筛选类型
    /// </summary>
    void GetCurrentItems()
    {
        // A search takes precedence over the filter. If the search finds nothing, the list becomes
        // empty and the grid is cleared. OnSearchName does not clear it in that case.
        if (!string.IsNullOrEmpty(mSearchName))
        {
            if (!GetSearchNameList(mSearchName))
            {
                m_CurItemList = new List<CItemBase>();
            }
            return;
        }
        GetSortFilterItems();
    }
    /// <summary>
    /// 创建道具的类型表
    /// </summary>
    void InitAllFilterDic()
    {
        // Creates an empty list for every filter from All up to, but not including, Max. A tab
        // with no matching items then still finds an entry and shows an empty grid.
        m_FilterItemDic = new Dictionary<ChildBagFilter, List<CItemBase>>();
        List<CItemBase> itemList = null;
        for (ChildBagFilter filter = ChildBagFilter.All; filter < ChildBagFilter.Max; filter++)
        {
            List<CItemBase> filterList = new List<CItemBase>();
            m_FilterItemDic.Add(filter, filterList);
        }
        // Walks every column from ChildCloth through Third, inclusive, in enum order. A column
        // with no item list is skipped.
        for (Item_Column col = Item_Column.ItemBagColumn_ChildCloth; col <= Item_Column.ItemBagColumn_Third; col++)
        {
            itemList = m_PlayerBase.RoleItem.GetItemList(col);
            if (itemList == null)
            {
                continue;
            }
            for (int i = 0; i < itemList.Count; i++)
            {
                var itemBase = itemList[i];
                if (itemBase == null)
                {
                    continue;
                }
                // Slots whose count is zero or negative are left out of every list, including All.
                if (itemBase.Count <= 0)
                {
                    continue;
                }
                // A categorised item is added to All here and to its own list below. An item
                // classed as All is only added by the second block. In both cases each counted
                // item reaches All exactly once. For example, a hair item goes into All and Hair,
                // while an item with an unmatched third type goes into All only.
                var type = CheckChildFilter(itemBase);
                if (type != ChildBagFilter.All) //点击全部出现的情况,该类型表示所有的道具
                {
                    if (!m_FilterItemDic.ContainsKey(ChildBagFilter.All))
                    {
                        List<CItemBase> filterList = new List<CItemBase>();
                        filterList.Add(itemBase);
                        m_FilterItemDic.Add(ChildBagFilter.All, filterList);
                    }
                    else
                    {
                        m_FilterItemDic[ChildBagFilter.All].Add(itemBase);
                    }
                }
                if (m_FilterItemDic.ContainsKey(type))
                {
                    m_FilterItemDic[type].Add(itemBase);
                }
                else
                {
                    List<CItemBase> filterList = new List<CItemBase>();
                    filterList.Add(itemBase);
                    m_FilterItemDic.Add(type, filterList);
                }
            }
        }


    }

    /// <summary>
    /// 检查小孩道具的分类
    /// </summary>
    /// <param name="itemBase"></param>
    ChildBagFilter CheckChildFilter(CItemBase itemBase)
    {
        // Classifies by the third type entry, m_anType[2]. Skin and right-hand items share Other,
        // and anything unmatched or lacking item info falls back to All. Props is never returned,
        // so the Props list keeps only what InitAllFilterDic created for it.
        ChildBagFilter filter = ChildBagFilter.All;
        if (itemBase == null || itemBase.ItemInfo == null)
        {
            return filter;
        }
        switch (itemBase.ItemInfo.m_anType[2]) //第三类分类
        {
            case (int)ChildItemType.ItemType_Hair:
                filter = ChildBagFilter.Hair;
                break;
            case (int)ChildItemType.ItemType_Face:
                filter = ChildBagFilter.Face;
                break;
            case (int)ChildItemType.ItemType_Skin:
                filter = ChildBagFilter.Other;
                break;
            case (int)ChildItemType.ItemType_RightHand:
                filter = ChildBagFilter.Other;
                break;
            case (int)ChildItemType.ItemType_Suit:
                filter = ChildBagFilter.Cloths;
                break;
            default:
                break;
        }
        return filter;
    }
    /// <summary>
    /// 获取筛选后的道具列表
    /// </summary>
    void GetSortFilterItems()
    {
        // Holds the dictionary's own list, not a copy, so the sort below reorders the stored
        // category list. Any filter without an entry, such as Max, gives null, and the sort is
        // skipped.
        if (m_FilterItemDic != null && m_FilterItemDic.ContainsKey(m_nCurrentFilter))
        {
            m_CurItemList = m_FilterItemDic[m_nCurrentFilter];
        }
        else
        {
            m_CurItemList = null;
        }
        SortByDefult(m_CurItemList);
    }
    /// <summary>
    /// 获取搜索后的结果
    /// </summary>
    /// <param name="mSearchName"></param>
    /// <returns></returns>
    bool GetSearchNameList(string mSearchName)
    {
        // Searches only the All list, so every counted item is checked whatever the category.
        // Matching uses string.Contains on the item name, an ordinal, case-sensitive substring
        // test. The results keep the order the All list has at that moment and are not re-sorted.
        if (m_FilterItemDic!=null && m_FilterItemDic.ContainsKey(ChildBagFilter.All)) //保证不会改变筛选类型
        {
            var itemList=m_FilterItemDic[ChildBagFilter.All];
            List<CItemBase> searchList = null;
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    if (itemList[i] != null && itemList[i].ItemInfo != null && itemList[i].ItemInfo.m_strName.Contains(mSearchName))
                    {
                        if (searchList == null)
                        {
                            searchList = new List<CItemBase>();
                        }
                        searchList.Add(itemList[i]);
                    }
                }
            }
            // searchList stays null when nothing matches. In that case the method returns false
            // and leaves m_CurItemList as it was.
            if (searchList != null)
            {
                m_CurItemList = searchList;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 刷新币的显示
    /// </summary>
    void RefreshCoinShow()
    {
        // Fills all three labels from the player's attributes. Later changes come one at a time
        // through OnRefreshPt, OnRefreshMoney and OnRefreshPtBind, which write to the same labels.
        if (m_PlayerBase != null && m_PlayerBase.RoleAttr != null)
        {
            m_MCoinLabel.text = m_PlayerBase.RoleAttr.Pt.ToString();
            m_GCoinLabel.text = m_PlayerBase.RoleAttr.Money.ToString();
            m_MBindLabel.text = m_PlayerBase.RoleAttr.PtBind.ToString();
        }
    }

    /// <summary>
    /// 根据默认规则排序道具
    /// </summary>
    /// <param name="listItemBase"></param>
    void SortByDefult(List<CItemBase> listItemBase)
    {
        if (listItemBase != null)
        {
            // Each key function returns an IComparable for an item. The bool array pairs with the
            // keys by position, and GetAnType is the only key paired with false. Lists built by
            // InitAllFilterDic hold no null items, so the null branches in the key functions are
            // not reached from there.
            listItemBase.Sort(new SortComparer<CItemBase>(
                new GetComparable<CItemBase>[]
                {
                    NeedShowCompare,
                    IsNew,
                    IsChildCloth,
                    IsDefaultCloth,
                    GetAnType,
                    GetItemID
                },
                new bool[] { true, true, true, true, false, true }
                )); //根据条件排序
        }
    }

    IComparable IsNew(CItemBase itemBase)
    {
        return CheckNew(itemBase);
    }

    IComparable NeedShowCompare(CItemBase itemBase)
    {
        return NeedShow(itemBase);
    }

    IComparable IsChildCloth(CItemBase itembase)
    {
        if (itembase != null)
        {
            return itembase.IsChildCloth();
        }
        return 0;
    }

    //是否为默认服饰
    IComparable IsDefaultCloth(CItemBase itembase)
    {
        // Gets the default cloth id for this item's type and sex from a resource string: the text
        // between the first '_' and the next '.'. For example, "hair_1203.clh" splits into "hair"
        // and "1203.clh", then "1203", so an item with m_nType 1203 counts as default. If parsing
        // fails, ntype stays 0.
        bool bIs = false;
        if (itembase != null && itembase.ItemInfo != null)
        {
            bool bIsMale = itembase.ItemInfo.m_SexNeed == Sex_Type.Male;
            ChildItemType type =(ChildItemType)itembase.ItemInfo.m_anType[2];
            var strRes= SystemSetting.GetInitChildEquipResStr(type, bIsMale);
            var str = strRes.Split('_');
            if (str.Length >= 2)
            {
                var strRes1 = str[1].Split('.');
                // String.Split always returns at least one element, so this check always passes
                // once the '_' split has produced two parts.
                if (strRes1.Length >= 1)
                {
                    uint ntype = 0;
                    uint.TryParse(strRes1[0], out ntype);
                    if (itembase.ItemInfo.m_nType == ntype)
                    {
                        bIs = true;
                    }
                } 
            }
        }
        return bIs;
    }

    //获取第三大分类
    IComparable GetAnType(CItemBase itemBase)
    {
        // A missing item or item info sorts as 0, the same as a third type of 0.
        if (itemBase != null && itemBase.m_ItemInfo != null)
        {
            return itemBase.m_ItemInfo.m_anType[2];
        }
        return 0;
    }

    IComparable GetItemID(CItemBase itemBase)
    {
        if (itemBase != null && itemBase.m_ItemInfo != null)
        {
            return itemBase.m_ItemInfo.m_nType;
        }
        return 0;
    }

    /// <summary>
    /// 改变筛选类型
    /// </summary>
    /// <param name="type"></param>
    void ChangeFilter(ChildBagFilter type)
    {
        // Clicking the tab that is already active does nothing. Any tab click during a search
        // leaves search mode, because the filter is Max then.
        if (m_nCurrentFilter != type)
        {
            m_nCurrentFilter = type;
            mSearchName = string.Empty;
            GetSortFilterItems();
            RefreshItemGrid();
        }
    }


    /// <summary>
    /// 刷新当前的界面
    /// </summary>
    /// <param name="curPage"></param>
    /// <param name="totalPage"></param>
    public void OnUpdatePage(int curPage, int totalPage)
    {
        m_CurPage=curPage;
        m_TotalPage=totalPage;
        // The label shows the page one-based. For example, a curPage of 0 with 3 pages gives "1"
        // and "3".
        UIUtils.LabelShow(m_PageLabel, "ItemBag_Page",(m_CurPage + 1).ToString(),m_TotalPage.ToString());
    }


    /// <summary>
    /// 点击的道具回调，职责：
    /// 1.根据不同的物品进行不同的响应
    /// 2.显示特效
    /// 3.刷新当前列表的显示
    /// </summary>
    /// <param name="bagItem"></param>
    public void ClickItemRes(ChildBag_Item bagItem)
    {
        // bagItem must not be null. Only ItemBase is checked.
        CItemBase itemBase = bagItem.ItemBase;
        if (itemBase == null)
        {
            return;
        }
        // Clothes must be child clothes. Items that are neither equipment nor child props do
        // nothing when clicked.
        if (itemBase.IsEquip()) //服装
        {
            if (!itemBase.IsChildCloth()) //只能穿小孩相关的服饰
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("ChildBag_Error_NotChildCloth"), null);
                return;
            }
            // In a New package, an item not flagged as new asks whether to download. The try-on
            // block below is not in an else, so it runs whether or not this prompt appears.
            if (CommonValue.s_PackageType == Package_Type.New)
            {
                if (!itemBase.m_ItemInfo.m_bIsNew)
                {
                    TipsBoxMgr.ShowYesNoTipsBox(
                        SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, CommonValue.PackageSize),
                        OnDownPackageCallBk, null);
                }
            }
            {
                CItemInfo itemInfo = itemBase.m_ItemInfo;
                if (itemInfo == null)
                {
                    return;
                }
                // The model is changed first, then the fitting is recorded. The cell states are
                // refreshed last so fitting markers from GetFittingEquitState match the new
                // fitting.
                TryOnCloth(itemInfo);

                RefreshEquipItem((ChildItemType)itemInfo.GetChildType(), itemInfo.m_nType);

                RefreshItemGridState();
            }
        }
        else if (itemBase.ItemInfo.IsChildProps()) //小孩道具的特殊道具
        {
            // Child props can only be used while married. The check reads the couple data
            // directly.
            if (CoupleData.m_MyCoupleInfo.m_HasMarried == false)
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("ChildBag_NoMarried"), null);
                return;
            }

            if (m_PlayerBase == null)
            {
                Debug.LogError("ChildBagCtrl UseItem, PlayerBase can not be null.");
                return;
            }

            string sTips = SystemTips.GetTipsContent("ItemBag_SureUsing");
            // Counts the item's type across all of the player's item columns, not just this slot.
            // For example, 3 copies open the multi-use panel capped at 3. Skin candy always goes
            // through the single yes/no confirmation, whatever the count.
            uint itemTotalCount = m_PlayerBase.RoleItem.GetAllItemTotalCount(itemBase.ItemInfo.m_nType);
            if (itemTotalCount > 1 && !itemBase.ItemInfo.IsSkinCandy())
            {
                m_MutipleUse.gameObject.SetActive(true);
                m_MutipleUse.InitData(sTips, (int) itemTotalCount, itemBase);
                
            }
            else
            {
                // The item is passed as the callback parameter, and ConfirmUseItem casts it back.
                TipsBoxMgr.ShowYesNoTipsBox(sTips, ConfirmUseItem, itemBase, null, null);
            }
        }
    }

    /// <summary>
    /// 确认使用物品
    /// </summary>
    /// <param name="param"></param>
    private void ConfirmUseItem(object param)
    {
        // param is the CItemBase given to the yes/no box in ClickItemRes.
        var item = (CItemBase)param;
        if (item != null)
        {
            RequestUseItem((Item_Column)item.m_nColumn, item.m_nIndex);
        }
    }

    /// <summary>
    /// 发送请求使用物品
    /// </summary>
    /// <param name="itemColumn"></param>
    /// <param name="itemGrid"></param>
    void RequestUseItem(Item_Column itemColumn, ushort itemGrid)
    {
        // The request is sent only for the player columns from Head through Cloth, the bag
        // columns from ChildCloth through Third and the wedding-ring column. For any other column
        // nothing is sent.
        if ((int)itemColumn >= (int)Item_Column.ItemPlayerColumn_Head
            && (int)itemColumn <= (int)Item_Column.ItemPlayerColumn_Cloth
            || (int)itemColumn >= (int)Item_Column.ItemBagColumn_ChildCloth
            && (int)itemColumn <= (int)Item_Column.ItemBagColumn_Third
            || itemColumn == Item_Column.ItemPlayerColumn_WeddingRing)
        {
            // The filler lambda sets the column and slot on the outgoing message. The failure and
            // refresh message types are passed along with the request.
            MsgSender.SendMsg<GameMsg_C2S_UseItem>(msg =>
            {
                if (msg != null)
                {
                    msg.nColumn = (ushort) itemColumn;
                    msg.nIndex = itemGrid;
                }
                return;
            }, GameMsgType.MSG_S2C_UseItemFailed,GameMsgType.MSG_S2C_RefreshItem);
        }
    }
    void OnDownPackageCallBk()
    {
        PAutoUpdateLogic.DownloadPackage();
    }
    /// <summary>
    /// 试穿服饰
    /// </summary>
    /// <param name="itemInfo"></param>
    void TryOnCloth(CItemInfo itemInfo)
    {
        // Without a child option or a current child model, nothing is tried on. The resource name
        // is the item's atlas with ".clh" added.
        if (m_ChildOption == null)
        {
            return;
        }
        if (m_ChildOption.CurrentChildManger != null)
        {
            m_ChildOption.CurrentChildManger.ReplaceBodyPartSync(itemInfo.m_nType, (ChildItemType)itemInfo.GetChildType(), itemInfo.m_strAtlas + ".clh", true);
        }
    }

    void RefreshEquipItem(ChildItemType type, uint clothID)
    {
        if (m_ChildOption != null)
        {
            // Records the fitting under the current child's id. The save effect then shows only if
            // CheckNeedChangeEquip reports a change that still needs saving.
            if (m_ChildOption.CurrentAttr != null)
            {
                m_ChildOption.ChangeFittingCloths(m_ChildOption.CurrentAttr.ChildID, type, clothID);
            }
            bool bChanged = m_ChildOption.CheckNeedChangeEquip();
            m_ChildOption.ShowSaveEffect(bChanged);
        }
    }
    /// <summary>
    /// 获取当前装备的状态
    /// </summary>
    /// <param name="itemBase"></param>
    /// <returns></returns>
    public bool GetFittingEquitState(CItemBase itemBase)
    {
        // True only when the current fitting holds a cloth for the item's third type and that
        // cloth's id equals the item's id. itemBase must not be null.
        if (m_ChildOption != null)
        {
            ChildBagFitting curFitting = m_ChildOption.GetCurFitting();
            if (curFitting != null)
            {
                var dic = curFitting.FittingCloths;
                ChildItemType type =(ChildItemType) itemBase.m_ItemInfo.m_anType[2];
                if (dic.ContainsKey(type) && dic[type] == itemBase.m_ItemInfo.m_nType)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 刷新通用的铜币
    /// </summary>
    /// <param name="Msg"></param>
    void OnRefreshMoney(GameMsgBase Msg)
    {
        GameMsg_S2C_RefreshMoney info = Msg as GameMsg_S2C_RefreshMoney;
        if (info != null)
        {
            // Updates only the general coin label, from the value in the message.
            m_GCoinLabel.text = info.nMoney.ToString();
        }
    }
    /// <summary>
    /// 处理小孩更换服饰的返回消息
    /// </summary>
    /// <param name="Msg"></param>
    void OnChildDressUpRes(GameMsgBase Msg)
    {
        GameMsg_S2C_ChildDressUpRes res = Msg as GameMsg_S2C_ChildDressUpRes;
        // A request result of 0 is treated as a saved dress-up, and the save prompt effect is
        // hidden.
        if (res!=null && res.m_requestRes == 0)
        {
            if (m_ChildOption != null)
            {
                m_ChildOption.ShowSaveEffect(false);
            }
        }
    }
    /// <summary>
    /// 获取刷新商品结果
    /// </summary>
    /// <param name="Msg"></param>
    void OnGetGoodsResult(GameMsgBase Msg)
    {
        GameMsg_S2C_MallGoodsInfo res = Msg as GameMsg_S2C_MallGoodsInfo;
        // Answers the goods request sent by OnClickChildShop. Results for other mall types are
        // ignored.
        if (res != null && res.nGoodType == (int)EMallItemType.Child)
        {
            ShowChildShopUI();
        }
    }

    /// <summary>
    /// 小孩送走的消息
    /// </summary>
    /// <param name="Msg"></param>
    void OnSendAwayChildRes(GameMsgBase Msg)
    {
        GameMsg_S2C_SendAwayChildRes msg = Msg as GameMsg_S2C_SendAwayChildRes;
        if (msg == null)
        {
            return;
        }
        // A different child leaving only refreshes the child list. The current child leaving
        // reinitialises the window: immediately if this player sent the child away, or after the
        // tip is acknowledged if someone else did.
        if (msg.m_requestRes == 0 && msg.m_ChildID>0 && m_ChildOption!=null)
        {
            if (msg.m_ChildID != m_ChildOption.CurrentId) //不是当前的小孩
            {
                m_ChildOption.RefreshChildList();
            }
            else
            {
                if (msg.m_RoleID == CommonLogicData.MainPlayerID)
                {
                    InitWnd();
                }
                else//是当前的小孩
                {
                    string tips = SystemTips.GetTipsContent("MsgBox_ChildSendAway", CoupleData.CoupleName, msg.m_ChildName);
                    TipsBoxMgr.ShowOKTipsBox(tips, InitWnd);
                }
            }
        }
    }

    void OnRequestDivorceSuc(GameMsgBase Msg)
    {
        // Both divorce messages show the same tip and rebuild the window once the tip is
        // acknowledged.
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Child_Divorce"), InitWnd);
    }

    void OnNotifyDivorced(GameMsgBase Msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Child_Divorce"), InitWnd);
    }

    void OnRefreshPtBind(GameMsgBase Msg)
    {
        GameMsg_S2C_RefreshPtBind info = Msg as GameMsg_S2C_RefreshPtBind;
        if (info != null)
        {
            // Updates only the bound-coin label.
            m_MBindLabel.text = info.nPtBind.ToString();
        }
    }

    void OnRefreshPt(GameMsgBase Msg)
    {
        GameMsg_S2C_RefreshPt info = Msg as GameMsg_S2C_RefreshPt;
        if (info != null)
        {
            // Updates only the point label.
            m_MCoinLabel.text = info.nPt.ToString();
        }
    }

    /// <summary>
    /// 刷新物品列表
    /// </summary>
    /// <param name="Msg"></param>
    void OnBatchRefreshItem(GameMsgBase Msg)
    {
        GameMsg_S2C_BatchRefreshItem msg = Msg as GameMsg_S2C_BatchRefreshItem;
        if (msg == null)
        {
            return;
        }
        bool bRefresh = false;
        RefreshItemInfo refreshItemInfo = null;
        CItemInfo itemInfo = null;
        // Loops to m_nCount. The loop stops at the first entry that is a child item, because one
        // rebuild covers the whole batch. Entries without item info are skipped.
        for (int i = 0; i < msg.m_nCount; ++i)
        {
            refreshItemInfo = msg.m_ListRefreshItemInfo[i];
            if (refreshItemInfo == null || refreshItemInfo.m_ItemBase == null || refreshItemInfo.m_ItemBase.ItemInfo == null)
            {
                continue;
            }
            itemInfo = refreshItemInfo.m_ItemBase.ItemInfo;
            if (itemInfo.IsChildItem())
            {
                bRefresh = true;
                break;
            }
        }
        if(!bRefresh)
        {
            return; 
        }
        RefreshItemGridByPage();
    }

    /// <summary>
    /// 物品刷新的消息
    /// </summary>
    /// <param name="Msg"></param>
    void OnRefreshItem(GameMsgBase Msg)
    {
        GameMsg_S2C_RefreshItem msg = Msg as GameMsg_S2C_RefreshItem;
        if (msg == null)
        {
            return;
        }
        
        // Looks the item info up by the message's item type. Unknown types and non-child items
        // leave the grid alone.
        CItemInfo itemInfo = ItemDataMgr.GetByID(msg.nItemType);
        if (itemInfo == null)
        {
            return;
        }
        if (!itemInfo.IsChildItem())
        {
            return;
        }
        RefreshItemGridByPage();
    }

    /// <summary>
    /// 检查服饰是否为新服饰
    /// </summary>
    /// <param name="itembase"></param>
    /// <returns></returns>
    public bool CheckNew(CItemBase itembase)
    {
        // New status is looked up by column and slot index, not by item id. itembase must not be
        // null.
        return ChildData.mItemBagNewItem.IsNew(itembase.m_nColumn, itembase.m_nIndex);
    }

    /// <summary>
    /// 是否需要展示
    /// </summary>
    /// <param name="m_ItemBase"></param>
    /// <returns></returns>
    public bool NeedShow(CItemBase m_ItemBase)
    {
        // Items with no sex requirement, None or Max, always count as shown. So does every item
        // when there is no current child. Otherwise the item's sex must equal the current child's
        // sex.
        bool bIs = true;
        if (m_ItemBase == null)
        {
            return true;
        }
        Sex_Type sex =m_ItemBase.SexNeed;
        if (sex != Sex_Type.None && sex != Sex_Type.Max)
        {
            if (m_ChildOption != null)
            {
                var curAttr = m_ChildOption.CurrentAttr;
                if (curAttr != null)
                {
                    bIs = sex == curAttr.SexType;
                }
            }
        }
        return bIs;
    }


    /// <summary>
    /// 点击全部
    /// </summary>
    void OnClickAll()
    {
        // Every tab handler goes through ChangeFilter, which also clears any active search.
        ChangeFilter(ChildBagFilter.All);
    }

    private void OnClickHair()
    {
        ChangeFilter(ChildBagFilter.Hair);
    }

    void OnClickFace()
    {
        ChangeFilter(ChildBagFilter.Face);
    }

    void OnClickCloths()
    {
        ChangeFilter(ChildBagFilter.Cloths);
    }

    void OnClickOther()
    {
        ChangeFilter(ChildBagFilter.Other);
    }

    void OnClickProps()
    {
        ChangeFilter(ChildBagFilter.Props);
    }
    /// <summary>
    /// 请求获取小孩商品信息
    /// </summary>
    void OnClickChildShop()
    {
        // The first time, the window asks the server for the child goods, and OnGetGoodsResult
        // opens the shop when the answer arrives. After the goods are loaded, the shop opens
        // directly.
        if (ChildShopData.IsChildGoodsLoaded == false)
        {
            MsgSender.SendMsg<GameMsg_C2S_MallGoodsInfo>(msg =>
            {
                if (msg != null)
                {
                    msg.nGoodType = (int)EMallItemType.Child;
                }
            }, GameMsgType.MSG_S2C_MALL_GETGOODSRESULT); //发送请求获取小孩商品
        }
        else
        {
            ShowChildShopUI();
        }
    }
    /// <summary>
    /// 点击返回
    /// </summary>
    void OnClickReturn()
    {
        // Leaves without a follow-up action.
        MainCoroutine.mainCoroutine.StartCoroutine(ExitChildBag(null));
    }
    //显示小孩商城
    
    void ShowChildShopUI()
    {
        // The shop is shown only from the callback, after this window has finished exiting and
        // closed.
        MainCoroutine.mainCoroutine.StartCoroutine(ExitChildBag(
            new Callback(() =>
            {
                UIMgr.ShowUISync(UIFlag.ui_childshop, UIID, null); //显示小孩服装商城
            })));
    }

    /// <summary>
    /// 退出小孩列表，以备以后使用
    /// </summary>
    IEnumerator ExitChildBag(Callback cb)
    {//清除小孩相关数据
        // Steps the revert enumerator inside this coroutine, yielding each value it produces, so
        // clothes are fully reverted before the bag-closed broadcast and the cleanup below.
        IEnumerator itor = ChildData.RevertAllChildCloth();
        while (itor.MoveNext())
        {
            yield return itor.Current;
        }
        Messengers.Messenger<bool>.Broadcast("CHILD_BAGOPEN", false);
        ClearSearchUICacheData();
        ClearItemData();
        if (m_ChildOption != null)
        {
            m_ChildOption.ClearChildData();
        }
        // The callback runs after CloseUI, so a window it opens appears after this one has closed.
        UIMgr.CloseUI(this);
    	if(cb != null)
    	{
	    	cb();
    	}
    }
    /// <summary>
    /// 点击搜索回调
    /// </summary>
    void OnClickSearch()
    {
        // The search window is created once and reused. The handler is set again on every open.
        if (m_SearchUI == null)
        {
            m_SearchUI = m_PrefabSearchUI.CreateItemPrefab<SearchUI>();
        }
        if (m_SearchUI != null)
        {
            m_SearchUI.gameObject.SetActive(true);
            m_SearchUI.SetHandler(this);
        }
    }


    /// <summary>
    /// 点击更换小孩服装按钮
    /// </summary>
    void OnClickSaveClothBtn()
    {
        // Sends only when at least one cloth change is pending. The change dictionary is read
        // again inside the filler when the message is built.
        if (m_ChildOption != null && m_ChildOption.GetChangeClothDic().Count > 0)
        {
            MsgSender.SendMsg<GameMsg_C2S_ChildDressUp>(msg =>
            {
                if (msg != null && m_ChildOption.CurrentAttr!=null)
                {
                    msg.m_ChildID = m_ChildOption.CurrentAttr.ChildID;
                    msg.m_DressUpDic = m_ChildOption.GetChangeClothDic();
                }
            }, GameMsgType.MSG_S2C_ChildDressUpRes);
        }
    }

    /// <summary>
    /// 清除搜索UI的缓存数据,用来更新
    /// </summary>
    void ClearSearchUICacheData()
    {
        if (m_SearchUI != null)
        {
            // Clears what the search window has cached, so it starts fresh the next time it is
            // used.
            m_SearchUI.ClearCacheData();
        }
    }

    /// <summary>
    /// 清除缓存的item数据,用来更新
    /// </summary>
    void ClearItemData()
    {
        ChildBag_Item tempItem = null;
        if (m_BagItemOverlapped != null && m_BagItemOverlapped.Unit != null && m_BagItemOverlapped.Unit.ItemMgr != null)
        {
            DragpanelItemCache<OverlappedItemBase> ItemCache = m_BagItemOverlapped.Unit.ItemMgr.ItemCache;
            if (ItemCache != null)
            {
                // Walks every cell in the grid's cache and clears those that have a ChildBag_Item.
                // Cells without one are skipped.
                for (int i = 0; i < ItemCache.ItemList.Count; i++)
                {
                    tempItem = ItemCache.ItemList[i].GetComponent<ChildBag_Item>();
                    if (tempItem != null)
                    {
                        tempItem.ClearItemData();
                    }
                }
            }
        }
    }

    void OnItemDel(CItemBase info)
    {
        // Only deletions of child items rebuild the grid, and the rebuild keeps the current page.
        if(info != null && info.IsChildItem())
        {
            RefreshItemGridByPage();
        }
    }

}

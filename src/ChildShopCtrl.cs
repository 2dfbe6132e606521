/*
 * A child clothing shop window: it lists shop goods for the selected child, lets the player try
 * clothes on the child model, add goods to a cart, and save the outfit. InitWnd resets the cart,
 * loads currencies and the child area, then RefreshAllItems builds m_CurrentList from
 * ChildShopData and hands it to the overlapped grid, which reports paging back through
 * OnUpdatePage. Category tabs, coin filters, sort buttons and search all replace m_CurrentList.
 * Category and coin changes only set m_isNeedRefresh, and the grid is redrawn when the sub menu is
 * hidden. Server messages registered in Start keep currencies, goods, cart and child state in
 * step. Leaving the shop goes through the ExitChildMall coroutine, which reverts the child's
 * clothes before the window closes.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Child;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using UnityEngine;
using PrideLor.Client.Network.SystemSetting;

/// <summary>
/// Passes itself twice to the grid's RefreshGrid, so the grid can call back into the search and
/// page-update members here.
/// </summary>
public class ChildShopCtrl : UIMenuWnd, IUISearchHandler, IUpdatePageHandler
{
    /// <summary>
    /// Paged grid that draws m_CurrentList; it is redrawn in full by RefreshItemGrid or kept on the
    /// current page by RefreshItemGridByPage.
    /// </summary>
    [SerializeField]
    private OverlappedGrid m_ShopItemOverlapped;
    /// <summary>
    /// The three currency labels are filled from RoleAttr in RefreshCoinShow and later from server
    /// messages: this one from Pt, the next from Money and the third from PtBind.
    /// </summary>
    [SerializeField]
    private UILabel m_lblMValue;
    [SerializeField]
    private UILabel m_lblGValue;
    [SerializeField]
    private UILabel m_lblMbindValue;
    /// <summary>
    /// Holds the selected child, its fitting dictionary and its model; almost every path
    /// null-checks it, so the window still works without a child area.
    /// </summary>
    [SerializeField]
    private ChildBag_ChildOption m_ChildOption;
    [SerializeField]
    private CreatePrefab m_PrefabSearchUI;
    /// <summary>
    /// Given the category factory and CallbackRefreshTab during InitWnd.
    /// </summary>
    [SerializeField]
    private MallButtonEnable m_MallButtonEnable;
    //排序功能
    [SerializeField]
    private PlayMakerFSM m_FSMBtnChangeSort;

    /// <summary>
    /// Enabled only while the sort button group is shown, as toggled in OnClick_ChangeSort.
    /// </summary>
    [SerializeField]
    private BoxCollider m_BoxColliderSort;

    //筛选功能
    [SerializeField]
    private PlayMakerFSM m_FSMSubMenu;
    /// <summary>
    /// Its activeSelf decides whether _HideSubMenu sends the "in" event to m_FSMSubMenu.
    /// </summary>
    [SerializeField]
    private GameObject m_goMenuUI;
    [SerializeField]
    private GameObject m_SubMenuBlocking;

    /// <summary>
    /// Hidden for the default sort; rotated -180 on z for descending sorts and left at zero for
    /// ascending ones.
    /// </summary>
    [SerializeField]
    private UISprite m_arrowSortPrice;
    [SerializeField]
    private UILabel m_txtSortName;

    /// <summary>
    /// The parent of this label's transform is shown or hidden as the whole recharge button.
    /// </summary>
    [SerializeField]
    private UILabel m_RechargeBtnWord;
    [SerializeField]
    private Transform m_SharePhotoDock;

    /// <summary>
    /// Shows the one-based page as "current/total" through the ItemBag_Page tip.
    /// </summary>
    [SerializeField]
    private UILabel m_PageLabel;

    /// <summary>
    /// This effect and the next are shown only while MallCartData.Count is above zero.
    /// </summary>
    [SerializeField]
    private GameObject m_BubbleEffect;

    [SerializeField]
    private GameObject m_CartEffect;

    [SerializeField]
    private UILabel m_lblGoodsCount;

    /// <summary>
    /// The child passed in through WndData.ExData, or null when ExData is not a ChildAttr; reused
    /// when the child area is re-initialised and when switching to the child bag.
    /// </summary>
    private ChildAttr m_ExtraData;

    private PlayerBase m_PlayerBase;
    private SearchUI m_SearchUI;

    /// <summary>
    /// Maps each MallUICategory to the goods types that RefreshChangeType asks ChildShopData for.
    /// </summary>
    private MallUICategoryInfoFactory m_MallUICategoryInfoFactory = new MallUICategoryInfoFactory();

    /// <summary>
    /// RefreshMallItem resets this to ChildAll whenever the coin filter changes.
    /// </summary>
    private MallUICategory m_CurrCategory = MallUICategory.ChildAll;

    /// <summary>
    /// Several paths compare this with 0 and reset it to ALL before building a list.
    /// </summary>
    private GoodsCoinCategory mCurGoodsCoinType = GoodsCoinCategory.ALL;

    /// <summary>
    /// Zero-based page stored by OnUpdatePage; RefreshItemGridByPage uses it to return to the same
    /// page after a redraw.
    /// </summary>
    private int m_CurPage;
    private int m_TotalPage;

    #region UI
    public override UIFlag UIID
    {
        get { return UIFlag.ui_childshop; }
    }
    #endregion

    #region IUISearchHandler
    public ESerchUIUseAddress SerchUIUseAddress
    {
        get { return ESerchUIUseAddress.ChildBag; }
    }

    /// <summary>
    /// An empty name or a name with no match shows the Goods_SearchGoods_Null tip and leaves the
    /// grid unchanged. A match replaces m_CurrentList with the search result and redraws at once,
    /// without the current category or coin filter applied.
    /// </summary>
    public void OnSearchName(string itemName)
    {
        bool isSearchSucc = false;
        if (!string.IsNullOrEmpty(itemName))
        {
            isSearchSucc = GetSearchNameList(itemName);
            if (isSearchSucc)
            {
                mCurGoodsCoinType = GoodsCoinCategory.ALL;
                RefreshItemGrid();
            }
        }

        if (!isSearchSucc)
        {
            string tipsContent = SystemTips.GetTipsContent("Goods_SearchGoods_Null");

            TipsBoxMgr.ShowOKTipsBox(tipsContent);
        }
    }
    /// <summary>
    /// The goods list the grid draws; it is replaced by RefreshChangeType or by a successful
    /// search, and stays null until the first build, which makes RefreshItemGrid do nothing.
    /// </summary>
    private List<MallGood> m_CurrentList;

    /// <summary>
    /// Walks every entry of DicChildMallGoods and keeps goods whose name contains the text and
    /// whose sex requirement fits the current child. string.Contains is an ordinal, case-sensitive
    /// match. The result list is created only on the first match, so no match returns false and
    /// keeps the old m_CurrentList.
    /// </summary>
    private bool GetSearchNameList(string mSearchName)
    {
        List<MallGood> mResult = null;

        Dictionary<uint, MallGood> dic = ChildShopData.DicChildMallGoods;

        // The sex must be set before IsCurrentSexGoods is called; with no child selected, the
        // value from the last build stays in effect.
        if (m_ChildOption != null && m_ChildOption.CurrentAttr != null)
        {
            ChildShopData.CurSexType = m_ChildOption.CurrentAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
        }

        foreach (uint type in dic.Keys)
        {
            if (dic[type] != null && dic[type].m_ItemInfo != null && dic[type].m_ItemInfo.m_strName.Contains(mSearchName) &&
                ChildShopData.IsCurrentSexGoods(dic[type].m_ItemInfo.m_SexNeed))
            {
                if (mResult == null)
                {
                    mResult = new List<MallGood>();
                }

                mResult.Add(dic[type]);
            }
        }

        if (mResult != null)
        {
            m_CurrentList = mResult;

            return true;
        }

        return false;
    }

    public void OnSearchAttribute(EItemSearchFilter filter, byte nAttr)
    {
    }

    public List<EItemSearchFilter> GetFilterList()
    {
        List<EItemSearchFilter> listFilter = new List<EItemSearchFilter>();

        return listFilter;
    }
    #endregion

    #region IUpdatePageHandler Impl
    /// <summary>
    /// Called by the grid after it lays out pages; for example, curPage 0 with totalPage 3 shows
    /// "1" and "3".
    /// </summary>
    public void OnUpdatePage(int curPage, int totalPage)
    {
        m_CurPage = curPage;
        m_TotalPage = totalPage;

        UIUtils.LabelShow(m_PageLabel, "ItemBag_Page", (m_CurPage + 1).ToString(), m_TotalPage.ToString());
    }
    #endregion

    #region Monobehavior

    /// <summary>
    /// Network handlers are added once here rather than in OnEnable, so they are not removed when
    /// the window is disabled. Switching the child reruns RefreshAllItems, because the child's sex
    /// filters the list.
    /// </summary>
    private void Start()
    {
        if (m_ChildOption != null)
        {
            m_ChildOption.OnAttrChange = RefreshAllItems;
        }
        RegisterMsg();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // The cart badge listens to CHILD_REFRESHCOUNT only while the window is enabled; OnDisable
        // removes the listener.
        Messenger.AddListener("CHILD_REFRESHCOUNT", UpdateCartCount);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger.RemoveListener("CHILD_REFRESHCOUNT", UpdateCartCount);
    }
    #endregion

    #region 注册网络消息监听

    private void RegisterMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPt, OnRefreshPt);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshMoney, OnRefreshMoney);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPtBind, OnRefreshPtBind);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FinishedFirstPayment, OnGetFirstReChargeGift);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_DESIRERESULT, OnDesireResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_AllGoodsInfo, OnMallGoodsChanged);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALLAction_RefreshInfoRes, OnRefreshGoods);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_BUYRESULT, OnBuyResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendAwayChildRes, OnSendAwayChildRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDivorceSuc, OnRequestDivorceSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyDivorced, OnNotifyDivorced);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChildDressUpRes, OnChildDressUpRes);
    }

    #endregion 注册网络消息监听
    #region Public

    public override void OnShowWnd(WndData wndData)
    {
        // InitWnd runs before base.OnShowWnd, so m_ExtraData must be set first for the child area
        // to receive it.
        m_ExtraData = wndData != null ? wndData.ExData as ChildAttr : null;
        InitWnd();

        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd()
    {
        // Re-initialises the child area and redraws the existing m_CurrentList without rebuilding
        // it, then empties the cart.
        base.OnRefreshWnd();

        if (m_ChildOption != null)
        {
            m_ChildOption.InitChildArea(m_ExtraData);
        }

        RefreshItemGrid();

        //控制hud loading显示
        Messenger<bool>.Broadcast("CHILD_BAGOPEN", true);

        MallCartData.Clear();
    }

    private void RefreshAllItems()
    {
        // The list has to be rebuilt before the grid draws it, or the grid would show the previous
        // category or child.
        RefreshChangeType();
        RefreshItemGrid();
    }
    #endregion

    #region 私有方法

    /// <summary>
    /// 初始化
    /// </summary>
    private void InitWnd()
    {
        // Resets the window. It is also run again after the player's own send-away of the shown
        // child and after a divorce message. The cart is cleared first so that the later
        // UpdateCartCount call shows an empty badge.
        MallCartData.Clear();
        m_PlayerBase = CommonLogicData.MainPlayer;
        UIUtils.SetActive(m_SubMenuBlocking, false);

        //控制hud loading显示
        Messenger<bool>.Broadcast("CHILD_BAGOPEN", true);

        SetRechargeBtn();

        UpdateCartCount();

        PhotoCaptureControl.AttachPhotoCapture(m_SharePhotoDock);

        if (m_ChildOption != null)
        {
            m_ChildOption.InitChildArea(m_ExtraData);
        }

        if (null != m_MallButtonEnable)
        {
            // The category data comes from this window's factory, and tab refreshes come back
            // through CallbackRefreshTab.
            m_MallButtonEnable.Init(m_MallUICategoryInfoFactory, CallbackRefreshTab);
        }

        // Runs after InitChildArea, so the sex filter comes from the child that was just set up.
        RefreshAllItems();

        RefreshCoinShow();
    }

    private void SetRechargeBtn()
    {
        // The button is shown only when both the Recharge function switch and IsOpenCharge are on.
        // Its text reads Goods_FirstRecharge while first recharge is open and the main player has
        // not done it yet, and Goods_Recharge otherwise.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            m_RechargeBtnWord.cachedTransform.parent.gameObject.SetActive(true);

            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (SystemManager.SysMgr.m_FirstRechargeOpen && mainPlayer != null &&
                !mainPlayer.RoleAttr.HasFirstReCharge)
            {
                m_RechargeBtnWord.text = SystemTips.GetTipsContent("Goods_FirstRecharge");
            }
            else
            {
                m_RechargeBtnWord.text = SystemTips.GetTipsContent("Goods_Recharge");
            }
        }
        else
        {
            m_RechargeBtnWord.cachedTransform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Ignores the goods types it receives; it only resets a zero coin filter to ALL and always
    /// returns 0.
    /// </summary>
    private int CallbackRefreshTab(GoodsType[] goodsType)
    {

        if (mCurGoodsCoinType == 0)
        {
            mCurGoodsCoinType = GoodsCoinCategory.ALL;
        }

        return 0;
    }

    private void RefreshItemGrid()
    {
        if (m_ShopItemOverlapped != null && m_CurrentList != null)
        {
            m_ShopItemOverlapped.RefreshGrid<MallGood>(m_CurrentList, this, this);
        }
    }

    /// <summary>
    /// 刷新当前页
    /// </summary>
    private void RefreshItemGridByPage()
    {
        // The page is copied before RefreshGrid because the grid gets this window as its page
        // handler and may report a new page through OnUpdatePage. ShowPage then returns to the
        // page the player was on.
        if (m_ShopItemOverlapped != null)
        {
            int curPage = m_CurPage;
            m_ShopItemOverlapped.RefreshGrid<MallGood>(m_CurrentList, this, this);
            m_ShopItemOverlapped.ShowPage(curPage);
        }
    }

    #region Money

    /// <summary>
    /// This handler and the next two write the new amount to the matching label only when the
    /// message has the expected type.
    /// </summary>
    private void OnRefreshPt(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshPt recvMsg = msg as GameMsg_S2C_RefreshPt;
        if (recvMsg != null)
        {
            SetCoinMValue(recvMsg.nPt.ToString());
        }
    }

    private void OnRefreshMoney(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshMoney recvMsg = msg as GameMsg_S2C_RefreshMoney;
        if (recvMsg != null)
        {
            SetCoinGValue(recvMsg.nMoney.ToString());
        }
    }

    private void OnRefreshPtBind(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshPtBind recvMsg = msg as GameMsg_S2C_RefreshPtBind;
        if (recvMsg != null)
        {
            SetCoinMbindValue(recvMsg.nPtBind.ToString());
        }
    }

    /// <summary>
    /// After the first payment, the button text switches to the normal recharge text.
    /// </summary>
    private void OnGetFirstReChargeGift(GameMsgBase msg)
    {
        m_RechargeBtnWord.text = SystemTips.GetTipsContent("Goods_Recharge");
    }

    #endregion

    #region Mall
    private void OnDesireResult(GameMsgBase msg)
    {
        if (msg == null)
        {
            return;
        }

        //服务器返回期待提示
        var msgRet = msg as GameMsg_S2C_MallDesireResult;
        if (msgRet != null)
        {
            // The server's strReturn is used as a tip key, not shown as raw text.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msgRet.strReturn));
        }
    }

    /// <summary>
    /// Goods info arrives in parts, and the list refresh runs only on the part where m_CurrentIndex
    /// equals m_Total. When the cart window is open, the refresh runs at once; otherwise it waits
    /// for the player to confirm the hot-update tip. The cart badge is updated for every part.
    /// </summary>
    public void OnMallGoodsChanged(GameMsgBase msg)
    {
        var recvMsg = msg as GameMsg_S2C_AllMallGoodsInfo;
        if (recvMsg != null && recvMsg.m_CurrentIndex == recvMsg.m_Total)
        {
            if (UIMgr.IsUIShowing(UIFlag.ui_mallcart))
            {
                ProcRefreshMallGoods();
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_HotUpdate_Mall"), ProcRefreshMallGoods);
            }
        }

        UpdateCartCount();
    }

    private void OnRefreshGoods(GameMsgBase msg)
    {
        var recvMsg = msg as GameMsg_S2C_MALLAction_RefreshInfoRes;
        // Same flow as OnMallGoodsChanged, triggered when the refresh carries at least one updated
        // goods entry.
        if (recvMsg != null && recvMsg.m_UpdateMallInfo.Count > 0)
        {
            if (UIMgr.IsUIShowing(UIFlag.ui_mallcart))
            {
                ProcRefreshMallGoods();
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_HotUpdate_Mall"), ProcRefreshMallGoods);
            } 
        }

        UpdateCartCount();
    }

    private void OnBuyResult(GameMsgBase msg)
    {
        GameMsg_S2C_MallMallBuyResult retMsg = msg as GameMsg_S2C_MallMallBuyResult;
        //0为购买成功
        if (retMsg != null && retMsg.nResult == 0 && retMsg.nBuyFromType == 4)
        {
            RequestSaveCloth();
        }

        UpdateCartCount();
    }

    private void OnSendAwayChildRes(GameMsgBase Msg)
    {
        GameMsg_S2C_SendAwayChildRes mRecvMsg = Msg as GameMsg_S2C_SendAwayChildRes;
        // Failed requests, a non-positive child id or a missing child area are ignored.
        if (mRecvMsg == null
            || mRecvMsg.m_requestRes != 0
            || mRecvMsg.m_ChildID <= 0
            || m_ChildOption == null)
        {
            return;
        }

        // For example, if child 5 is sent away while child 7 is shown, only the child list is
        // refreshed. If the shown child was sent away by the main player, the window resets. If
        // the partner sent it away, a tip names the partner and the child, and the child area is
        // cleared once the player confirms.
        if (mRecvMsg.m_ChildID != m_ChildOption.CurrentId)
        {
            m_ChildOption.RefreshChildList();
        }
        else if (mRecvMsg.m_RoleID == CommonLogicData.MainPlayerID)
        {
            InitWnd();
        }
        else
        {
            string tip = SystemTips.GetTipsContent("MsgBox_ChildSendAway", CoupleData.CoupleName, mRecvMsg.m_ChildName);
            TipsBoxMgr.ShowOKTipsBox(tip, () =>
            {
                if (m_ChildOption != null)
                {
                    m_ChildOption.InitChildArea(null);
                }
            });
        }
    }

    private void OnRequestDivorceSuc(GameMsgBase Msg)
    {
        // This handler and the next show the same Child_Divorce tip and reset the window only
        // after it is confirmed.
        string tips = SystemTips.GetTipsContent("Child_Divorce");
        TipsBoxMgr.ShowOKTipsBox(tips, InitWnd);
    }

    private void OnNotifyDivorced(GameMsgBase Msg)
    {
        string tips = SystemTips.GetTipsContent("Child_Divorce");
        TipsBoxMgr.ShowOKTipsBox(tips, InitWnd);
    }

    private void OnChildDressUpRes(GameMsgBase Msg)
    {
        if (m_ChildOption != null)
        {
            // Runs after the dress-up reply, so the save effect shows whether the fitting still
            // differs from what the child wears.
            m_ChildOption.ShowSaveEffect(m_ChildOption.CheckNeedChangeEquip());
        }
    }

    /// <summary>
    /// Brings the cart in line with fresh shop data. Cart goods no longer in ChildShopData are
    /// removed, and goods that fail the IsGoodsChanged check are removed and added again so their
    /// cart entry is rebuilt.
    /// </summary>
    public void ProcRefreshMallGoods()
    {
        MallGood mallGood = null;

        // Keys are collected into these lists first, so that MallCartData is not changed while its
        // Data is being enumerated.
        List<uint> removeList = new List<uint>();
        List<uint> needFreshList = new List<uint>();

        //检查道具是否变化
        foreach (KeyValuePair<uint, MallGood> kvp in MallCartData.Data)
        {
            mallGood = ChildShopData.GetChildMallGoods(kvp.Key);
            //后成链表里面商品消失了
            if (mallGood == null)
            {
                removeList.Add(kvp.Key);
            }
            //后成链表里面商品有变化
            else if (!mallGood.IsGoodsChanged(kvp.Value))
            {
                needFreshList.Add(kvp.Key);
            }
        }

        for (int i = 0, count = removeList.Count; i < count; ++i)
        {
            MallCartData.RemoveChild(removeList[i]);
        }

        for (int i = 0, count = needFreshList.Count; i < count; ++i)
        {
            uint key = needFreshList[i];

            MallCartData.RemoveChild(key);
            MallCartData.AddChild(key);
        }

        // The sort button is updated, then the list is rebuilt with the current category, coin
        // filter and sort, and redrawn on the page the player was viewing.
        _RefreshBtn_SortPrice();

        RefreshChangeType();
        RefreshItemGridByPage();
    }

    #endregion Mall

    #endregion 私有方法
    #region 同步数据CallBack
    private void SetCoinMValue(string coin)
    {
        m_lblMValue.text = coin;
    }

    private void SetCoinGValue(string coin)
    {
        m_lblGValue.text = coin;
    }

    private void SetCoinMbindValue(string coin)
    {
        m_lblMbindValue.text = coin;
    }

    #endregion

    private void RefreshCoinShow()
    {
        if (m_PlayerBase != null && m_PlayerBase.RoleAttr != null)
        {
            // Uses the player captured in InitWnd; if the player or RoleAttr is missing, the
            // labels keep their old text.
            m_lblMValue.text = m_PlayerBase.RoleAttr.Pt.ToString();
            m_lblGValue.text = m_PlayerBase.RoleAttr.Money.ToString();
            m_lblMbindValue.text = m_PlayerBase.RoleAttr.PtBind.ToString();
        }
    }

    private void OnClickSearch()
    {
        // The search UI is created from the prefab on the first click and reused afterwards; the
        // handler is set again on every open.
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

    private void ConfirmExitChildBag()
    {
        // The shop is fully exited first (clothes reverted, window closed), and only then is the
        // child bag opened with the same child.
        MainCoroutine.mainCoroutine.StartCoroutine(ExitChildMall(() =>
        {
            UIMgr.ShowUISync(UIFlag.ui_childbag, this.UIID, m_ExtraData);
        }));
    }

    private void OnClickChildBag()
    {
        // A non-empty cart asks for confirmation before leaving, because exiting discards the cart
        // contents.
        if(MallCartData.Data.Count > 0)
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_ExitMall_RemindCart"), ConfirmExitChildBag);
        }
        else
        {
            ConfirmExitChildBag();
        }
    }

    private void OnClickCart()
    {
        CartControl.CallMallCart(CartControl.CartType.Buy);
    }

    //上装检测
    private void OnClickSaveClothBtn()
    {
        // Builds a cart from the child's current fitting instead of MallCartData. Only ids still
        // found in the shop are kept. For example, a fitting of 101 and 202 where 202 is no longer
        // sold gives a cart with only 101, and an empty cart opens nothing. The cart window opens
        // in ChildSaveCurrent mode with IsRefreshData false.
        List<uint> itemList = GetCartItemList();
        int itemCount = itemList.Count;
        Dictionary<uint, MallGood> cartData = new Dictionary<uint, MallGood>();
        for (int i = 0; i < itemCount; i++)
        {
            uint key = itemList[i];
            MallGood item = ChildShopData.GetChildMallGoods(key);
            if (item != null)
            {
                cartData[key] = item;
            }
        }

        if (cartData.Count == 0)
        {
            return;
        }

        MallCartParam param = new MallCartParam();
        param.CartGoods = cartData;

        //小孩保存专用模式
        param.CartType = CartControl.CartType.ChildSaveCurrent;
        param.IsRefreshData = false;
        UIMgr.ShowUISync(UIFlag.ui_mallcart, param);
    }

    /// <summary>
    /// 获得购物车里面所有的物品
    /// </summary>
    private List<uint> GetCartItemList()
    {
        // Reads the ids from the child's changed-cloth dictionary, one per item type; it returns
        // an empty list when no child is selected.
        List<uint> mRetList = new List<uint>();

        if(m_ChildOption != null && m_ChildOption.CurrentAttr != null)
        {
            Dictionary<ChildItemType, uint> clothDic = m_ChildOption.GetChangeClothDic();

            if(clothDic != null)
            {
                foreach(ChildItemType type in clothDic.Keys)
                {
                    mRetList.Add(clothDic[type]);
                }
            }
        }

        return mRetList;
    }

    private void RequestSaveCloth()
    {
        if (m_ChildOption != null)
        {
            // Nothing is sent when the fitting has no changes. The message fields are filled in
            // the callback, which reads the dictionary again, and the reply is handled by
            // OnChildDressUpRes.
            if (m_ChildOption.GetChangeClothDic().Count > 0)
            {
                MsgSender.SendMsg<GameMsg_C2S_ChildDressUp>(msg =>
                {
                    if(msg != null && m_ChildOption.CurrentAttr != null)
                    {
                        msg.m_ChildID = m_ChildOption.CurrentAttr.ChildID;
                        msg.m_DressUpDic = m_ChildOption.GetChangeClothDic();
                    }
                }, GameMsgType.MSG_S2C_ChildDressUpRes);
            }
        }
    }

    private void OnRevertCloth()
    {
        if (m_ChildOption != null)
        {
            m_ChildOption.ClearCurrentFitting();
        }
    }

    private void OnClick_Charge()
    {
        // When recharge is closed, a tip is shown. When first recharge is open, a player who has
        // already done it goes straight to RequestRecharge, and one who has not is shown the
        // first-recharge window. When first recharge is closed, RequestRecharge is called
        // directly.
        if (SystemManager.SysMgr.m_RechargeOpen && SystemSetting.IsOpenCharge())
        {
            if (SystemManager.SysMgr.m_FirstRechargeOpen)
            {
                var mainPlayer = CommonLogicData.MainPlayer;
                if (mainPlayer != null)
                {
                    if (mainPlayer.RoleAttr.HasFirstReCharge)
                    {
                        MainLogic.RequestRecharge();
                    }
                    else
                    {
                        UIMgr.ShowUISync(UIFlag.ui_firstrecharge);
                    } 
                }
                else
                {
                    Debug.LogError("UIMallControl OnClick_Charge, NewPlayer can not be null.");
                }
            }
            else
            {
                MainLogic.RequestRecharge();
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
        }
    }

    private void OnActivateAll()
    {
        // Every category tab handler from here down routes to RefreshByUICategory with its own
        // category.
        RefreshByUICategory(MallUICategory.ChildAll);
    }

    private void OnActivateNew()
    {
        RefreshByUICategory(MallUICategory.ChildNew);
    }

    private void OnActivateHot()
    {
        RefreshByUICategory(MallUICategory.ChildHot);
    }

    private void OnActivateRebate()
    {
        RefreshByUICategory(MallUICategory.ChildRebate);
    }

    private void OnActivateDeduction()
    {
        RefreshByUICategory(MallUICategory.ChildDeduction);
    }

    private void OnActivateHair()
    {
        RefreshByUICategory(MallUICategory.ChildHair);
    }

    private void OnActivateFace()
    {
        RefreshByUICategory(MallUICategory.ChildFace);
    }

    private void OnActivateClothes()
    {
        RefreshByUICategory(MallUICategory.ChildCloth);
    }

    private void OnActivateOther()
    {
        RefreshByUICategory(MallUICategory.ChildOther);
    }

    private void OnActivatePorps()
    {
        RefreshByUICategory(MallUICategory.ChildProps);
    }

    private void OnActivatePrecious()
    {
        RefreshByUICategory(MallUICategory.ChildPrecious);
    }

    /// <summary>
    /// Set when m_CurrentList was rebuilt but the grid not yet redrawn; _HideSubMenu consumes it,
    /// and opening the sub menu clears it.
    /// </summary>
    private bool m_isNeedRefresh;

    private void RefreshByUICategory(MallUICategory category)
    {
        // A new tab rebuilds the list. Clicking the same tab rebuilds it only when the coin filter
        // is 0. Either way, the redraw happens in the _HideSubMenu call at the end.
        if (m_CurrCategory != category)
        {
            if (mCurGoodsCoinType == 0)
            {
                mCurGoodsCoinType = GoodsCoinCategory.ALL;
            }

            m_CurrCategory = category;
            m_isNeedRefresh = true;
            RefreshChangeType();
        }
        else
        {
            if (mCurGoodsCoinType == 0)
            {
                mCurGoodsCoinType = GoodsCoinCategory.ALL;
                m_isNeedRefresh = true;
                RefreshChangeType();
            }
        }

        _HideSubMenu();
    }
    
    private void OnActivateCoinAll()
    {
        RefreshMallItem(GoodsCoinCategory.ALL);
    }

    private void OnActivateCoinMB()
    {
        RefreshMallItem(GoodsCoinCategory.MB);
    }

    private void OnActivateCoinGold()
    {
        RefreshMallItem(GoodsCoinCategory.GlodCoin);
    }

    private void RefreshMallItem(GoodsCoinCategory coinType)
    {
        // Choosing the current coin filter again does nothing. A new filter also resets the
        // category to ChildAll. The grid is not redrawn here but the next time the sub menu is
        // hidden.
        if (mCurGoodsCoinType != coinType)
        {
            mCurGoodsCoinType = coinType;

            m_CurrCategory = MallUICategory.ChildAll;

            RefreshChangeType();

            m_isNeedRefresh = true;
        }
    }

    private void RefreshChangeType()
    {
        // If the factory has no info for the category, m_CurrentList is left as it was. The sort
        // order comes from ChildShopData.CurSortType inside GetGoodsListByTypeArray.
        IMallUICategoryInfo info = m_MallUICategoryInfoFactory.GetMallUICategoryInfo(m_CurrCategory);
        if (info != null)
        {
            if (m_ChildOption != null && m_ChildOption.CurrentAttr != null)
            {
                ChildShopData.CurSexType = m_ChildOption.CurrentAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
            }

            m_CurrentList = ChildShopData.GetGoodsListByTypeArray(info.GoodsTypes, mCurGoodsCoinType);
        }
    }

    /// <summary>
    /// 点击物品反应
    /// </summary>
    public void ClickItemRes(ChildShopItem shopItem)
    {
        // Non-equipment items are ignored without a message, and non-child clothing shows a tip.
        // In the new package type, an item not marked new prompts for a download, but the item is
        // still tried on. Trying on changes the model first, then records the fitting.
        MallGood mGoodInfo = shopItem.MallGoodInfo;
        if (mGoodInfo == null) return;
        CItemInfo itemInfo = mGoodInfo.m_ItemInfo;
        if (itemInfo != null)
        {
            if (!itemInfo.IsEquip())
                return;
            if (!itemInfo.IsChildCloth())
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("不是小孩服饰提示"));
                return;
            }

            if (CommonValue.s_PackageType == Package_Type.New)
            {
                if (!mGoodInfo.m_ItemInfo.m_bIsNew)
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", "", CommonValue.PackageSize), OnDownPackageCallBk);
                }
            }

            itemInfo = mGoodInfo.m_ItemInfo;
            if (itemInfo == null)
            {
                return;
            }

            TryOnCloth(itemInfo);

            RefreshFitting((ChildItemType)itemInfo.GetChildType(), itemInfo.m_nType);
        }
    }

    #region 刷新换装信息
    private void RefreshFitting(ChildItemType type, uint clothID)
    {
        // The fitting is recorded only for a selected child; the save effect is updated either
        // way, from CheckNeedChangeEquip.
        if (m_ChildOption != null)
        {
            if (m_ChildOption.CurrentAttr != null)
            {
                m_ChildOption.ChangeFittingCloths(m_ChildOption.CurrentAttr.ChildID, type, clothID);
            }

            bool isNeedChange = m_ChildOption.CheckNeedChangeEquip();
            m_ChildOption.ShowSaveEffect(isNeedChange);
        }
    }
    #endregion


    private void TryOnCloth(CItemInfo itemInfo)
    {
        if (m_ChildOption == null)
        {
            return;
        }

        if (m_ChildOption.CurrentChildManger != null)
        {
            // The body part is loaded from the item's atlas name with ".clh" appended.
            m_ChildOption.CurrentChildManger.ReplaceBodyPartSync(itemInfo.m_nType, (ChildItemType)itemInfo.GetChildType(), itemInfo.m_strAtlas + ".clh", true);
        }
    }

    private void OnDownPackageCallBk()
    {
        PAutoUpdateLogic.DownloadPackage();
    }

    //-----------------排序------------------------
    /// <summary>
    /// 点击排序按钮
    /// </summary>
    private bool m_isSortChangeBtnGroupShow = false;
    /// <summary>
    /// 点击按钮显示选择菜单
    /// </summary>
    private void OnClick_ChangeSort()
    {
        // The same button both opens and closes the sort group; the collider follows the open
        // state.
        m_isSortChangeBtnGroupShow = !m_isSortChangeBtnGroupShow;

        if (m_isSortChangeBtnGroupShow)
        {
            m_FSMBtnChangeSort.SendEvent("OnClick_Show");
            m_BoxColliderSort.enabled = true;
        }
        else
        {
            m_FSMBtnChangeSort.SendEvent("OnClick_Hide");
            m_BoxColliderSort.enabled = false;
        }
    }

    /// <summary>
    /// 金币 升序
    /// </summary>
    private void OnClick_SortPriceUp()
    {
        NeedRefreshSort(SortType.SortType_Price_UP);
    }

    /// <summary>
    /// 金币 降序
    /// </summary>
    private void OnClick_SortPriceDown()
    {
        NeedRefreshSort(SortType.SortType_Price_Down);
    }

    /// <summary>
    /// 时尚度升序
    /// </summary>
    private void OnClick_SortFashionUp()
    {
        NeedRefreshSort(SortType.SortType_Fashion_UP);
    }

    /// <summary>
    /// 时尚度降序
    /// </summary>
    private void OnClick_SortFashionDown()
    {
        NeedRefreshSort(SortType.SortType_Fashion_Down);
    }

    /// <summary>
    /// 默认 无排序
    /// </summary>
    private void OnClick_SortNormal()
    {
        NeedRefreshSort(SortType.SortType_Begin);
    }

    /// <summary>
    /// 进行翻新操作
    /// </summary>
    /// <param name="type">翻新类型</param>
    private void NeedRefreshSort(SortType type)
    {
        // Picking the current sort again only closes the group. A new sort is stored in
        // ChildShopData, so it is also what ProcRefreshMallGoods uses, and the list is rebuilt and
        // redrawn.
        if (ChildShopData.CurSortType != type)
        {
            ChildShopData.CurSortType = type;
            RefreshChangeType();
            RefreshItemGrid();

            _RefreshBtn_SortPrice();
        }

        m_isSortChangeBtnGroupShow = false;
        m_FSMBtnChangeSort.SendEvent("OnClick_Hide");
    }

    /// <summary>
    /// 刷新排序按钮
    /// </summary>
    private void _RefreshBtn_SortPrice()
    {
        // Maps CurSortType to the arrow and the label. For example, Price_Down turns the arrow to
        // -180 with the SortTypePrice text, and Begin hides the arrow and moves the text to x =
        // -1. An unlisted type logs an error and leaves sortKey null, so the label keeps its text
        // while the arrow is shown at zero rotation.
        bool isNoSort = false;

        Vector3 arrowRotation = Vector3.zero;
        Vector3 wordsLocalPosition = new Vector3(3, 0, -3);
        string sortKey = null;

        switch (ChildShopData.CurSortType)
        {
            default:
                Debug.LogError("UIMallControl _RefreshBtn_SortPrice Error SortState : " + SortStateFitler.SortState);
                break;

            case SortType.SortType_Price_Down:
                arrowRotation = new Vector3(0, 0, -180);
                sortKey = "SortTypePrice";
                break;

            case SortType.SortType_Price_UP:
                arrowRotation = Vector3.zero;
                sortKey = "SortTypePrice";
                break;

            case SortType.SortType_Fashion_Down:
                arrowRotation = new Vector3(0, 0, -180);
                sortKey = "SortTypeFashion";
                break;

            case SortType.SortType_Fashion_UP:
                arrowRotation = Vector3.zero;
                sortKey = "SortTypeFashion";
                break;

            case SortType.SortType_Begin:
                isNoSort = true;
                sortKey = "SortTypeDefault";
                wordsLocalPosition.x = -1;
                break;
        }

        m_arrowSortPrice.gameObject.SetActive(!isNoSort);
        m_arrowSortPrice.cachedTransform.localEulerAngles = arrowRotation;
        
        if (sortKey != null)
        {
            m_txtSortName.text = SystemTips.GetTipsContent(sortKey);
            m_txtSortName.cachedTransform.localPosition = wordsLocalPosition;
        }
    }

    private void OnClick_UseFilter()
    {
        if (m_FSMSubMenu != null)
        {
            m_FSMSubMenu.SendEvent("OnClick");
            // Opening the menu clears any pending redraw, so a redraw happens only for changes
            // made while the menu is open.
            m_isNeedRefresh = false;
        }
    }

    private void OnClick_MenuBK()
    {
        _HideSubMenu();
    }

    private void _HideSubMenu()
    {
        // The "in" event is sent only when the menu is visible; a pending list change is drawn
        // even when the menu was already hidden.
        if (m_goMenuUI.activeSelf)
        {
            m_FSMSubMenu.SendEvent("in");
        }

        if (m_isNeedRefresh)
        {
            RefreshItemGrid();
            m_isNeedRefresh = false;
        }
    }

    private void UpdateCartCount()
    {
        // With a count of 3, both effects show and the label reads "3"; at 0, the effects hide and
        // the label is emptied.
        if (MallCartData.Count > 0)
        {
            UIUtils.SetActive(m_BubbleEffect, true);
            UIUtils.SetActive(m_CartEffect, true);
            UIUtils.LabelShow(m_lblGoodsCount, MallCartData.Count.ToString());
        }
        else
        {
            UIUtils.SetActive(m_BubbleEffect, false);
            UIUtils.SetActive(m_CartEffect, false);
            UIUtils.LabelShow(m_lblGoodsCount, string.Empty);
        }
    }

    public void DesireMallGoods(ChildShopItem goodsItem)
    {
        if (null != goodsItem)
        {
            // The goods type id is filled in the send callback; the server reply is shown by
            // OnDesireResult.
            MsgSender.SendMsg<GameMsg_C2S_MallDesire>(msg =>
            {
                if (msg != null && goodsItem != null && goodsItem.MallGoodInfo != null)
                {
                    msg.nTypeID = goodsItem.MallGoodInfo.m_nType;
                }
            },
               GameMsgType.MSG_S2C_MALL_DESIRERESULT
                );
        }
    }

    public void BuyMallGoods(ChildShopItem goodsItem)
    {
        if (goodsItem != null && goodsItem.MallGoodInfo != null)
        {
            uint goodTypeID = goodsItem.MallGoodInfo.m_nType;
            // Each goods type goes into the cart at most once, so clicking buy again on the same
            // goods leaves the count unchanged.
            if (!MallCartData.ContainsChildKey(goodTypeID))
            {
                MallCartData.AddChild(goodTypeID);
            }
        }

        UpdateCartCount();
    }

    private void OnCloseChildShop()
    {
        MainCoroutine.mainCoroutine.StartCoroutine(ExitChildMall(null));
    }

    private IEnumerator ExitChildMall(Callback cb)
    {
        // The revert enumerator is stepped by hand, and each of its values is yielded, so this
        // coroutine waits for the clothes to be restored before anything else runs.
        IEnumerator itor = ChildData.RevertAllChildCloth();

        while (itor.MoveNext())
        {
            yield return itor.Current;
        }

        //控制hud loading显示
        Messenger<bool>.Broadcast("CHILD_BAGOPEN", false);

        // Cleanup runs before CloseUI, and the callback runs after it, so a follow-up window opens
        // only once the shop is closed.
        ClearSearchUICacheData();
        ClearItemData();
        if (m_ChildOption != null)
        {
            m_ChildOption.ClearChildData();
        }
        UIMgr.CloseUI(this);

        if (cb != null)
        {
            cb();
        }
    }

    private void ClearSearchUICacheData()
    {
        if (m_SearchUI != null)
        {
            m_SearchUI.ClearCacheData();
        }
    }

    private void ClearItemData()
    {
        ChildShopItem item = null;
        
        // Every cached grid item that has a ChildShopItem component is cleared, not only the ones
        // currently shown.
        if (m_ShopItemOverlapped != null && m_ShopItemOverlapped.Unit != null && m_ShopItemOverlapped.Unit.ItemMgr != null)
        {
            DragpanelItemCache<OverlappedItemBase> itemCache = m_ShopItemOverlapped.Unit.ItemMgr.ItemCache;

            if (itemCache != null)
            {
                for (int i = 0; i < itemCache.ItemList.Count; i++)
                {
                    item = itemCache.ItemList[i].GetComponent<ChildShopItem>();

                    if (item != null)
                    {
                        item.ClearItemData(); 
                    }
                }
            }
        }
    }
}

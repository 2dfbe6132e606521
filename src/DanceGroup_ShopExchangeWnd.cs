/*
 * Runs the dance-group shop window, where the player pages through exchangeable goods, filters,
 * searches and sorts them, previews clothes on a copy of their own model, and asks the server for
 * exchanges. OnShowWnd builds the child prefabs and then calls _InitWnd. If shop data is not
 * loaded yet, _InitWnd requests it, and the server reply reaches OnGetShopInfo, which runs
 * _InitUI. The list unit pulls pages through RequestSearch, which fills it via the InitList
 * coroutine once m_bListInit is set. Filter, sort and search handlers change DanceGroupShopData
 * and then refresh the current page. OnHideWnd tears down the preview model, the coroutines and
 * the list flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Common.Messengers;

/// <summary>
/// Implements IUISearchHandler so the lazily created SearchUI can call back into OnSearchName,
/// OnSearchAttribute and GetFilterList.
/// </summary>
public class DanceGroup_ShopExchangeWnd : UIMenuWnd, IUISearchHandler
{
    #region Inner Variables

    [SerializeField]
    private ShopExchangeDetial m_ExchangeDetial;
    [SerializeField]
    private DanceGroup_ShopExchangeList m_ExchangeList;

    [SerializeField]
    private UILabel m_LabelPlayerMB;
    [SerializeField]
    private UILabel m_LabelPlayerMBind;
    [SerializeField]
    private UILabel m_LabelPlayerGold;

    [SerializeField]
    private UILabel m_LabelMedalCount;
    [SerializeField]
    private UILabel m_LabelMedalName;

    [SerializeField]
    private UISprite m_SpriteLoading;         // 3D模型加载动画

    [SerializeField]
    Camera m_Camera;
    [SerializeField]
    Transform m_TransTopLeft;
    [SerializeField]
    Transform m_TransButtomRight;

    [SerializeField]
    PlayerScrutinizeControl m_ScrutinizeControl;

    // Play Maker
    [SerializeField]
    PlayMakerFSM m_PlayMaker;

    [SerializeField]
    PlayMakerFSM m_FSMSubMenu;

    [SerializeField]
    GameObject m_SubMenu;

    [SerializeField]
    private UILabel m_SubMenuLabel;

    [SerializeField]
    UILabel m_SortLabel;
    [SerializeField]
    UISprite m_ArrowSprite;

    [SerializeField]
    UILabel m_txtPage;

    /// <summary>
    /// Page count passed to ReinitList the first time the list is built after a show; m_nPageCount
    /// takes this value there.
    /// </summary>
    private const int m_PAGE_COUNT = 2;
    private int m_nPageCount = 2;

    /// <summary>
    /// Set by _InitUI and consumed once by RequestExchangeList, which then forces page 0 and clears
    /// the flag.
    /// </summary>
    private bool m_bShowFirstPage = false;      // 进入时首次应该显示第一页

    /// <summary>
    /// "OnClick" toggles the sort list and the category sub menu; "in" is sent only to close the
    /// sub menu.
    /// </summary>
    private string m_FSMEventsName = "OnClick";
    private string m_FSMEventsIn = "in";

    /// <summary>
    /// Set true by the first _InitUI after a show and reset by ClearShopInfo; InitList yields
    /// frames until it is true.
    /// </summary>
    private bool m_bListInit = false;           // 商城列表标志是否初始化

    [SerializeField]
    private CreatePrefab m_PrefabMallSwitch;

    [SerializeField]
    private CreatePrefab m_PrefabSearchUI;

    [SerializeField]
    private CreatePrefab m_PrefabExchange;

    MallSwitchControl m_SwitchControl;

    /// <summary>
    /// Set by RequestSearch and released by DestorySearch or ClearShopInfo; InitList fills
    /// whichever unit it holds.
    /// </summary>
    DanceGroup_ShopExchangeUnit m_ExchangeUnit;

    private bool m_bIsPerparePlayer = false;

    /// <summary>
    /// Preview model copied from the main player's dress by PreparePlayer and destroyed by
    /// ClearShopInfo.
    /// </summary>
    private PlayerBase m_Player;

    SearchUI m_SearchUI;

    [SerializeField]
    MallButtonEnable m_MallButtonEnable;

    /// <summary>
    /// Indexed directly by the limit type id in GetLimitTag.
    /// </summary>
    [SerializeField]
    private string[] m_LimitTypeTags;
    /// <summary>
    /// Maps each MallUICategory to its display name and goods types; shared with MallButtonEnable
    /// and RefreshGoodsByUICategory.
    /// </summary>
    MallUICategoryInfoFactory m_MallUICategoryInfoFactory = new MallUICategoryInfoFactory();
    #endregion Inner Variables

    #region Outer Properties

    /// <summary>
    /// Used to hide this window when the info request fails and passed when opening the item bag
    /// from here.
    /// </summary>
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_dancegroupshop;
        }
    }

    public ESerchUIUseAddress SerchUIUseAddress
    {
        get
        {
            return ESerchUIUseAddress.DanceMall;
        }
    }

    #endregion

    #region Inner Methods

    #region UIWnd functions
    // 构造prefab
    void CreatePrefab()
    {
        // 加载
        m_SwitchControl = m_PrefabMallSwitch.CreateItemPrefab<MallSwitchControl>();
        // Hands this window to the switch control and stops its loading animation.
        if (m_PrefabMallSwitch != null)
        {
            m_SwitchControl.InitMallSwitch(this);
            m_SwitchControl.LoadingAni(false);
        }

        // The detail panel is created on each show; _InitUI hides it until an exchange is
        // requested.
        m_ExchangeDetial = m_PrefabExchange.CreateItemPrefab<ShopExchangeDetial>();
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Prefabs must exist before _InitWnd, because _InitUI and the hide path touch
        // m_ExchangeDetial.
        CreatePrefab();
        _InitWnd();
        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd()
    {
        // A refresh reruns initialisation but does not rebuild the prefabs.
        _InitWnd();
        base.OnRefreshWnd();
    }

    protected override void OnEnable()
    {
        // Subscribed while enabled and removed in OnDisable, so refresh broadcasts only reach an
        // active window.
        Messenger.AddListener("DANCEGROUP_SHOP_REFRESH", RefreshCurrent);
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        Messenger.RemoveListener("DANCEGROUP_SHOP_REFRESH", RefreshCurrent);
        base.OnDisable();
    }

    // 刷新当前页
    void RefreshCurrent()
    {
        m_ExchangeList.RefreshCurrent();
    }

    #endregion

    // 获取限制类型标签
    public string GetLimitTag(int id)
    {
        // Returns null when no tags are set or the id is past the end; with three tags, id 3 gives
        // null.
        return m_LimitTypeTags != null && id < m_LimitTypeTags.Length ? m_LimitTypeTags[id] : null;
    }

    // 初始化窗口
    void _InitWnd()
    {
        if (DanceGroupShopData.HasInitData)
        {
            _InitUI();
        }
        else
        {
            DanceGroupShopData.RequestData();
            // Waits for the info result; if the wait fails, OnGetResultFail closes the window,
            // while a reply goes to OnGetShopInfo.
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult, OnGetResultFail);
        }
    }

    void OnGetResultFail()
    {
        UIMgr.HideUI(UIID);
    }

    void _InitUI()
    {
        m_ExchangeDetial.gameObject.SetActive(false);
        SetDefultBtnState();
        // Makes the next page request start at page 0, whatever page the list unit asks for.
        m_bShowFirstPage = true;
        // The first pass after a show rebuilds the list with m_PAGE_COUNT pages; later passes,
        // such as the server reply after a refresh, only redraw the current page.
        if (m_bListInit == true) //请求列表
        {
            m_ExchangeList.RefreshCurrent();
        }
        else//等待玩家点击
        {
            m_nPageCount = m_PAGE_COUNT;
            m_ExchangeList.ReinitList(m_nPageCount);
            m_bListInit = true;
        }

        if (m_MallButtonEnable != null)
        {
            // Gives MallButtonEnable a callback that returns how many goods match a set of goods
            // types.
            m_MallButtonEnable.Init(m_MallUICategoryInfoFactory, goodsType => DanceGroupShopData.GetGoodsListByTypeArr(goodsType).Count);
        }

        ShowPlayerMoney();

        // 增加人物
        StopCoroutine("PreparePlayer");
        // Started by name and stopped by name first, so only one PreparePlayer runs;
        // StopCoroutine(string) only affects coroutines started with a string.
        StartCoroutine("PreparePlayer");
    }

    public override void OnHideWnd()
    {
        // Stops every coroutine, destroys the preview model and clears m_bListInit, so the next
        // show rebuilds the list.
        ClearShopInfo();
        m_ExchangeDetial.ClearExchangeDetial();

        if (m_SearchUI != null)
        {
            m_SearchUI.ClearCacheData();
        }

        base.OnHideWnd();
    }
    
    // 请求预览装备
    public void RequestPreviewEquip(uint itemID)
    {
        CItemInfo itemInfo = ItemDataMgr.GetByID(itemID);
        if (itemInfo != null)
        {
            // An item that is not new in a New-type package is treated as not yet downloaded: a
            // yes/no box offers the download, and yes runs OnDownPackageCallBk.
            if (!itemInfo.m_bIsNew && CommonValue.s_PackageType == Package_Type.New)
            {
                string message = SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { "", CommonValue.PackageSize });
                TipsBoxMgr.ShowYesNoTipsBox(message, OnDownPackageCallBk, null);
            }
            else
            {
                // 装备类型
                if (itemInfo.IsEquip())
                {
                    // 徽章且已有Wear类型
                    if (itemInfo.IsBadge() && !itemInfo.IsWeddingRing())
                    {
                        TipsBoxMgr.ShowOKTipsBox(itemInfo.m_strIntro, null);
                    }
                    else
                    {
                        // 防止多次预览
                        if (m_LastItemInfo != itemInfo)
                        {
                            m_LastItemInfo = itemInfo;
                            // 停止换搭人物的协同
                            StopCoroutine("ProcDressPlayer");
                            // Started by name so that RequestExchangeList and this method can stop
                            // a dress-up that is still running.
                            StartCoroutine("ProcDressPlayer", itemInfo);
                        }
                    }
                }
            }
        }
        else
        {
            Debug.Log("Request Preview Equip Error: itemInfo is null, id = " + itemID.ToString());
        }
    }

    /// <summary>
    /// Last item sent to ProcDressPlayer; blocks repeat previews of the same item.
    /// </summary>
    private CItemInfo m_LastItemInfo = null;

    // 请求兑换
    public void RequestExchangeItem(DanceGroupShopExchangeInfo itemInfo)
    {
        // The detail panel is made visible before it is filled.
        m_ExchangeDetial.gameObject.SetActive(true);
        string strLimitInfo = null;
        // 限制信息
        if (itemInfo != null && itemInfo.IsLimit)
        {
            GameTime curTime = new GameTime(0);
            DateTime fromTime = CommonFunc.GetDateTimeByUnsignedInt32From1970(itemInfo.LimitFrom);
            DateTime toTime = CommonFunc.GetDateTimeByUnsignedInt32From1970(itemInfo.LimitTo);
            // The tips key gets the limit type as a suffix (type 1 gives
            // "DanceGroupShop_LimitTips1"). The arguments are the already-used and maximum counts,
            // then the current clock, then the from and to dates. Every time part is padded to two
            // digits, so 5 becomes "05".
            strLimitInfo = SystemTips.GetTipsContent("DanceGroupShop_LimitTips" + itemInfo.LimitType, 
                    itemInfo.AlreadyCount, itemInfo.MaxExchange,
                    string.Format("{0:D2}", curTime.Hour), string.Format("{0:D2}", curTime.Minute), string.Format("{0:D2}", curTime.Second),
                    fromTime.Year, fromTime.Month, fromTime.Day, string.Format("{0:D2}", fromTime.Hour), string.Format("{0:D2}", fromTime.Minute), string.Format("{0:D2}", fromTime.Second),
                    toTime.Year, toTime.Month, toTime.Day, string.Format("{0:D2}", toTime.Hour), string.Format("{0:D2}", toTime.Minute), string.Format("{0:D2}", toTime.Second));
        }
        // Contribution is passed as the price; strLimitInfo stays null for items without a limit.
        m_ExchangeDetial.InitExchangeDetial(itemInfo, itemInfo.m_nRequestContribution, MallType.DanceGroupMall, strLimitInfo);
    }

    public void DestorySearch(DanceGroup_ShopExchangeUnit exchangeUnit)
    {
        // Ignores the argument and just drops the held list unit.
        m_ExchangeUnit = null;
    }

    public void RequestSearch(DanceGroup_ShopExchangeUnit exchangeUnit)
    {
        m_ExchangeUnit = exchangeUnit;
        // Takes the page and the page size from the unit that will display them.
        RequestExchangeList(exchangeUnit.ExchangePage, exchangeUnit.ExchangeCount);
    }

    public void OnSearchName(string itemName)
    {
        // 去除空格
        if (string.IsNullOrEmpty(itemName.Trim()))
        {
            return;
        }

        DanceGroupShopData.RefreshByName(itemName);
        m_ExchangeList.RefreshCurrent();
    }

    #region ISerach

    public void OnSearchAttribute(EItemSearchFilter type, byte nAttr)
    {
        // 防止搜索报错
        if (m_SearchUI != null)
        {
            // SearchUI turns the filter into goods types; nothing is done before SearchUI has been
            // created.
            DanceGroupShopData.RefreshBySearchAttr(m_SearchUI.GetGoodsTypeBySearchType(type), nAttr);
            m_ExchangeList.RefreshCurrent();
        }
    }

    public List<EItemSearchFilter> GetFilterList()
    {
        // The seven filter buttons this shop offers in the search UI.
        return new List<EItemSearchFilter> { 
        EItemSearchFilter.HAIR, 
        EItemSearchFilter.JACKET, 
        EItemSearchFilter.PANT, 
        EItemSearchFilter.SHOES, 
        EItemSearchFilter.HANDWING, 
        EItemSearchFilter.OTHER,
        EItemSearchFilter.TATTOO};
    }

    #endregion

    #region PanelBtnClick

    // 关闭按钮
    public void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }

    #endregion

    #region Network
    void Start()
    {
        // Server replies for shop info, item reset and exchange result are routed to the handlers
        // below.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult, OnGetShopInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupShopItemReset, OnDanceGroupShopItemReset);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupShopExchangeResult, OnGetExchangeResult);
    }
    #region MSG
    /// <summary>
    /// 获取跳舞团商城信息返回
    /// </summary>
    /// <param name="msg"></param>
    void OnGetShopInfo(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupShopGetInfoResult backMsg = msg as GameMsg_S2C_DanceGroupShopGetInfoResult;

        // An error type of 0 means the info arrived, so the UI is built; other replies leave the
        // window as it was.
        if (backMsg != null && backMsg.m_nErrorType == 0)
        {
            _InitUI();
        }
    }

    /// <summary>
    /// 重置返回
    /// </summary>
    /// <param name="Msg"></param>
    void OnDanceGroupShopItemReset(GameMsgBase Msg)
    {
        // A server-side reset only redraws the current page from the shop data.
        RefreshCurrent();
    }

    /// <summary>
    /// 兑换返回
    /// </summary>
    /// <param name="msg"></param>
    void OnGetExchangeResult(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupShopExchangeResult backMsg = msg as GameMsg_S2C_DanceGroupShopExchangeResult;
        if (backMsg != null)
        {
            // The tip key carries the error code (0 gives "DanceGroup_ShopExchangeRes_0"), so the
            // same box reports both success and each failure.
            string tips = SystemTips.GetTipsContent("DanceGroup_ShopExchangeRes_" + backMsg.m_nErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(tips, null);
            // On success, currencies and the current page are redrawn and the detail panel is
            // cleared and hidden.
            if (backMsg.m_nErrorType == 0)
            {
                ShowPlayerMoney();
                m_ExchangeList.RefreshCurrent();
                m_ExchangeDetial.ClearExchangeDetial();

                m_ExchangeDetial.gameObject.SetActive(false);
            }
        }
    }

    #endregion

    #endregion Network

    #region Player

    void ClearShopInfo()
    {
        // Also stops PreparePlayer, ProcDressPlayer and any pending InitList.
        StopAllCoroutines();

        m_LastItemInfo = null;
        m_SpriteLoading.gameObject.SetActive(false);
        m_ExchangeDetial.ClearExchangeDetial();
        m_ExchangeDetial.gameObject.SetActive(false);
        m_bListInit = false;

        if (m_ExchangeUnit != null)
        {
            // Lets the list unit hide its cells before the reference is dropped.
            m_ExchangeUnit.OnCellHide();
            m_ExchangeUnit = null;
        }

        if (m_Player != null)
        {
            m_Player.IsToShow = false;
            m_Player.DestroyUIRoleCamera();
            m_ScrutinizeControl.TargetPlayer = null;
            // The field is cleared before DestroyPlayerImmediate, so the window no longer points
            // at the destroyed model.
            PlayerBase tempPlayer = m_Player;
            m_Player = null;
            tempPlayer.DestroyPlayerImmediate();
        }
    }

    // 确认执行更新
    void OnDownPackageCallBk() { PAutoUpdateLogic.DownloadPackage(); }

    void ShowPlayerMoney()
    {
        PlayerBase playerBase = CommonLogicData.MainPlayer;
        if (playerBase != null)
        {
            // 显示玩家米币和金币数
            if (playerBase.RoleAttr != null)
            {
                m_LabelPlayerMB.text = playerBase.RoleAttr.Pt.ToString();
                m_LabelPlayerMBind.text = playerBase.RoleAttr.PtBind.ToString();
                m_LabelPlayerGold.text = playerBase.RoleAttr.Money.ToString();
            }

            if (playerBase.RoleItem != null)
            {
                // The same item id supplies both the held count and, below, the label's item name.
                uint count = playerBase.RoleItem.GetAllItemTotalCount(31545u);
                m_LabelMedalCount.text = count.ToString();
            }
            CItemInfo item = ItemDataMgr.GetByID(31545u);
            if (item != null)
            {
                m_LabelMedalName.text = item.m_strName;
            }
        }
    }

    #region request

    void RequestExchangeList(int page, int count)
    {
        if (m_bShowFirstPage)
        {
            page = 0;
        }

        m_bShowFirstPage = false;

        // Fetches the slice of the current sorted and filtered list for this page and page size.
        List<DanceGroupShopExchangeInfo> exchangeList = DanceGroupShopData.GetExchangListBytePage(page, count);

        // Stops a pending list fill and a running ProcDressPlayer, so an in-flight dress-up is
        // abandoned when a page is requested; PreparePlayer keeps loading the model.
        if (m_InitListItor != null)
        {
            StopCoroutine(m_InitListItor);
        }
        StopCoroutine("ProcDressPlayer");
        // The total is the length of the whole sorted and filtered list, which InitList uses for
        // the page label.
        m_InitListItor = InitList(page, DanceGroupShopData.m_ListSortExchangeList.Count, exchangeList);
        StartCoroutine(m_InitListItor);
    }

    private IEnumerator m_InitListItor = null;

    #endregion

    IEnumerator InitList(int page, int totle, List<DanceGroupShopExchangeInfo> exchangeList)
    {
        // A page request can arrive before _InitUI sets the flag, so filling waits one frame at a
        // time.
        while (!m_bListInit)
        {
            yield return null;
        }

        m_ExchangeUnit.InitExchanges(page, totle, exchangeList);

        if (m_txtPage != null)
        {
            // For example, 13 goods at 6 per page give ceil(2.17) = 3 pages, and page 0 shows as
            // "1/3"; with no goods it shows "0/0".
            int totalPage = Mathf.CeilToInt(totle * 1.0f / m_ExchangeUnit.ExchangeCount);
            if (totalPage >= 1)
            {
                ++page;
            }
            m_txtPage.text = page + "/" + totalPage;
        }
    }

    // 准备好玩家
    IEnumerator PreparePlayer()
    {
        m_bIsPerparePlayer = true;
        IEnumerator itor = null;
        // The model is built only once per show; later calls skip straight to clearing the flag.
        if (m_Player == null)
        {
            m_SpriteLoading.gameObject.SetActive(true);
            // The copy is driven step by step with MoveNext, yielding one frame per step, instead
            // of being started as its own coroutine.
            m_Player = PlayerManager.CopyLogicDress(CommonLogicData.MainPlayer, true);

            // 隐藏人物
            itor = m_Player.CreatePhysics(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            Vector3 tempPos = m_Player.cachedTransform.position;
            // Moves the model far off to x = -10000 after its physics are created, while it is
            // hidden.
            tempPos.x = -10000f;
            m_Player.cachedTransform.position = tempPos;

            // The UI camera is only created after the body exists, framed between the two anchor
            // transforms.
            while (!m_Player.BodyCreated)
            {
                yield return null;
            }

            m_Player.CreateUIRoleCamera(m_TransTopLeft.position, m_TransButtomRight.position, m_Camera, new CameraLevel(CameraLevel.UIPlayer));

            AllPlayBase tempAllBase = new AllPlayBase(m_Player);

            // The inspect control receives an AllPlayBase wrapper around the model, not the model
            // itself.
            m_ScrutinizeControl.TargetPlayer = tempAllBase;

            m_SpriteLoading.gameObject.SetActive(false);

        }

        m_bIsPerparePlayer = false;
    }

    // 还原玩家
    IEnumerator RevertPlayer()
    {
        if (m_Player != null)
        {
            // Reverts body image, effects, cloth effects and vehicle in that order, each finishing
            // before the next starts.
            IEnumerator itor = m_Player.ReverBodyToNormalImageAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }

            // 还原特效
            itor = m_Player.RevertEffectAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            // 还原服装特效
            itor = m_Player.RevertClothEffectAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }

            // 还原坐骑
            itor = m_Player.RevertVehicleAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }

        }
    }

    // 换装
    IEnumerator ProcDressPlayer(CItemInfo itemInfo)
    {
        // Effects from the previous preview are reverted before the new part is loaded.
        IEnumerator itor = m_Player.RevertEffectAsync(false);
        while (itor.MoveNext())
        {
            yield return null;
        }

        itor = m_Player.RevertClothEffectAsync();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The tree dresses a cloth in its slot, with its cloth effect; the per-part calls, badge
        // and skill previews of another item system exist nowhere.
        if (itemInfo.IsCloth())
        {
            ItemCloth_Type partType = (ItemCloth_Type)itemInfo.GetClothPos();
            // The body part is loaded from the item's atlas name with ".clh" appended, along with
            // the items it excludes.
            itor = m_Player.LoadBodyPartAsync(itemInfo.m_nType, partType, itemInfo.m_strAtlas + ".clh", itemInfo.ExcludeItems);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // The cloth effect goes into the same slot, using the item's cloth colour.
            itor = m_Player.LoadClothEffect(itemInfo.m_nClothEffect, partType, itemInfo.m_ClothColor);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
    #endregion Player
    private void OnClickSortUp()
    {
        SortBYType(SortType.SortType_Fashion_UP);
    }

    private void OnClickSortDown()
    {
        SortBYType(SortType.SortType_Fashion_Down);
    }

    private void OnClickDefultSort()
    {
        SortBYType(SortType.SortType_Begin);
    }

    private void SortBYType(SortType type)
    {
        string sortName = null;
        Vector3 vec = Vector3.zero;
        bool isDefult = false;
        // Both fashion orders share one label: ascending leaves the arrow at zero rotation, while
        // descending turns it -180 degrees about z. The default order hides the arrow.
        switch (type)
        {
            case SortType.SortType_Fashion_UP:
                {
                    sortName = SystemTips.GetTipsContent("SortTypeFashion");
                    vec = Vector3.zero;
                    break;
                }
            case SortType.SortType_Fashion_Down:
                {
                    sortName = SystemTips.GetTipsContent("SortTypeFashion");
                    vec = new Vector3(0, 0, -180);
                    break;
                }
            case SortType.SortType_Begin:
                {
                    isDefult = true;
                    sortName = SystemTips.GetTipsContent("SortTypeDefault");
                    vec = Vector3.zero;
                    break;
                }
            default:
                {
                    Debug.LogError("DanceGroup_ShopExchangeWnd SortBYType Error SortType : " + type);
                    break;
                }
        }
        // 控制上下箭头是否可见
        m_ArrowSprite.gameObject.SetActive(!isDefult);
        m_ArrowSprite.cachedTransform.localEulerAngles = vec;
        m_SortLabel.text = sortName;

        // 打开排序列表
        m_PlayMaker.SendEvent(m_FSMEventsName);
        // The data is re-sorted only when the type changes; choosing the current order just closes
        // the list.
        if (DanceGroupShopData.CurSortType != type)
        {
            DanceGroupShopData.CurSortType = type;
            DanceGroupShopData.SortByType();
            m_ExchangeList.RefreshCurrent();
        }
    }

    private void SetDefultBtnState()
    {
        // Resets only the arrow and the two labels; the stored sort type is left as it is.
        m_ArrowSprite.gameObject.SetActive(false);
        m_SortLabel.text = SystemTips.GetTipsContent("SortTypeDefault");
        m_SubMenuLabel.text = SystemTips.GetTipsContent("Goods_All");
    }

    private void OnClickSortBtn()
    {
        m_PlayMaker.SendEvent(m_FSMEventsName);
    }

    private void OnClick_UseFilter()
    {
        // Toggles the category sub menu and refreshes the enabled state of its tabs.
        m_FSMSubMenu.SendEvent(m_FSMEventsName);
        if (m_MallButtonEnable != null)
        {
            m_MallButtonEnable.RefreshTab();
        }
    }

    private void OnClick_SearchGoods()
    {
        // 加载
        if (m_SearchUI == null)
        {
            // Created once and reused; OnHideWnd clears its cached data.
            m_SearchUI = m_PrefabSearchUI.CreateItemPrefab<SearchUI>();
        }

        if (m_SearchUI != null)
        {
            m_SearchUI.gameObject.SetActive(true);
            m_SearchUI.SetHandler(this);
        }
    }

    private void OnClick_ItemBag()
    {
        // Runs on MainCoroutine's behaviour, so StopAllCoroutines or disabling this window does
        // not stop it.
        MainCoroutine.mainCoroutine.StartCoroutine(EnterItemBag());
    }

    IEnumerator EnterItemBag()
    {
        // The loading screen stays up until the item bag has finished opening.
        LoadingMgr.ShowLoading(true);
        IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_itembag, UIID, null, UIID);
        while (itor.MoveNext())
        {
            yield return null;
        }
        LoadingMgr.ShowLoading(false);
    }

    private void OnActivateClothes()
    {
        // Each tab handler below only picks its MallUICategory; RefreshGoodsByUICategory does the
        // work.
        RefreshGoodsByUICategory(MallUICategory.Cloth);
    }

    private void OnActivateHair()
    {
        RefreshGoodsByUICategory(MallUICategory.Hair);
    }

    private void OnActivateCoat()
    {
        RefreshGoodsByUICategory(MallUICategory.Coat);
    }

    private void OnActivateTrouser()
    {
        RefreshGoodsByUICategory(MallUICategory.Pant);
    }

    private void OnActivateShoes()
    {
        RefreshGoodsByUICategory(MallUICategory.Shoes);
    }

    private void OnActivateJewel()
    {
        RefreshGoodsByUICategory(MallUICategory.Decs);
    }

    private void OnActivateBadge()
    {
        RefreshGoodsByUICategory(MallUICategory.Badge);
    }

    private void OnActivateOther()
    {
        RefreshGoodsByUICategory(MallUICategory.Other);
    }

    private void OnActivateWing()
    {
        RefreshGoodsByUICategory(MallUICategory.Wing);
    }
    private void OnActivateBadgeRing()
    {
        RefreshGoodsByUICategory(MallUICategory.WeddingRing);
    }

    private void OnActivateProp()
    {
        RefreshGoodsByUICategory(MallUICategory.Prop);
    }

    private void OnActivateAll()
    {
        RefreshGoodsByUICategory(MallUICategory.All);
    }

    private void OnActivateTattoo()
    {
        RefreshGoodsByUICategory(MallUICategory.Tattoo);
    }
    /// <summary>
    /// 限时促销。
    /// </summary>
    private void OnActivateLimit()
    {
        // Shows the limited-time goods category.
        RefreshGoodsByUICategory(MallUICategory.Limit);
    }

    private void HideSubMenu()
    {
        // "in" is sent only while the sub menu is visible, so a closed menu is not toggled open.
        if (m_SubMenu.activeSelf)
        {
            m_FSMSubMenu.SendEvent(m_FSMEventsIn);
        }
    }

    /// <summary>
    /// 根据类型刷新List
    /// </summary>
    /// <param name="categoryType"></param>
    private void RefreshGoodsByUICategory(MallUICategory categoryType)
    {
        // The factory gives the category's label and goods types. All reloads the default list,
        // every other category filters by its goods types, and an unknown category only logs an
        // error.
        IMallUICategoryInfo mallUICategoryInfo = m_MallUICategoryInfoFactory.GetMallUICategoryInfo(categoryType);
        if (mallUICategoryInfo != null)
        {
            m_SubMenuLabel.text = mallUICategoryInfo.CategoryName.ToString();

            if (categoryType == MallUICategory.All)
            {
                RefreshDefautGoods();
            }
            else
            {
                RefreshMallGoods(mallUICategoryInfo.GoodsTypes);
            }
        }
        else
        {
            Debug.LogError("IMallUICategoryInfo in not in factory,the type is : " + categoryType);
        }
    }

    /// <summary>
    /// 刷新到指定商品类型
    /// </summary>
    /// <param name="goodsTypes"></param>
    private void RefreshMallGoods(GoodsType[] goodsTypes)
    {
        // Closes the sub menu, refilters the shop data by the goods types and redraws the current
        // page.
        HideSubMenu();
        DanceGroupShopData.RefreshSortList(goodsTypes);
        m_ExchangeList.RefreshCurrent();
    }
    /// <summary>
    /// 刷新到默认界面
    /// </summary>
    private void RefreshDefautGoods()
    {
        // Same as RefreshMallGoods, but restores the unfiltered default list.
        HideSubMenu();
        DanceGroupShopData.RefreshDefaultGoodsList();
        m_ExchangeList.RefreshCurrent();
    }
    #endregion Inner Methods

    #region Outer Methods
    #endregion
}

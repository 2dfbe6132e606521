/*
 * Drives the lantern shop window. On show it builds the mall switch, refreshes LanternShopData,
 * fills or refreshes the paged exchange list, shows the player's currencies and starts building a
 * dressed copy of the main player for previews. A LanternShop_Unit asks for list pages through
 * RequestSearch, which reads a page from LanternShopData and fills the unit in a coroutine once
 * m_bListInit is set. Category, sort and search callbacks re-filter or re-sort the static
 * LanternShopData and then call RefreshCurrent on the list. Previews revert and then redress the
 * copied player. Exchange results arrive as a network message; hiding stops this component's
 * coroutines and destroys the copy, so the next show rebuilds it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Loading;
using System;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;

public class LanternShop_Control : UIMenuWnd, IUISearchHandler
{

    /// <summary>
    /// Window id the UI manager uses for this menu; EnterItemBag also passes it as the window to
    /// return to.
    /// </summary>
    public override UIFlag UIID { get { return UIFlag.ui_lanternshop; } }

    /// <summary>
    /// Tells the shared search UI which mall it is serving.
    /// </summary>
    public ESerchUIUseAddress SerchUIUseAddress { get { return ESerchUIUseAddress.LantaMall; } }

    /// <summary>
    /// 列表初始化时的页数
    /// </summary>
    private int m_nPageCount = 2;

    #region Data Interface
    /// <summary>
    /// 播放飞行动画的动作名字(Designer:动作)
    /// </summary>
    private string m_FSMEventsName = "OnClick";

    /// <summary>
    /// 展开
    /// </summary>
    private string m_FSMEventsIn = "in";
    #endregion

    #region Fields
    [SerializeField]
    private ShopExchangeDetial m_ExchangeDetial;

    [SerializeField]
    private LanternShop_List m_ExchangeList;

    [SerializeField]
    private UILabel m_LabelPlayerMB;

    [SerializeField]
    private UILabel m_LabelPlayerMBind;

    [SerializeField]
    private UILabel m_LabelPlayerGold;

    [SerializeField]
    private UILabel m_LabelMedal;

    [SerializeField]
    private UILabel m_LabelFashion;

    [SerializeField]
    private UISprite m_SpriteLoading;

    [SerializeField]
    private Camera m_Camera;

    [SerializeField]
    private Transform m_TransTopLeft;

    [SerializeField]
    private Transform m_TransButtomRight;

    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControl;

    [SerializeField]
    private PlayMakerFSM m_PlayMaker;

    [SerializeField]
    private PlayMakerFSM m_FSMSubMenu;

    [SerializeField]
    private GameObject m_SubMenu;

    [SerializeField]
    private UILabel m_SubMenuLabel;

    [SerializeField]
    private UILabel m_SortLabel;

    [SerializeField]
    private UISprite m_ArrowSprite;

    [SerializeField]
    private UILabel m_txtPage;

    [SerializeField]
    private CreatePrefab m_PrefabMallSwitch;

    [SerializeField]
    private Transform m_DockTL;
    [SerializeField]
    private Transform m_DockBR;

    [SerializeField]
    private CreatePrefab m_PrefabSearchUI;

    [SerializeField]
    private MallButtonEnable m_MallButtonEnable;

    //拉条小指引
    [SerializeField]
    private LanternGuideMgr m_LanternGuideMgr;
    public LanternGuideMgr CurLanternMallGuide { get { return m_LanternGuideMgr; } }
    #endregion

    #region States
    public UnityEngine.Transform DockTL
    {
        get { return m_DockTL; }
    }

    public UnityEngine.Transform DockBR
    {
        get { return m_DockBR; }
    }

    /// <summary>
    /// Set on every _InitWnd and cleared by the first RequestExchangeList after it, so the first
    /// page request after a show or refresh is forced to page 0 whatever page the unit asked for.
    /// </summary>
    private bool m_bShowFirstPage;

    /// <summary>
    /// True once ReinitList has run. InitList waits on it, and ClearShopInfo resets it on hide so
    /// the next show rebuilds the list instead of only refreshing it.
    /// </summary>
    private bool m_bListInit;

    /// <summary>
    /// The list unit that last requested a page; InitList fills this unit, and ClearShopInfo hides
    /// and releases it.
    /// </summary>
    private LanternShop_Unit m_ExchangeUnit;

    private bool m_bIsPerparePlayer;

    /// <summary>
    /// The preview copy of the main player made by PreparePlayer; it stays null until the first
    /// show and again after ClearShopInfo destroys it.
    /// </summary>
    private PlayerBase m_Player;

    /// <summary>
    /// Last item sent to ProcDressPlayer; asking for the same item again starts no new dressing
    /// coroutine.
    /// </summary>
    private CItemInfo m_LastItemInfo;

    private MallSwitchControl m_SwitchControl;

    private MallUICategoryInfoFactory m_MallUICategoryInfoFactory = new MallUICategoryInfoFactory();

    private SearchUI m_SearchUI;

    /// <summary>
    /// Handle of the running InitList coroutine, kept so a newer page request can stop an older
    /// fill before starting its own.
    /// </summary>
    private IEnumerator m_InitListItor;
    #endregion

    #region Unity3D Methods

    #region UI root control
    private void CreatePrefab()
    {
        // The switch prefab is instantiated on each OnShowWnd; when creation returns null, the
        // init and loading-animation calls are skipped.
        m_SwitchControl = m_PrefabMallSwitch.CreateItemPrefab<MallSwitchControl>();
        if (m_SwitchControl != null)
        {
            m_SwitchControl.InitMallSwitch(this);
            m_SwitchControl.LoadingAni(false);
        }
    }

    /// <summary>
    /// 显示窗口
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        // Order matters here: the switch exists before _InitWnd runs, and the window's own setup
        // runs before the base class handles the show.
        CreatePrefab();
        _InitWnd();
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// 初始化窗口
    /// </summary>
    private void _InitWnd()
    {
        if (m_LanternGuideMgr != null)
        {
            // Shows the mall step of the lantern guide each time the window opens or refreshes.
            m_LanternGuideMgr.ShowCurrentGuide(ELanternGuideBigStep.Mall);
        }
        //隐藏 Exchange Detial界面，防止lantain shop页面刷新导致detial页面尺寸的错误
        m_ExchangeDetial.gameObject.SetActive(false);
        SetDefultBtnState();
        // Reloads shop data before the list is touched, so RefreshCurrent or ReinitList below read
        // the new data.
        LanternShopData.RefreshShopData();
        m_bShowFirstPage = true;
        if (m_bListInit)
        {
            m_ExchangeList.RefreshCurrent();
        }
        else
        {
            // A first fill, or the first fill after a hide, rebuilds the list with two pages;
            // later refreshes keep the existing cells.
            m_nPageCount = 2;
            m_ExchangeList.ReinitList(m_nPageCount);

            m_bListInit = true;
        }

        // Gives the button helper the category factory and a counter: for a GoodsType array it
        // returns how many lantern shop goods match, e.g. 0 when none do.
        if (m_MallButtonEnable != null)
            m_MallButtonEnable.Init(m_MallUICategoryInfoFactory,
                                    delegate(GoodsType[] goodsType)
                                    { 
                                          return LanternShopData.GetGoodsListByTypeArr(goodsType).Count;
                                    });
        ShowPlayerMoney();

        // Started by name, so this string-based stop ends an earlier PreparePlayer before a new
        // one begins; a second run skips the build when m_Player already exists.
        StopCoroutine("PreparePlayer");
        StartCoroutine("PreparePlayer");
    }

    /// <summary>
    /// 隐藏窗口
    /// </summary>
    public override void OnHideWnd()
    {
        // Stops coroutines, closes the detail panel and destroys the preview player before the
        // base hide runs.
        ClearShopInfo();
        m_ExchangeDetial.ClearExchangeDetial();
        if (m_SearchUI != null)
        {
            m_SearchUI.ClearCacheData();
        }

        // A previous window of ui_mydancegroup is forgotten when this shop hides; other previous
        // windows are kept.
        if (PreWndID == UIFlag.ui_mydancegroup)
        {
            PreWndID = UIFlag.none;
        }
        base.OnHideWnd();
    }

    /// <summary>
    /// 刷新窗口
    /// </summary>
    public override void OnRefreshWnd()
    {
        // A refresh repeats the whole init, including the shop data reload and the PreparePlayer
        // restart.
        _InitWnd();
        base.OnRefreshWnd();
    }

    #endregion
    #endregion

    /// <summary>
    /// 请求预览装备
    /// </summary>
    public void RequestPreviewEquip(uint itemID)
    {
        // Resolves the item id. An unknown id only logs, and a non-equip item does nothing.
        CItemInfo itemInfo = ItemDataMgr.GetByID(itemID);
        if (itemInfo != null) 
        {
            //添加未下载提示
            if (itemInfo.m_bIsNew == false && CommonValue.s_PackageType == Package_Type.New) 
            {
                string KeyDwonLoadTips = SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, CommonValue.PackageSize });
                TipsBoxMgr.ShowYesNoTipsBox(KeyDwonLoadTips, OnDownPackageCallBk);
            }
            else if (itemInfo.IsEquip())
            {
                //如果是徽章
                if (itemInfo.IsBadge() && !itemInfo.IsWeddingRing())
                {
                    string tipsContent = itemInfo.m_strIntro;
                    TipsBoxMgr.ShowOKTipsBox(tipsContent);
                    return;
                }

                // Reference comparison with the last previewed item; ClearShopInfo resets it to
                // null, so the same item can be previewed again after the window reopens.
                if (m_LastItemInfo != itemInfo)
                {
                    m_LastItemInfo = itemInfo;

                    // Restarts dressing by name so an older, half-finished dressing does not keep
                    // loading parts over the new item.
                    StopCoroutine("ProcDressPlayer");
                    StartCoroutine("ProcDressPlayer", itemInfo);
                }
            }
        }
        else
        {
            Debug.Log("Request Preview Equip Error: itemInfo is null, id = " + itemID);
        }
    }

    /// <summary>
    /// 兑换请求
    /// </summary>
    public void RequestExchangeItem(LanternShopItemInfo itemInfo)
    {
        // The detail panel is activated before it is initialised; _InitWnd and a successful
        // exchange hide it again.
        m_ExchangeDetial.gameObject.SetActive(true);
        MallExchangeInfoBase mallExchange = itemInfo;
        //详细资料界面关闭时通知此脚本
        m_ExchangeDetial.InitExchangeDetial(mallExchange, 0, MallType.LanternMall, null);

        // When the detail panel closes, the guide's exchange-back step is marked done if a guide
        // manager is assigned.
        m_ExchangeDetial.SetOnClose(delegate()
                                        {
                                            if (m_LanternGuideMgr != null)
                                            {
                                                m_LanternGuideMgr.FinishedGuide(LanternGuideSmallStep.MallExchangeBack);
                                            }
                                        });
    }

    /// <summary>
    /// 卸载 搜素接口
    /// </summary>
    public void DestorySearch(LanternShop_Unit exchangeUnit)
    {
        m_ExchangeUnit = null;
    }

    /// <summary>
    /// 搜索接口
    /// </summary>
    public void RequestSearch(LanternShop_Unit exchangeUnit)
    {
        // Keeps the requesting unit so InitList can fill it, then loads the page it asks for.
        m_ExchangeUnit = exchangeUnit;
        RequestExchangeList(exchangeUnit.ExchangePage,exchangeUnit.ExchangeCount);
    }

    /// <summary>
    /// SearchInterface
    /// </summary>
    public void OnSearchName(string itemName)
    {
        // Names that are empty or only whitespace are ignored and leave the current filter in
        // place.
        if (string.IsNullOrEmpty(itemName.Trim()))
            return;
        LanternShopData.RefreshByName(itemName);
        m_ExchangeList.RefreshCurrent();
    }

    /// <summary>
    /// SearchInterface
    /// </summary>
    public void OnSearchAttribute(byte type, List<byte> attrList)
    {
        if (attrList.Count == 0)
        {
            return;
        }
    }

    /// <summary>
    /// SearchInterface
    /// </summary>
    public void OnSearchAttribute(EItemSearchFilter filter, byte nAttr)
    {
        if (m_SearchUI != null)
        {
            // Maps the search filter to goods types through the search UI. Without a search UI the
            // data is not filtered, but the list still refreshes.
            LanternShopData.RefreshBySearchAttribute(m_SearchUI.GetGoodsTypeBySearchType(filter), nAttr);
        }
        m_ExchangeList.RefreshCurrent();
    }

    /// <summary>
    /// SearchInterface
    /// </summary>
    public List<EItemSearchFilter> GetFilterList()
    {
        // The seven filters offered to the search UI; a new list is built on every call.
        return new List<EItemSearchFilter>()
                   {
                        EItemSearchFilter.HAIR,
                        EItemSearchFilter.JACKET,
                        EItemSearchFilter.PANT,
                        EItemSearchFilter.SHOES,
                        EItemSearchFilter.OTHER,
                        EItemSearchFilter.HANDWING,
                        EItemSearchFilter.TATTOO
                    };
    }


    #region
    /// <summary>
    /// 关闭界面
    /// </summary>
    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }
    #endregion
    private void Start()
    {
        // Registers the exchange-result handler once, when the component first starts, not on
        // every show.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangeLanternResult, OnGetExchangeResult);
    }

    /// <summary>
    /// 获取兑换物品的消息回执
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetExchangeResult(GameMsgBase msg)
    {
        GameMsg_S2C_ExchangeLanternResult GetMsg = msg as GameMsg_S2C_ExchangeLanternResult;
        if (GetMsg != null)
        {
            // The tip key is built from the error type, e.g. type 3 gives
            // "Lantern_ExchangeError_3"; success (0) also shows its tip from key
            // "Lantern_ExchangeError_0".
            string Content = SystemTips.GetTipsContent("Lantern_ExchangeError_" + GetMsg.m_nErrorType);
            TipsBoxMgr.ShowOKTipsBox(Content);
            // Only a success updates the money labels and the list and closes the detail panel;
            // failures leave the panel open.
            if (GetMsg.m_nErrorType == 0)
            {
                ShowPlayerMoney();
                m_ExchangeList.RefreshCurrent();
                m_ExchangeDetial.ClearExchangeDetial();
                m_ExchangeDetial.gameObject.SetActive(false);
            }
        }
    }

    private void ClearShopInfo()
    {
        // Stops every coroutine on this component, including PreparePlayer, ProcDressPlayer and
        // InitList.
        StopAllCoroutines();
        m_LastItemInfo = null;
        m_SpriteLoading.gameObject.SetActive(false);
        m_ExchangeDetial.ClearExchangeDetial();
        m_ExchangeDetial.gameObject.SetActive(false);
        m_bListInit = false;
        if (m_ExchangeUnit != null)
        {
            m_ExchangeUnit.OnCellHide();
            m_ExchangeUnit = null;
        }
        if (m_Player != null)
        {
            // Tears down the preview copy: hides it, removes its UI camera and detaches it from
            // the scrutinize control before destroying it. Because m_Player is null afterwards,
            // the next PreparePlayer builds a fresh copy.
            m_Player.IsToShow = false;
            m_Player.DestroyUIRoleCamera();
            m_ScrutinizeControl.TargetPlayer = null;
            PlayerBase player = m_Player;
            m_Player = null;
            player.DestroyPlayerImmediate();
        }
    }


    #region Callback Method
    /// <summary>
    ///回调 下载更新包
    /// </summary>
    private void OnDownPackageCallBk()
    {
        PAutoUpdateLogic.DownloadPackage();
    }
    #endregion


    /// <summary>
    /// 初始或更新玩家钱数
    /// </summary>
    private void ShowPlayerMoney()
    {
        // Reads the live main player each time; a missing player, RoleAttr or RoleItem leaves the
        // matching labels unchanged.
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            if (player.RoleAttr != null)
            {
                m_LabelPlayerMB.text = player.RoleAttr.Pt.ToString();
                m_LabelPlayerMBind.text = player.RoleAttr.PtBind.ToString();
                m_LabelPlayerGold.text = player.RoleAttr.Money.ToString();
                m_LabelFashion.text = player.RoleAttr.FashionValue.ToString();
            }
            
            if (player.RoleItem != null)
            {
                // The medal label shows the total owned count of item id 31946 across the player's
                // items.
                uint medalCount = player.RoleItem.GetAllItemTotalCount(31946u);
                m_LabelMedal.text = medalCount.ToString();
            }
        }
    }

    #region Interface

    /// <summary>
    /// 请求交换 list
    /// </summary>
    /// <param name="page"></param>
    /// <param name="count"></param>
    private void RequestExchangeList(int page, int count)
    {
        // After a show, the first request is forced to page 0, e.g. a unit asking for page 4 still
        // gets page 0.
        if (m_bShowFirstPage)
        {
            page = 0;
        }
        m_bShowFirstPage = false;


        // The page is read from LanternShopData now, so the list passed to InitList reflects the
        // data at request time even if InitList has to wait.
        List<LanternShopItemInfo> exchangeList = LanternShopData.GetExchangListBytePage(page, count);
        // Only the earlier list fill is stopped. PreparePlayer and ProcDressPlayer keep running
        // when the list pages.
        if (m_InitListItor != null)
        {
            StopCoroutine(m_InitListItor);
        }
        // The total passed along is the count of the sorted list, which sets the page counter
        // below.
        m_InitListItor = InitList(page, LanternShopData.SortShopInfoList.Count, exchangeList);
        StartCoroutine(m_InitListItor);
    }
    /// <summary>
    /// 初始化拉条
    /// </summary>
    private IEnumerator InitList(int page, int totle, List<LanternShopItemInfo> exchangeList)
    {
        // Waits one frame at a time until _InitWnd has built the list; while the window is hidden
        // m_bListInit stays false, so this keeps waiting.
        while (!m_bListInit)
        {
            yield return null;
        }
        m_ExchangeUnit.InitExchanges(page, totle, exchangeList);
        if (m_txtPage != null)
        {
            // Pages are rounded up, e.g. 25 items with 10 per page give 3. A 0-based page is shown
            // 1-based when there is at least one page, so page 0 shows "1/3" and an empty list
            // shows "0/0".
            int totalPage = Mathf.CeilToInt(totle * 1f / m_ExchangeUnit.ExchangeCount);
            if (totalPage >= 1)
            {
                page += 1;
            }
            m_txtPage.text = page + "/" + totalPage;
        }
    }
    /// <summary>
    /// 准备 人物的
    /// </summary>
    private IEnumerator PreparePlayer()
    {
        // Set to true here and back to false at the end.
        m_bIsPerparePlayer = true;
        IEnumerator itor = null;
        //防止重复读
        if (m_Player == null)
        {
            m_SpriteLoading.gameObject.SetActive(true);
            // Builds a new player from the main player's dress, only when no copy exists yet; the
            // loading sprite shows until the copy is ready.
            m_Player = PlayerManager.CopyLogicDress(CommonLogicData.MainPlayer, true);
            itor = m_Player.CreatePhysics(false, PhysicsType.NormalPlayer);
            // Each step of a nested iterator is pumped by hand and followed by one frame's wait;
            // whatever the inner iterator yields is discarded.
            while (itor.MoveNext())
            {
                yield return null;
            }

            Vector3 tempPos = m_Player.cachedTransform.position;
            // Moves the copy to x = -10000, keeping its y and z.
            tempPos.x = -10000;
            m_Player.cachedTransform.position = tempPos;

            while (!m_Player.BodyCreated)
            {
                yield return null;
            }
            // The UI role camera is only created once the body exists; it is framed by the
            // top-left and bottom-right marker positions and rendered with m_Camera.
            m_Player.CreateUIRoleCamera(m_TransTopLeft.position, m_TransButtomRight.position, 
                m_Camera, new CameraLevel(CameraLevel.UIPlayer));
            AllPlayBase tempAllBase = new AllPlayBase(m_Player, null);
            // Hands the copy to the scrutinize control, which ClearShopInfo detaches again on
            // hide.
            m_ScrutinizeControl.TargetPlayer = tempAllBase;
            m_SpriteLoading.gameObject.SetActive(false);
        }

        m_bIsPerparePlayer = false;

    }

    /// <summary>
    /// 还原玩家
    /// </summary>
    private IEnumerator RevertPlayer()
    {
        if (m_Player != null)
        {
            // Undoes the previous preview in a fixed order: body image, effects, cloth effects,
            // then vehicle, each drained one frame per step. A null player reverts nothing.
            IEnumerator itor = m_Player.ReverBodyToNormalImageAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = m_Player.RevertEffectAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = m_Player.RevertClothEffectAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = m_Player.RevertVehicleAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    /// <summary>
    ///  穿上衣服
    /// </summary>
    /// <returns></returns>
    private IEnumerator ProcDressPlayer(CItemInfo itemInfo)
    {
        // The tree dresses a cloth in its slot, with its cloth effect, and rides a vehicle; the
        // other items (badges, rings) are only reverted to. The per-category preview calls of
        // another item system exist nowhere.
        IEnumerator itor = RevertPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }
        // The clothing slot comes from the item's cloth position cast to ItemCloth_Type, and the
        // part file name is the atlas name plus ".clh".
        if (itemInfo.IsCloth())
        {
            ItemCloth_Type partType = (ItemCloth_Type)itemInfo.GetClothPos();
            itor = m_Player.LoadBodyPartAsync(itemInfo.m_nType, partType, itemInfo.m_strAtlas + ".clh", itemInfo.ExcludeItems);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // The cloth effect is loaded after the body part, into the same slot, with the item's
            // cloth colour.
            itor = m_Player.LoadClothEffect(itemInfo.m_nClothEffect, partType, itemInfo.m_ClothColor);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else if (itemInfo.IsVehicle())
        {
            // Vehicles are loaded by item type with the same false flag passed to
            // RevertVehicleAsync.
            itor = m_Player.LoadVehicleAsync(itemInfo.m_nType, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
    #endregion

    #region Filter
    // 价位 升序按钮回调
    private void OnClickSortUp()
    {
        SortBYType(SortType.SortType_Fashion_UP);
    }

    // 价位 降序按钮回调
    private void OnClickSortDown()
    {
        SortBYType(SortType.SortType_Fashion_Down);
    }

    /// <summary>
    /// 默认排序 以及其他排序
    /// </summary>
    private void OnClickDefultSort()
    {
        SortBYType(SortType.SortType_Begin);
    }

    /// <summary>
    /// 以此来 排序
    /// </summary>
    /// <param name="type"></param>
    private void SortBYType(SortType type)
    {
        string strType = null;
        Vector3 vType = Vector3.zero;
        // True only for the default sort, where it hides the arrow; the fashion sorts show it.
        bool visible = false;
        switch (type)
        {
            case SortType.SortType_Fashion_UP:
                strType = SystemTips.GetTipsContent("SortTypeFashion");
                vType = Vector3.zero;
                break;
            case SortType.SortType_Fashion_Down:
                strType = SystemTips.GetTipsContent("SortTypeFashion");
                // Descending fashion sort flips the arrow by rotating it -180 degrees about z;
                // ascending keeps it at zero.
                vType = new Vector3(0f, 0f, -180f);
                break;
            case SortType.SortType_Begin:
                visible = true;
                strType = SystemTips.GetTipsContent("SortTypeDefault");
                vType = Vector3.zero;
                break;
            default:
                Debug.LogError("LanternShop_Control SortBYType Error SortType : " + type);
                break;
        }

        m_ArrowSprite.gameObject.SetActive(!visible);
        m_ArrowSprite.cachedTransform.localEulerAngles = vType;
        m_SortLabel.text = strType;
        // The sort FSM gets its event on every choice, even when the sort type does not change.
        m_PlayMaker.SendEvent(m_FSMEventsName);
        // Data is re-sorted and the list refreshed only when the type changes; choosing the same
        // sort again only updates the labels and arrow.
        if (LanternShopData.CurSortType != type)
        {
            LanternShopData.CurSortType = type;
            LanternShopData.SortByType();
            m_ExchangeList.RefreshCurrent();
        }
    }

    /// <summary>
    /// 设置 默认按钮的状态
    /// </summary>
    private void SetDefultBtnState()
    {
        // Resets the sort button and category label to their defaults on every init;
        // LanternShopData.CurSortType is not changed here.
        m_ArrowSprite.gameObject.SetActive(false);
        m_SortLabel.text = SystemTips.GetTipsContent("SortTypeDefault");
        m_SubMenuLabel.text = SystemTips.GetTipsContent("Goods_All");
    }
    /// <summary>
    /// 排序按下按钮
    /// </summary>
    private void OnClickSortBtn()
    {
        m_PlayMaker.SendEvent(m_FSMEventsName);
    }

    /// <summary>
    /// 检测搜索按钮
    /// </summary>
    private void OnClick_SearchGoods()
    {
        // The search UI is created once and reused; the handler is set again on every open.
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

    #endregion

    #region Mall Submenu
    /// <summary>
    /// 前往道具背包
    /// </summary>
    private void OnClick_ItemBag()
    {
        // Runs on the shared MainCoroutine object rather than on this component, so
        // StopAllCoroutines in ClearShopInfo cannot stop the transition once this window hides.
        MainCoroutine.mainCoroutine.StartCoroutine(EnterItemBag());
    }

    private IEnumerator EnterItemBag()
    {
        LoadingMgr.ShowLoading(true);
        // Opens the item bag with this window's id, while the loading screen is shown for the
        // whole async open.
        IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_itembag, this.UIID, null, this.UIID);
        while (itor.MoveNext())
        {
            yield return null;
        }
        LoadingMgr.ShowLoading(false);
    }

    private void OnActivateClothes()
    {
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

    private void OnActivateTattoo()
    {
        RefreshGoodsByUICategory(MallUICategory.Tattoo);
    }

    // 全部
    private void OnActivateAll()
    {
        // Unlike the category handlers, this goes through RefreshAllType instead of the factory
        // and sets the label from the "Goods_All" tip.
        HideSubMenu();
        LanternShopData.RefreshAllType();
        m_ExchangeList.RefreshCurrent();
        m_SubMenuLabel.text = SystemTips.GetTipsContent("Goods_All");
    }

    private void OnClick_UseFilter()
    {
        // Toggles the submenu FSM and lets the button helper refresh which tabs it enables.
        m_FSMSubMenu.SendEvent(m_FSMEventsName);
        if (m_MallButtonEnable != null)
            m_MallButtonEnable.RefreshTab();
    }

    private void HideSubMenu()
    {
        // The in event is sent only while the submenu object is active, so choosing a category
        // with the menu closed does not fire it.
        if (m_SubMenu.activeSelf)
        {
            m_FSMSubMenu.SendEvent(m_FSMEventsIn);
        }
    }

    private void RefreshGoodsByUICategory(MallUICategory categoryType)
    {
        // Category names and goods types come from the factory; an unknown category only logs an
        // error and leaves the list and label unchanged.
        IMallUICategoryInfo mallUiCategoryInfo = m_MallUICategoryInfoFactory.GetMallUICategoryInfo(categoryType);

        if (mallUiCategoryInfo != null)
        {
            m_SubMenuLabel.text = mallUiCategoryInfo.CategoryName.ToString();
            RefreshMallGoods(mallUiCategoryInfo.GoodsTypes);
        }
        else
        {
            Debug.LogError("IMallUICategoryInfo in not in factory,the type is : " + categoryType);
        }
    }

    private void RefreshMallGoods(GoodsType[] goodsTypes)
    {
        HideSubMenu();
        // Filters the sorted list to the category's goods types, and then the visible page is
        // refreshed.
        LanternShopData.RefreshSortList(goodsTypes);
        m_ExchangeList.RefreshCurrent();
    }
    #endregion
}

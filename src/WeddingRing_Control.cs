/*
 * Drives a window with three tabs (common rings, special rings and wedding dresses) that share one
 * action button, whose meaning is held in m_CurrentEvent. Showing or refreshing the window reloads
 * ring data, resets the UI and opens a tab. Each tab handler sets the page type before calling
 * EnablePanel and refreshing the grid, because both depend on it. The public Set...Btn methods
 * choose the button's event and label, and OnClickBtn dispatches on that event to send receive,
 * level-up or use-item requests or to open other windows. The server replies registered in Start
 * then rebuild the grid, update the button and show a toast. The dress preview runs CreatePlayer
 * as a coroutine that builds or resets one preview model, dresses it item by item and hands it to
 * the full-screen viewer while other players' UI cameras are switched off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.ActionEffect;
using PrideLor.Client.Data.Couple;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Title;
using PrideLor.Client.Logic.WeddingBlessCard;
using PrideLor.Client.Logic.WeddingRing;
using PrideLor.Client.Loader;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Wedding;

/// <summary>
/// Implements IUpdatePageHandler and passes itself twice to every RefreshGrid call; page changes
/// arrive through OnUpdatePage, which records the page and disables both buttons.
/// </summary>
public class WeddingRing_Control : UIWnd , IUpdatePageHandler
{
    [SerializeField]
    UICheckboxExtern m_CommonRingExtern;

    [SerializeField]
    UICheckboxExtern m_SpecialRingExtern;

    [SerializeField]
    UICheckboxExtern m_WeddingDressExtern;

    [SerializeField]
    UIImageButton m_PreViewBtn;

    [SerializeField]
    UIImageButton m_ReceiveBtn;

    [SerializeField]
    UILabel m_BtnLabel;

    [SerializeField]
    OverlappedGrid m_OverlappedGrid;

    [SerializeField]
    WeddingRing_ShowPlayer m_ShowPlayerCtrl;

    [SerializeField]
    GameObject m_TipsBlocking;

    [SerializeField]
    [Header("WeddingDress UI")]
    FullScreen_FullShowPlayer m_FullShowPlayer;

    [SerializeField]
    OverlappedGrid m_WeddingDressOverlappedGrid;

    [SerializeField]
    UIPanel m_WeddingRingPanel;

    [SerializeField]
    UIPanel m_WeddingDressPanel;

    [SerializeField]
    GameObject m_PlayerLoading;

    [SerializeField]
    GameObject m_LoadingBg;

    [SerializeField]
    GameObject m_WeddingRingBg;

    [SerializeField]
    GameObject m_WeddingDressBg;

    [SerializeField]
    UIOverlappedCellImp m_OverlapCellImp;

    /// <summary>
    /// World position handed out by ObjectPositionData for the dress preview model; it is kept so
    /// that OnHideWnd can unregister the same position.
    /// </summary>
    Vector3 m_WeddingPlayerRegisterPos = Vector3.zero;
    /// <summary>
    /// Decides what OnClickBtn does with the single shared action button. The Set...Btn methods
    /// change it only when called with true, except SetExchangeBtn, which always sets Exchange.
    /// </summary>
    BtnEventType m_CurrentEvent = BtnEventType.None;

    /// <summary>
    /// Page last reported through OnUpdatePage. RefreshGridState reads it to return to that page
    /// after a rebuild, and ClearData resets it to 0.
    /// </summary>
    int m_CurPage;
    /// <summary>
    /// Which tab is open; EnablePanel, the page buttons, the preview button and OnRefreshBtnState
    /// all switch on it.
    /// </summary>
    RingPageType m_CurRingTypePage;
    /// <summary>
    /// Preview model created once by CreatePlayer and reused on later previews after its body and
    /// effects are reverted; OnHideWnd destroys it and sets it to null.
    /// </summary>
    PlayerBase m_WeddingDressPlayer;
    /// <summary>
    /// Cameras of other NewPlayer objects, gathered once by HandleExtraPlayerCamera and disabled
    /// while the full-screen dress view is up; set to null in OnHideWnd so that the next showing
    /// scans again.
    /// </summary>
    List<Camera> m_IgnoreCameraList;
    CoroutineHelper<List<uint>> m_WeddingPlayerCoroutine;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_weddingring;
        }
    }

    /// <summary>
    /// Created on first use and bound to CreatePlayer; OnHideWnd stops it and drops it, so the next
    /// access builds a new helper.
    /// </summary>
    public CoroutineHelper<List<uint>> WeddingPlayerCoroutine
    {
        get
        {
            if (null == m_WeddingPlayerCoroutine)
            {
                m_WeddingPlayerCoroutine = new CoroutineHelper<List<uint>>(this, CreatePlayer);
            }

            return m_WeddingPlayerCoroutine;
        }
    }

    /// <summary>
    /// Dress chosen on the dress tab. It is set by UpdateWeddingDress and read by the preview, by
    /// the exchange checks in OnClickBtn and by OnExchangeRes.
    /// </summary>
    public CWeddingDressInfo CurrentWeddingDressInfo
    {
        get;
        set;
    }

    public ItemTips_ViewCtrl TempTips
    {
        get;
        set;
    }

    public WeddingCommonRing CurrentNormalInfo
    {
        get;
        set;
    }

    /// <summary>
    /// Selected special ring. RequestReceiveRing and RequestLevelUp check it before
    /// CurrentNormalInfo, while GetLevelUpConsume checks the common ring first; ClearData sets both
    /// to null.
    /// </summary>
    public WeddingSpecialRing CurSpecailInfo
    {
        get;
        set;
    }

    public int CurPage
    {
        get
        {
            return m_CurPage;
        }
    }

    /// <summary>
    /// Ring item type used by RequestUseItem to find the bag item and by RingPreView to look up the
    /// ring's action effect.
    /// </summary>
    public uint CurrentRingID
    {
        get;
        set;
    }

    /// <summary>
    /// Ring data is serialized and the UI reset before the tab is chosen, so the tab handlers work
    /// on fresh lists and start with both buttons disabled.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        WeddingRingData.SerializeRingData();
        InitWnd();

        //如果夫妻关系存在，则显示结婚戒指界面，1.3.2开始需求修改
        if (CoupleData.m_HasCouple)
        {
            OnCommonRing();
        }
        //否则直接显示婚纱界面
        else
        {
            OnClickWeddingDress();
        }

        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Reading WeddingPlayerCoroutine creates a helper when none exists, so StopCoroutine always
    /// has a target; the field is then set to null.
    /// </summary>
    public override void OnHideWnd()
    {
        ClearData();

        WeddingPlayerCoroutine.StopCoroutine();
        m_WeddingPlayerCoroutine = null;

        m_IgnoreCameraList = null;

        // Runs only if a preview was built: the model, its registered position and the pose
        // animation loaded for it in CreatePlayer are released together.
        if (null != m_WeddingDressPlayer)
        {
            m_WeddingDressPlayer.DestroyPlayerImmediate();
            ObjectPositionData.UnRegistModelPosition(m_WeddingPlayerRegisterPos);
            AnimationLoader.ClearHandbookPoseAnimation();
            m_WeddingDressPlayer = null;
        }

        base.OnHideWnd();
    }

    /// <summary>
    /// Unlike OnShowWnd, a refresh never opens the dress tab. ReturnToRingUI selects the special
    /// tab, otherwise the common one is opened, and the flag is cleared afterwards so the next
    /// refresh defaults to common rings.
    /// </summary>
    public override void OnRefreshWnd()
    {
        WeddingRingData.SerializeRingData();
        InitWnd();

        if (WeddingRingData.ReturnToRingUI)
        {
            OnSpecialRing();
        }
        else
        {
            OnCommonRing();
        }

        WeddingRingData.ReturnToRingUI = false;
        base.OnRefreshWnd();
    }

    /// <summary>
    /// Hides the preview, the tips blocker, the loading background and the full-screen viewer, and
    /// disables both buttons; SetReceiveBtnState(false) leaves m_CurrentEvent as it was.
    /// </summary>
    private void InitWnd()
    {
        if (null != m_ShowPlayerCtrl)
        {
            m_ShowPlayerCtrl.gameObject.SetActive(false);
        }

        UIUtils.SetActive(m_TipsBlocking, false);
        UIUtils.SetActive(m_LoadingBg, false);
        UIUtils.SetActive(m_FullShowPlayer, false);
        SetPreViewBtnState(false);
        SetReceiveBtnState(false);
    }

    /// <summary>
    /// Registers the server-reply handlers; the requests sent from OnClickBtn complete in the
    /// result handlers below.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetWeddingRingResult, OnGetWeddingRingResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LevelUpWeddingRingResult, OnLevelUpResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, OnRefreshBtnState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UseItemFailed, OnUseItemFailed);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDivorceSuc, OnDivorceSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyDivorced, OnNotifyDivorced);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangeWeddingDressResult, OnExchangeRes);
    }

    /// <summary>
    /// Both divorce messages close the window through UIMgr; a message of another type is ignored.
    /// </summary>
    private void OnNotifyDivorced(GameMsgBase Msg)
    {
        GameMsg_S2C_NotifyBeDivorced notify = Msg as GameMsg_S2C_NotifyBeDivorced;
        if (notify != null)
        {
            OnClickClose();
        }
    }

    private void OnDivorceSuc(GameMsgBase Msg)
    {
        GameMsg_S2C_RequestDivorceSuc notify = Msg as GameMsg_S2C_RequestDivorceSuc;
        if (notify != null)
        {
            OnClickClose();
        }
    }

    /// <summary>
    /// The toast text is looked up by error code; for example, code 5 reads the tip key
    /// ItemError_5.
    /// </summary>
    private void OnUseItemFailed(GameMsgBase Msg)
    {
        GameMsg_S2C_UseItemFailed notify = Msg as GameMsg_S2C_UseItemFailed;
        if (notify != null)
        {
            string errorstr = SystemTips.GetTipsContent("ItemError_" + notify.m_nErrorCode);
            DynamicPrefabMgr.Instance.ToastTips.ShowToast(errorstr);
        }
    }

    /// <summary>
    /// Acts only when the refreshed item type matches the ring in slot 0 of the wedding-ring
    /// column. The current ring tab is then rebuilt on its page, the button is disabled with the
    /// already-equipped label, and open tips are closed. On the dress tab neither grid branch runs,
    /// but the toast and button update still do.
    /// </summary>
    private void OnRefreshBtnState(GameMsgBase Msg)
    {
        GameMsg_S2C_RefreshItem notify = Msg as GameMsg_S2C_RefreshItem;
        if (notify != null)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (null != player && null != player.RoleItem)
            {
                CEquipItem eqItem = player.RoleItem.GetItemByPos(Item_Column.ItemPlayerColumn_WeddingRing, 0) as CEquipItem;
                if (eqItem != null && eqItem.m_ItemInfo.m_nType == notify.nItemType)
                {
                    if (m_CurRingTypePage == RingPageType.CommonRing)
                    {
                        RefreshGridState(false);
                    }
                    else if (m_CurRingTypePage == RingPageType.SpecialRing)
                    {
                        RefreshGridState(true);
                    }

                    string tips = SystemTips.GetTipsContent("WeddingRing_EquitSuccess");
                    DynamicPrefabMgr.Instance.ToastTips.ShowToast(tips);
                    SetHasEquipBtn();
                    ClearTips();
                }
            }
        }
    }

    /// <summary>
    /// Error 0 means success: the stored ring ID is cleared if that ring is no longer among the
    /// items, the grid for the ring type named in the reply is rebuilt, and the button switches to
    /// Equip. Any other code shows WeddingRing_Error_ plus the code, so 2 gives
    /// WeddingRing_Error_2. Tips close in either case.
    /// </summary>
    private void OnLevelUpResult(GameMsgBase Msg)
    {
        GameMsg_S2C_LevelUpWeddingRingResult notify = Msg as GameMsg_S2C_LevelUpWeddingRingResult;
        if (notify != null)
        {
            string toastString = null;
            if (notify.m_nError == 0)
            {
                ResetCurEquipRingID();

                toastString = SystemTips.GetTipsContent("WeddingRing_LevelUpSuccess");
                RefreshGridState(notify.m_bSpecial);
                SetEquipBtn(true);
            }
            else
            {
                toastString = SystemTips.GetTipsContent("WeddingRing_Error_" + notify.m_nError);
            }

            ClearTips();
            DynamicPrefabMgr.Instance.ToastTips.ShowToast(toastString);
        }
    }

    /// <summary>
    /// Same flow as OnLevelUpResult but with the receive-success tip; after a ring is received, the
    /// button is enabled as an equip button.
    /// </summary>
    private void OnGetWeddingRingResult(GameMsgBase Msg)
    {
        GameMsg_S2C_GetWeddingRingResult notify = Msg as GameMsg_S2C_GetWeddingRingResult;
        if (notify != null)
        {
            string toastString = null;
            if (notify.m_nError == 0)
            {
                ResetCurEquipRingID();

                toastString = SystemTips.GetTipsContent("WeddingRing_ReceiveSuccess");
                RefreshGridState(notify.m_bSpecial);
                SetEquipBtn(true);
            }
            else
            {
                toastString = SystemTips.GetTipsContent("WeddingRing_Error_" + notify.m_nError);
            }

            ClearTips();
            DynamicPrefabMgr.Instance.ToastTips.ShowToast(toastString);
        }
    }

    /// <summary>
    /// On success the exchange button is recomputed from the currently selected dress. The toast
    /// key is built from the code in every case, so success reads WeddingDressError_0.
    /// </summary>
    private void OnExchangeRes(GameMsgBase msg)
    {
        GameMsg_S2C_ExchangeWeddingDressResult notify = msg as GameMsg_S2C_ExchangeWeddingDressResult;
        if (notify != null)
        {
            if (notify.m_nError == 0)
            {
                UpdateWeddingDress(this.CurrentWeddingDressInfo);
            }

            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("WeddingDressError_" + notify.m_nError));
        }
    }

    /// <summary>
    /// Looks up BlessCardData.CurRingId among the main player's items and sets it to 0 when no item
    /// of that type is found; nothing changes when the player or its item container is missing.
    /// </summary>
    private void ResetCurEquipRingID()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (null != player && null != player.RoleItem)
        {
            CItemBase item = player.RoleItem.GetItemByType(BlessCardData.CurRingId);
            if (null == item)
            {
                //如果已装备的戒指不在道具栏，则当前戒指id置为0
                BlessCardData.CurRingId = 0;
            }
        }
    }

    /// <summary>
    /// Opens the page holding the player's current ring by integer division of its list index by
    /// the items per page: index 9 with 4 items per page gives page 2. The ItemCount check prevents
    /// division by zero, and with no cell implementation, no items per page or no player, page 0 is
    /// shown.
    /// </summary>
    private void ShowEquipRingPage()
    {
        int pageIndex = 0;
        if (null != m_OverlapCellImp && m_OverlapCellImp.ItemCount > 0)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (null != player && null != player.RoleItem)
            {
                uint ringID = player.RoleItem.CurRingId;
                pageIndex = WeddingRingData.GetRingIndex(ringID) / m_OverlapCellImp.ItemCount;
            }
        }

        m_OverlappedGrid.ShowPage(pageIndex);
    }

    private void RefreshCommonGrid()
    {
        // Skips the refresh when the common list has not been built yet.
        if (null != m_OverlappedGrid)
        {
            if (null != WeddingRingData.CommonRingList)
            {
                m_OverlappedGrid.RefreshGrid<WeddingCommonRing>(WeddingRingData.CommonRingList, this, this);
            }
        }
    }

    /// <summary>
    /// The page is read before RefreshGrid rebuilds the cells, and ShowPage restores it afterwards,
    /// so the grid stays on the page the player was viewing; isSpecial picks which ring list is
    /// loaded.
    /// </summary>
    private void RefreshGridState(bool isSpecial)
    {
        if (null != m_OverlappedGrid)
        {
            int index = CurPage;
            if (! isSpecial)
            {
                m_OverlappedGrid.RefreshGrid<WeddingCommonRing>(WeddingRingData.CommonRingList, this, this);
            }
            else
            {
                m_OverlappedGrid.RefreshGrid<WeddingSpecialRing>(WeddingRingData.SpecialRingList, this, this);
            }

            m_OverlappedGrid.ShowPage(index);
        }
    }

    private void RefreshSpecialGrid()
    {
        if (null != m_OverlappedGrid)
        {
            if (null != WeddingRingData.SpecialRingList)
            {
                m_OverlappedGrid.RefreshGrid<WeddingSpecialRing>(WeddingRingData.SpecialRingList, this, this);
            }
        }
    }

    /// <summary>
    /// Both ring tabs share m_OverlappedGrid while the dress tab has its own grid; open tips are
    /// closed after any page turn.
    /// </summary>
    void OnClickNext()
    {
        switch (m_CurRingTypePage)
        {
            case RingPageType.CommonRing:
            case RingPageType.SpecialRing:
                {
                    if (m_OverlappedGrid != null)
                    {
                        m_OverlappedGrid.ShowNext();
                    }
                    break;
                }
            case RingPageType.WeddingDress:
                {
                    if (m_WeddingDressOverlappedGrid != null)
                    {
                        m_WeddingDressOverlappedGrid.ShowNext();
                    }
                    break;
                }
            default:
                break;
        }

        ClearTips();
    }

    /// <summary>
    /// Mirror of OnClickNext, stepping the same grids backwards.
    /// </summary>
    void OnClickPre()
    {
        switch (m_CurRingTypePage)
        {
            case RingPageType.CommonRing:
            case RingPageType.SpecialRing:
                {
                    if (m_OverlappedGrid != null)
                    {
                        m_OverlappedGrid.ShowPre();
                    }
                    break;
                }
            case RingPageType.WeddingDress:
                {
                    if (m_WeddingDressOverlappedGrid != null)
                    {
                        m_WeddingDressOverlappedGrid.ShowPre();
                    }
                    break;
                }
            default:
                break;
        }

        ClearTips();
    }

    /// <summary>
    /// Items are cleared and the page type set before EnablePanel, which switches on that type.
    /// After loading the list, the grid jumps to the page of the equipped ring, and the tab
    /// checkbox is checked instantly.
    /// </summary>
    void OnCommonRing()
    {
        ClearRingItemData();
        m_CurRingTypePage = RingPageType.CommonRing;
        EnablePanel();
        ResetBtnState();
        RefreshCommonGrid();
        ShowEquipRingPage();

        if (null != m_CommonRingExtern)
        {
            m_CommonRingExtern.CheckedInstantly = true;
        }

        ClearTips();
    }

    /// <summary>
    /// Same steps as OnCommonRing except that there is no jump to the equipped ring's page, so the
    /// grid starts wherever RefreshGrid leaves it.
    /// </summary>
    void OnSpecialRing()
    {
        ClearRingItemData();
        m_CurRingTypePage = RingPageType.SpecialRing;
        EnablePanel();
        ResetBtnState();
        RefreshSpecialGrid();

        if (null != m_SpecialRingExtern)
        {
            m_SpecialRingExtern.CheckedInstantly = true;
        }

        ClearTips();
    }

    /// <summary>
    /// ResetBtnState disables the button, then SetExchangeBtn(false) enables it again as an
    /// exchange button before any dress is picked; UpdateWeddingDress later sets its state from the
    /// chosen dress.
    /// </summary>
    void OnClickWeddingDress()
    {
        m_CurRingTypePage = RingPageType.WeddingDress;
        EnablePanel();

        if (null != m_WeddingDressExtern)
        {
            m_WeddingDressExtern.CheckedInstantly = true;
        }

        ClearRingItemData();

        ResetBtnState();
        SetExchangeBtn(false);

        if (null != m_WeddingDressOverlappedGrid)
        {
            m_WeddingDressOverlappedGrid.RefreshGrid<CWeddingDressInfo>(WeddingDressDataMgr.WeddingDressList, this, this);
        }
    }

    void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// Hides the blocker and destroys the open tips view if there is one.
    /// </summary>
    void OnClickCloseTips()
    {
        ShowTipsBlocking(false);

        if (null != TempTips)
        {
            Destroy(TempTips.gameObject);
        }
    }

    /// <summary>
    /// Ring tabs play the ring's action effect on the preview player; the dress tab builds a
    /// dressed model for the full-screen view.
    /// </summary>
    void OnClickPreView()
    {
        switch (m_CurRingTypePage)
        {
            case RingPageType.CommonRing:
            case RingPageType.SpecialRing:
                {
                    RingPreView();
                    break;
                }
            case RingPageType.WeddingDress:
                {
                    WeddingDressPreView();
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Dispatches on m_CurrentEvent as set by the Set...Btn methods. Level-up does not send a
    /// request here; it first asks for confirmation and shows the cost. Exchange needs a couple and
    /// a title check that returns 0 before the wedding cart window opens with the dress set for the
    /// player's sex.
    /// </summary>
    void OnClickBtn()
    {
        switch (m_CurrentEvent)
        {
            case BtnEventType.None:
                break;
            case BtnEventType.Receive:
                {
                    RequestReceiveRing();
                    break;
                }
            case BtnEventType.LevelUp:
                {
                    GetLevelUpConsume();
                    break;
                }
            case BtnEventType.GotoMall:
                {
                    UIMgr.ShowUISync(UIFlag.ui_mall, UIID, null, UIID);
                    break;
                }
            case BtnEventType.Equipment:
                {
                    RequestUseItem();
                    break;
                }
            case BtnEventType.Exchange:
                {
                    if (!CoupleData.m_HasCouple)
                    {
                        DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("WeddingDress_UnWedding"));
                    }
                    else if (TitleData.FindTitleResult(CurrentWeddingDressInfo.TitleID) != 0)
                    {
                        DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("WeddingDress_LevelNotEnough", TitleDataMgr.GetTitleNameByTitleID(CurrentWeddingDressInfo.TitleID)));
                    }
                    else
                    {
                        UIMgr.ShowUISync(UIFlag.ui_weddingcart, WeddingCartInfo.CreateWeddingCartInfos(CurrentWeddingDressInfo, CommonLogic.GetMainPlayerSexType() == Sex_Type.Male));
                    }
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Destroys the item tips view if there is one, and always hides the blocker behind it.
    /// </summary>
    private void ClearTips()
    {
        if (null != TempTips)
        {
            Destroy(TempTips.gameObject);
        }

        UIUtils.SetActive(m_TipsBlocking, false);
    }

    /// <summary>
    /// Sends up to two use-item messages. The first is for the ring in slot 0 of the wedding-ring
    /// column, if one is equipped; the second is for the bag item of type CurrentRingID at its own
    /// index under the badge column. If neither is found, nothing is sent.
    /// </summary>
    private void RequestUseItem()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (null != player && null != player.RoleItem)
        {
            CItemBase item = player.RoleItem.GetItemByType(CurrentRingID);
            CEquipItem eqItem = player.RoleItem.GetItemByPos(Item_Column.ItemPlayerColumn_WeddingRing, 0) as CEquipItem;
            if (eqItem != null)
            {
                SetUseItemMsg(Item_Column.ItemPlayerColumn_WeddingRing, 0);
            }

            if (item != null)
            {
                SetUseItemMsg(Item_Column.ItemBagColumn_Badge, item.m_nIndex);
            }
        }
    }

    /// <summary>
    /// Each send starts a wait that ends on either the failure reply or the item refresh, which
    /// OnUseItemFailed and OnRefreshBtnState handle.
    /// </summary>
    private void SetUseItemMsg(Item_Column itemColumn, ushort mIndex)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_UseItem { nColumn = (ushort)itemColumn, nIndex = mIndex });
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_UseItemFailed, GameMsgType.MSG_S2C_RefreshItem);
    }

    /// <summary>
    /// Builds the confirmation text from tip fragments: the start text; the item cost as colored
    /// name, count and unit; ItemCombine followed by the colored currency name and amount; then the
    /// end text. Either cost part is left out when missing, so a cost of 3 of an item reads as its
    /// name, then 3, then the unit tip. Yes calls RequestLevelUp.
    /// </summary>
    private void GetLevelUpConsume()
    {
        System.Text.StringBuilder tip = new System.Text.StringBuilder();

        CItemReward nextLevelConsumeItem = null;
        CRewardMoneyElem nextLevelConsumeMoney = null;
        if (null != CurrentNormalInfo && null != CurrentNormalInfo.m_RingInfoBase)
        {
            nextLevelConsumeItem = CurrentNormalInfo.m_RingInfoBase.ConsumeItem;
            nextLevelConsumeMoney = CurrentNormalInfo.m_RingInfoBase.RewardMoneyElem;
        }
        else if (null != CurSpecailInfo && null != CurSpecailInfo.m_RingInfoBase)
        {
            nextLevelConsumeItem = CurSpecailInfo.m_RingInfoBase.ConsumeItem;
            nextLevelConsumeMoney = CurSpecailInfo.m_RingInfoBase.RewardMoneyElem;
        }

        tip.Append(SystemTips.GetTipsContent("WeddingRing_LevelUpStart"));

        PlayerBase player = CommonLogicData.MainPlayer;
        if (null != player && null != player.RoleItem && nextLevelConsumeItem != null)
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(nextLevelConsumeItem.ItemId);
            if (itemInfo != null)
            {
                tip.Append(SystemTips.GetTipsContent("WeddingRing_ConsumeColorStart"));
                tip.Append(itemInfo.m_strName);
                tip.Append(nextLevelConsumeItem.Count.ToString());
                tip.Append(SystemTips.GetTipsContent("ItemBag_Unit"));
                tip.Append(SystemTips.GetTipsContent("WeddingRing_ConsumeColorEnd"));
            }
        }

        if (nextLevelConsumeMoney != null)
        {
            tip.Append(SystemTips.GetTipsContent("ItemCombine"));
            tip.Append(SystemTips.GetTipsContent("WeddingRing_ConsumeColorStart"));
            tip.Append(SystemTips.GetTipsContent(nextLevelConsumeMoney.CurrencyTypeAssetsName));
            tip.Append(nextLevelConsumeMoney.m_nAmount);
            tip.Append(SystemTips.GetTipsContent("WeddingRing_ConsumeColorEnd"));
        }

        tip.Append(SystemTips.GetTipsContent("WeddingRing_LevelUpEnd"));
        TipsBoxControl.ShowYesNoTipsBox(tip.ToString(), RequestLevelUp);
    }

    /// <summary>
    /// Sends the index of the selected ring, checking the special selection first. With neither
    /// selected, it sends index 0 as a common ring. The wait ends on the receive result.
    /// </summary>
    private void RequestReceiveRing()
    {
        bool isSpecial = false;
        int index = 0;
        if (null != CurSpecailInfo && null != CurSpecailInfo.m_RingInfoBase)
        {
            isSpecial = true;
            index = CurSpecailInfo.m_RingInfoBase.Index;
        }
        else if (null != CurrentNormalInfo && null != CurrentNormalInfo.m_RingInfoBase)
        {
            isSpecial = false;
            index = CurrentNormalInfo.m_RingInfoBase.Index;
        }

        NetworkMgr.SendMsg(new GameMsg_C2S_GetWeddingRing { m_bSpecial = isSpecial, m_nIndex = index });
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetWeddingRingResult);
    }

    /// <summary>
    /// Same selection rule as RequestReceiveRing, sent as a level-up request once the player
    /// confirms the dialog built in GetLevelUpConsume.
    /// </summary>
    private void RequestLevelUp()
    {
        bool isSpecial = false;
        int index = 0;
        if (null != CurSpecailInfo && null != CurSpecailInfo.m_RingInfoBase)
        {
            isSpecial = true;
            index = CurSpecailInfo.m_RingInfoBase.Index;
        }
        else if (null != CurrentNormalInfo && null != CurrentNormalInfo.m_RingInfoBase)
        {
            isSpecial = false;
            index = CurrentNormalInfo.m_RingInfoBase.Index;
        }

        NetworkMgr.SendMsg(new GameMsg_C2S_LevelUpWeddingRing { m_bSpecial = isSpecial, m_nIndex = index });
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_LevelUpWeddingRingResult);
    }

    /// <summary>
    /// Disables both buttons, restores the receive label and sets the event to None, so OnClickBtn
    /// does nothing until a setter chooses an event.
    /// </summary>
    private void ResetBtnState()
    {
        UIUtils.SetButtonEnable(m_PreViewBtn, false);
        UIUtils.SetButtonEnable(m_ReceiveBtn, false);
        UIUtils.LabelShow(m_BtnLabel, "WeddingRing_Receive");
        this.m_CurrentEvent = BtnEventType.None;
    }

    public void SetPreViewBtnState(bool state)
    {
        UIUtils.SetButtonEnable(m_PreViewBtn, state);
    }

    /// <summary>
    /// The Set...Btn methods share one action button. Passing true records the event and enables
    /// the button; passing false disables it but keeps the previous event. The label changes in
    /// both cases.
    /// </summary>
    public void SetReceiveBtnState(bool state)
    {
        if (state == true)
        {
            m_CurrentEvent = BtnEventType.Receive;
        }

        UIUtils.SetButtonEnable(m_ReceiveBtn, state);
        UIUtils.LabelShow(m_BtnLabel, "WeddingRing_Receive");
    }

    public void SetLevelUpBtn(bool state)
    {
        if (state == true)
        {
            m_CurrentEvent = BtnEventType.LevelUp;
        }

        UIUtils.SetButtonEnable(m_ReceiveBtn, state);
        UIUtils.LabelShow(m_BtnLabel, "WeddingRing_LevelUp");
    }

    public void SetGoToMallBtn(bool state)
    {
        if (state == true)
        {
            m_CurrentEvent = BtnEventType.GotoMall;
        }

        UIUtils.SetButtonEnable(m_ReceiveBtn, state);
        UIUtils.LabelShow(m_BtnLabel, "WeddingRing_GoToMall");
    }

    public void SetEquipBtn(bool state)
    {
        if (state == true)
        {
            m_CurrentEvent = BtnEventType.Equipment;
        }

        UIUtils.SetButtonEnable(m_ReceiveBtn, state);
        UIUtils.LabelShow(m_BtnLabel, "WeddingRing_Equipment");
    }

    /// <summary>
    /// Leaves m_CurrentEvent unchanged; only the label and the disabled state are set.
    /// </summary>
    public void SetHasEquipBtn()
    {
        UIUtils.SetButtonEnable(m_ReceiveBtn, false);
        UIUtils.LabelShow(m_BtnLabel, "WeddingRing_HasEquipment");
    }

    /// <summary>
    /// Unlike the other setters, the event is always Exchange; the button is enabled only while
    /// some dress piece is still unexchanged, and the label is chosen to match.
    /// </summary>
    public void SetExchangeBtn(bool isAllExchanged)
    {
        m_CurrentEvent = BtnEventType.Exchange;
        UIUtils.SetButtonEnable(m_ReceiveBtn, !isAllExchanged);
        UIUtils.LabelShow(m_BtnLabel, isAllExchanged ? "WeddingRing_HasExchanged" : "WeddingRing_Exchange");
    }

    /// <summary>
    /// Records the page and disables both buttons; the event itself is left as it was.
    /// </summary>
    public void OnUpdatePage(int curPage, int totalPage)
    {
        m_CurPage = curPage;

        UIUtils.SetButtonEnable(m_PreViewBtn, false);
        UIUtils.SetButtonEnable(m_ReceiveBtn, false);
    }

    /// <summary>
    /// Resets selection state when the window hides. ReturnToRingUI is cleared here too, so a later
    /// refresh opens the common tab unless the flag is set again.
    /// </summary>
    public void ClearData()
    {
        ClearRingItemData();

        WeddingRingData.ReturnToRingUI = false;
        m_CurrentEvent = BtnEventType.None;
        m_CurPage = 0;
        CurrentNormalInfo = null;
        CurSpecailInfo = null;
    }

    public void ShowTipsBlocking(bool isActive)
    {
        UIUtils.SetActive(m_TipsBlocking, isActive);
    }

    /// <summary>
    /// Calls ClearItemData on each cached grid cell that has a WeddingRing_Item component; cells
    /// without one are skipped.
    /// </summary>
    private void ClearRingItemData()
    {
        if (null != m_OverlappedGrid)
        {
            WeddingRing_Item rp = null;
            if (null != m_OverlappedGrid && null != m_OverlappedGrid.Unit && null != m_OverlappedGrid.Unit.ItemMgr)
            {
                DragpanelItemCache<OverlappedItemBase> cache = m_OverlappedGrid.Unit.ItemMgr.ItemCache;
                if (null != cache)
                {
                    for (int i = 0; i < cache.ItemList.Count; ++i)
                    {
                        rp = cache.ItemList[i].GetComponent<WeddingRing_Item>();
                        if (null != rp)
                        {
                            rp.ClearItemData();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Looks up the action effect for CurrentRingID and picks its male or female variant based on
    /// the main player. If that effect or the player is missing, ShowPreView still runs with a null
    /// effect and the ring's nCommend value; nothing happens when the ring has no entry.
    /// </summary>
    private void RingPreView()
    {
        ActionEffectBaseInfo actEffInfo = null;
        WeddingActionEffectInfo info = WeddingRingMgr.GetActEffInfoByRingId(CurrentRingID);
        if (null != info)
        {
            var tempactioninfo = ActtionEffectMgr.GetAcitonEffectInfoByID((uint)info.nActEffectID);
            if (null != tempactioninfo)
            {
                PlayerBase player = CommonLogicData.MainPlayer;
                if (null != player && null != player.RoleAttr)
                {
                    if (player.RoleAttr.IsBoy)
                    {
                        actEffInfo = tempactioninfo.MaleInfo;
                    }
                    else
                    {
                        actEffInfo = tempactioninfo.FemaleInfo;
                    }
                }
            }

            if (null != m_ShowPlayerCtrl)
            {
                m_ShowPlayerCtrl.ShowPreView(actEffInfo, info.nCommend);
            }

            ClearTips();
        }
    }

    /// <summary>
    /// Shows the loading background and starts CreatePlayer with the dress item IDs for the
    /// player's sex; does nothing when no dress is selected.
    /// </summary>
    private void WeddingDressPreView()
    {
        if (null != CurrentWeddingDressInfo)
        {
            UIUtils.SetActive(m_LoadingBg, true);
            WeddingPlayerCoroutine.StartCoroutine(CurrentWeddingDressInfo.Dresses(CommonLogic.GetMainPlayerSexType() == Sex_Type.Male), true);
        }
    }

    /// <summary>
    /// Each nested enumerator is stepped by hand, one MoveNext per frame, and the values it yields
    /// are discarded, so any wait it asks for becomes a single frame. The first run creates the
    /// model, loads the pose animation if absent and places the model at a registered position.
    /// Later runs revert its body, cloth effects and effects before dressing it again.
    /// </summary>
    private IEnumerator CreatePlayer(List<uint> list)
    {
        UIUtils.SetActive(m_PlayerLoading, true);

        IEnumerator itor = null;

        //创建主角
        if (null == m_WeddingDressPlayer)
        {
            BriefAttr attr = new BriefAttr();
            attr.m_bIsBoy = CommonLogic.GetMainPlayerSexType() == Sex_Type.Male;
            attr.m_nRoleID = 1;

            m_WeddingDressPlayer = PlayerManager.CreateLogic(attr);
            itor = m_WeddingDressPlayer.CreatePhysics();
            while (itor.MoveNext())
            {
                yield return null;
            }

            // The pose animation is loaded only when it is not already present; OnHideWnd clears
            // it together with the model.
            if (!AnimationLoader.HandbookAniExist)
            {
                itor = AnimationLoader.LoadHandbookPoseAnimation(CommonLogic.GetMainPlayerSexType() == Sex_Type.Male);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }

            m_WeddingPlayerRegisterPos = ObjectPositionData.RegistModelPosition();
            m_WeddingDressPlayer.cachedTransform.position = m_WeddingPlayerRegisterPos;
        }
        //重置主角
        else
        {
            itor = m_WeddingDressPlayer.RevertBodyAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = m_WeddingDressPlayer.RevertClothEffectAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }

            //主要是为了恢复换装过程中移除的投影液晶效果
            itor = m_WeddingDressPlayer.RevertEffectAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        // Items missing from ItemDataMgr are logged and skipped, so the model is still dressed
        // with the rest. For each item that is found, the body part is loaded from its atlas name
        // plus .clh, then the cloth effect and color for the same slot.
        if (null != list)
        {
            //遍历装备换装
            CItemInfo itemInfo = null;
            for (int i = 0; i < list.Count; ++i)
            {
                itemInfo = ItemDataMgr.GetByID(list[i]);
                if (null == itemInfo)
                {
                    Debug.LogWarning("WeddingRing_Control.CreatePlayer(), can't find item by id = " + list[i]);
                    continue;
                }

                itor = m_WeddingDressPlayer.LoadBodyPartAsync(list[i], (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_strAtlas + ".clh", itemInfo.ExcludeItems);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                itor = m_WeddingDressPlayer.LoadClothEffect(itemInfo.m_nClothEffect, (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_ClothColor);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        // Runs after every part has loaded, so the full-screen view opens with the finished model;
        // the loading indicator is hidden last.
        ShowWeddingDressFullPlayer();
        UIUtils.SetActive(m_PlayerLoading, false);
    }

    /// <summary>
    /// Other players' UI role cameras are disabled first, and OnShowFullBack enables them again
    /// when the viewer calls back. The FSMs passed to InitShowTimeArea are those that
    /// CollectPlayMaker picks from the model's children with the _ShowTime filter.
    /// </summary>
    private void ShowWeddingDressFullPlayer()
    {
        //隐藏空间里的其它角色
        HandleExtraPlayerCamera();
        OtherPlayerCameraVisible(false);

        if (null != m_FullShowPlayer)
        {
            PlayMakerFSM[] fsms = m_WeddingDressPlayer.GetComponentsInChildren<PlayMakerFSM>();
            List<PlayMakerFSM> listMake = new List<PlayMakerFSM>();
            GlobalFunc.CollectPlayMaker(fsms, listMake, "_ShowTime");

            AllPlayBase PlayerData = new AllPlayBase(m_WeddingDressPlayer, null);
            m_FullShowPlayer.ShowPlayer(PlayerData, OnShowFullBack, PlayerStyleType.WeddingShoot, 1);
            m_FullShowPlayer.InitShowTimeArea(listMake);
        }
    }

    private void OnShowFullBack()
    {
        OtherPlayerCameraVisible(true);
    }

    /// <summary>
    /// With no list yet, nothing changes; entries that compare equal to null are skipped.
    /// </summary>
    private void OtherPlayerCameraVisible(bool isEnable)
    {
        if (null != m_IgnoreCameraList)
        {
            for (int i = 0; i < m_IgnoreCameraList.Count; ++i)
            {
                if (null != m_IgnoreCameraList[i])
                {
                    m_IgnoreCameraList[i].enabled = isEnable;
                }
            }
        }
    }

    /// <summary>
    /// Builds the list only once per showing. FindObjectsOfType returns active NewPlayer objects,
    /// and only those whose UIRoleCamera carries a Camera are kept; players that appear later are
    /// not added until OnHideWnd clears the list.
    /// </summary>
    private void HandleExtraPlayerCamera()
    {
        if (null == m_IgnoreCameraList)
        {
            m_IgnoreCameraList = new List<Camera>();
            NewPlayer[] players = FindObjectsOfType<NewPlayer>();
            if (null != players)
            {
                Camera tempCamera = null;

                for (int i = 0; i < players.Length; ++i)
                {
                    if (null != players[i].UIRoleCamera)
                    {
                        tempCamera = players[i].UIRoleCamera.GetComponent<Camera>();
                        if (null != tempCamera)
                        {
                            m_IgnoreCameraList.Add(tempCamera);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both ring tabs share one panel and background, while the dress tab swaps both; any other
    /// page type leaves the panels as they are.
    /// </summary>
    private void EnablePanel()
    {
        switch (m_CurRingTypePage)
        {
            case RingPageType.CommonRing:
            case RingPageType.SpecialRing:
                {
                    UIUtils.SetActive<UIPanel>(m_WeddingRingPanel, true);
                    UIUtils.SetActive<UIPanel>(m_WeddingDressPanel, false);
                    UIUtils.SetActive(m_WeddingRingBg, true);
                    UIUtils.SetActive(m_WeddingDressBg, false);
                    break;
                }
            case RingPageType.WeddingDress:
                {

                    UIUtils.SetActive<UIPanel>(m_WeddingRingPanel, false);
                    UIUtils.SetActive<UIPanel>(m_WeddingDressPanel, true);
                    UIUtils.SetActive(m_WeddingRingBg, false);
                    UIUtils.SetActive(m_WeddingDressBg, true);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Counts the dress items the player holds whose Matune equals -1, skipping items not held.
    /// With 3 items, 2 of them held with -1, the count 2 differs from 3 and exchange stays enabled.
    /// An empty list counts as fully exchanged because 0 equals 0. The dress is stored as current
    /// only after the button is set.
    /// </summary>
    public void UpdateWeddingDress(CWeddingDressInfo weddingDressInfo)
    {
        List<uint> list = weddingDressInfo.Dresses(CommonLogic.GetMainPlayerSexType() == Sex_Type.Male);
        int allExchanged = 0;
        CItemBase temp = null;

        for (int i = 0; i < list.Count; ++i)
        {
            temp = CommonLogic.GetItemByType(list[i]);
            if (null == temp)
            {
                continue;
            }

            if (temp.Matune == -1)
            {
                allExchanged++;
            }
        }
        SetExchangeBtn(allExchanged == list.Count);
        CurrentWeddingDressInfo = weddingDressInfo;
    }
}

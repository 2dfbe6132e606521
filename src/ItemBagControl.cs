/*
 * Runs the item bag window, where the player browses the bag or the storage, tries clothes on a
 * preview character and saves them as equipment, uses items, unlocks badge slots and moves items
 * between bag and storage. Start registers the network handlers, and each show or refresh runs
 * _InitWnd, which takes the main player, sets up the preview camera and curtain, tells the room it
 * entered and fills the grids through InitItemBag. Filter, sort and search requests go to the bag
 * grid or the store grid according to mCategory, and server replies update the labels, grids and
 * badge slots. A long press, checked in Update, enters arrange mode: picked items collect in
 * mArrangeItemList and are sent as one move request, and the destinations of a successful move go
 * to mListDestInfo for the grids. OnHideWnd and ExitItemBag undo the fitting and the player
 * changes made while the window was open.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Logic.Loading;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.CoolDownData;

public partial class ItemBagControl : UIMenuWnd, IUISearchHandler
{
    /// <summary>
    /// UI camera given to CreateUIRoleCamera for the preview, and used by OnMoveItem to turn a
    /// slot's world position into screen coordinates for the move animation.
    /// </summary>
    [SerializeField] private Camera m_MainCamera;
    /// <summary>
    /// The world positions of this transform and m_PlayerBR mark the two corners of the area the
    /// role camera frames the player into (see SetMainCamera).
    /// </summary>
    [SerializeField] private Transform m_PlayerTL;
    [SerializeField] private Transform m_PlayerBR;
    [SerializeField] private ItemBagGrid m_ItemBagGrid;
    [SerializeField] private ItemBagStoreGrid m_StoreGrid;
    /// <summary>
    /// Slot i shows the item at position i of the badge column and is open when i is below the
    /// player's BadgeGridNum; RefreshBadge and IsAllBadgeOpen rely on this index order.
    /// </summary>
    [SerializeField] private ItemBagBadge[] m_ItemBagBadge;
    /// <summary>
    /// A single slot that RefreshWeddingRing always opens at position 0 of the wedding-ring column.
    /// </summary>
    [SerializeField] private ItemBagBadge m_ItemBagWeddingRing;
    /// <summary>
    /// Currency labels: this one shows RoleAttr.Pt, m_GCoinLabel shows Money and m_MBindLabel shows
    /// PtBind; InitItemBag fills them and the refresh handlers update them.
    /// </summary>
    [SerializeField] private UILabel m_MCoinLabel;
    [SerializeField] private UILabel m_GCoinLabel;
    [SerializeField] private UILabel m_MBindLabel;
    [SerializeField] private PlayerScrutinizeControl m_ScrutinizeControl;
    /// <summary>
    /// Shown by Update, checked at most every half second, while the fitted outfit differs from
    /// what is actually equipped.
    /// </summary>
    [SerializeField] private GameObject m_SaveEffect;
    [SerializeField] private ItemBag_ClothGroup m_ClothGrop;
    [SerializeField] private Transform m_NewGuideColthDock;
    [SerializeField] private Transform m_NewGuideColthDockTL;
    [SerializeField] private Transform m_NewGuideColthDockBR;
    [SerializeField] private Transform m_NewGuideCloseDock;
    [SerializeField] private Transform m_NewGuideCloseDockTL;
    [SerializeField] private Transform m_NewGuideCloseDockBR;
    /// <summary>
    /// Quantity picker that UseItem opens when more than one unit can be used at once.
    /// </summary>
    [SerializeField] private ItemBagMutipleUse m_MutipleUse;
    [SerializeField] private ClothEffect_ItemBagDetailCtrl m_EffectEquipDetailCtrl;
    /// <summary>
    /// Shows the "used/total" badge text built by RefreshBadgeCount.
    /// </summary>
    [SerializeField] private UILabel m_LblBadgeCount;
    /// <summary>
    /// Refreshed on every frame in Update.
    /// </summary>
    [SerializeField] private UIDragPanelDirectionCtrl m_FilterDirectionCtrl;
    [SerializeField] private Camera m_SecondCamera;
    [SerializeField] private UILabel m_LabelStoreCount;
    /// <summary>
    /// Bag-only widgets; SetSecondUIState shows them only in the Bag category while arrange mode is
    /// off.
    /// </summary>
    [SerializeField] private GameObject[] m_ItemContentArray;
    /// <summary>
    /// Shown only in the Store category.
    /// </summary>
    [SerializeField] private GameObject m_StoargeContent;
    /// <summary>
    /// Follows mInArrange through SetSecondUIState.
    /// </summary>
    [SerializeField] private GameObject m_ArrangeContent;
    /// <summary>
    /// Each zone switches its own objects on when the category given to SetCategory matches its
    /// own.
    /// </summary>
    [SerializeField] private ZoneArea[] m_ArrayZones;
    [SerializeField] private UIImageButton m_BtnSwitch;
    [SerializeField] private Glob_HelpCtrl m_HelpCtrl;
    [SerializeField] private ArrangeAni m_ArrangeAni;
    /// <summary>
    /// SetSecondUIState drops their outline while arranging and restores it afterwards.
    /// </summary>
    [SerializeField] private UILabel[] m_SwitchLabels;
    [SerializeField] private ItemBagGuide m_ItemBagGuide;
    [SerializeField] private GameObject m_BtnHandbook;
    [SerializeField] private GameObject m_BtnReturn;
    /// <summary>
    /// Active exactly while mArrangeItemList holds at least one item (ShowArrangeEffect).
    /// </summary>
    [SerializeField] private GameObject m_ArrangeEffect;
    /// <summary>
    /// Played from its start by InitItemBag once the new-player guide is complete; hidden while the
    /// guide is still running.
    /// </summary>
    [SerializeField] private TweenAlpha m_TweenTips;
    [SerializeField] private CreatePrefab m_PrefabSearchUI;
    [SerializeField] private NewGuideMgr m_NewGuideMgr;
    [SerializeField] private FullScreen_FullShowPlayer m_FullShow;
    /// <summary>
    /// Seconds a press on an item must last before Update enters arrange mode; with 0.7, a press
    /// made at Time.time 10.0 triggers on the first frame after 10.7.
    /// </summary>
    [SerializeField] float mEnterLongPressTime = 0.7f;

    //------------------------添加切换排序按钮-----------------------------
    [SerializeField] private PlayMakerFSM m_FSMBtnChangeSort;
    [SerializeField] private BoxCollider m_BoxColliderSort = null;
    [SerializeField] private UISprite m_arrowSortPrice;
    [SerializeField] private UILabel m_txtSortName;
    /// <summary>
    /// Sort label positions that _RefreshBtn_SortPrice reads: 0 default, 1 time up, 2 time down, 3
    /// fashion up, 4 fashion down, so the array needs at least five entries.
    /// </summary>
    [SerializeField] private Vector3[] labelPosList;
    /// <summary>
    /// Tracks whether the sort button group is open; OnClick_ChangeSort toggles it and HideSortBtn
    /// clears it.
    /// </summary>
    bool m_isSortChangeBtnGroupShow = false;
    /// <summary>
    /// Current sort order; only SortState reads or writes it.
    /// </summary>
    private ItemBagSortType s_SortState;
    //---------------------------------------------------------------------

    string m_ShowEvent = "OnClick_Show";
    string m_HideEvent = "OnClick_Hide";
    private PlayerBase m_OwnerPlayer;
    private AllPlayBase m_AllplayBase;
    /// <summary>
    /// Holds the clothes tried on the preview character; created once and reused across shows
    /// through PrepareFitting.
    /// </summary>
    private ItemBagFitting m_ItemBagFitting = new ItemBagFitting();
    /// <summary>
    /// Time in seconds since the last save-effect check; Update resets it after each check.
    /// </summary>
    private float m_fIntervalSaveEffect;
    /// <summary>
    /// Set by ExitItemBag after it has reverted the fitting, so that OnHideWnd does not revert a
    /// second time.
    /// </summary>
    private bool m_bHasRevert = false;
    /// <summary>
    /// Move type the player had before _InitWnd forced the default; OnHideWnd puts it back.
    /// </summary>
    private PlayerMoveType m_LastPlayerMoveType;

    /// <summary>
    /// Decides which grid receives filter, search, sort and refresh calls, and which texts the move
    /// and storage messages show.
    /// </summary>
    private ItemBagCategory mCategory;
    /// <summary>
    /// Items picked in arrange mode and waiting for the move request; cleared after a successful
    /// move, after an empty finish and when arrange mode is left.
    /// </summary>
    private List<CItemBase> mArrangeItemList = new List<CItemBase>();
    /// <summary>
    /// Backing field of InArrange; InitItemBag writes it directly, which skips the setter's UI
    /// refresh.
    /// </summary>
    private bool mInArrange = false;
    /// <summary>
    /// True between a press on an item and its release or a drag; Update uses it together with
    /// mPressTime to detect a long press.
    /// </summary>
    private bool mInPressItem = false;
    private float mPressTime = 0;
    /// <summary>
    /// One-shot flag set by OnAddStorageSuccess and read and cleared by AddStorageCapacity.
    /// </summary>
    private bool mAddStorageCapacity;
    /// <summary>
    /// Category that was showing when the last move succeeded; NeedArrange answers false for it.
    /// </summary>
    private ItemBagCategory mDestCategory;
    /// <summary>
    /// Destination positions reported by successful moves; they pile up across moves until
    /// ClearDestInfo empties the list.
    /// </summary>
    private List<MoveItemInfo> mListDestInfo = new List<MoveItemInfo>();
    /// <summary>
    /// Last filter given to ResetFilter; RefreshCurrentGrid and OnBatchRefreshItem apply it again.
    /// </summary>
    private ItemBagFilter mCurrentFilter;
    /// <summary>
    /// Number of occupied storage slots, counted by UpdateStorageInfo and used for the capacity
    /// checks on moves.
    /// </summary>
    private int mStorageUseCount;
    /// <summary>
    /// Handles the curtain around the preview character: prepared in PrepareCurtain and hidden
    /// again in OnHideWnd.
    /// </summary>
    private PlayerCurtainMgr mPlayerCurtain = new PlayerCurtainMgr();
    private SearchUI m_SearchUI;

    /// <summary>
    /// The byte values matter only for comparison; ZoneArea also stores one of them in serialized
    /// data.
    /// </summary>
    public enum ItemBagCategory : byte
    {
        Bag = 0,
        Store = 1,
    }

    public override UIFlag UIID
    {
        get { return UIFlag.ui_itembag; }
    }

    /// <summary>
    /// Tells the search UI whether it is searching the bag or the storage, following mCategory.
    /// </summary>
    public ESerchUIUseAddress SerchUIUseAddress
    {
        get
        {
            if (mCategory == ItemBagCategory.Bag)
                return ESerchUIUseAddress.ItemBag;
            else
                return ESerchUIUseAddress.ItemBagStore;
        }
    }

    /// <summary>
    /// Setting this only stores the order; callers follow it with _RefreshBtn_SortPrice and a
    /// ResetFilter so the grid and the button show the new order.
    /// </summary>
    public ItemBagSortType SortState
    {
        get { return s_SortState; }
        set { s_SortState = value; }
    }

    public ItemBagFitting Fitting
    {
        get { return m_ItemBagFitting; }
    }

    public ClothEffect_ItemBagDetailCtrl EffectEquipDetailCtrl
    {
        get { return m_EffectEquipDetailCtrl; }
    }

    public Camera MainCamera
    {
        get { return m_MainCamera; }
    }

    /// <summary>
    /// Reset to 0 on every show or refresh in _InitWnd.
    /// </summary>
    public uint ClothEffectChoosedItem
    {
        get;
        private set;
    }

    /// <summary>
    /// Assigning this property also updates the secondary widgets and the grid state for the
    /// current category, so prefer it to writing mInArrange.
    /// </summary>
    public bool InArrange
    {
        get
        {
            return mInArrange;
        }
        set
        {
            mInArrange = value;
            SetSecondUIState(mCategory, mInArrange);
            RefershGridState();
        }
    }

    public ItemBagGuide BagGuide
    {
        get { return m_ItemBagGuide; }
    }

    /// <summary>
    /// An empty or null name leaves hasResult false, so the "nothing found" tip appears without
    /// touching any grid. Otherwise the result check runs before the grid is reset to the matches.
    /// </summary>
    public void OnSearchName(string itemName)
    {
        bool hasResult = false;
        if (!string.IsNullOrEmpty(itemName))
        {
            if (mCategory == ItemBagCategory.Bag)
            {
                hasResult = m_ItemBagGrid.HasSearchResult(itemName);
                m_ItemBagGrid.ResetByName(itemName);
            }
            else
            {
                hasResult = m_StoreGrid.HasSearchResult(itemName);
                m_StoreGrid.ResetByName(itemName);
            }
        }

        if (!hasResult)
        {
            string tips = SystemTips.GetTipsContent("Goods_SearchGoods_Null");
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    /// <summary>
    /// Unlike name search, this always resets the active grid, even when nothing matches.
    /// </summary>
    public void OnSearchAttribute(EItemSearchFilter filter, byte nAttr)
    {
        ItemBagFilter itemFilter = GetItemBagFitler(filter);
        bool hasResult = false;
        if (mCategory == ItemBagCategory.Bag)
        {
            hasResult = m_ItemBagGrid.HasSearchAttrResult(itemFilter, nAttr);
            m_ItemBagGrid.ResetByAttribute(itemFilter, nAttr);
        }
        else
        {
            hasResult = m_StoreGrid.HasSearchAttrResult(itemFilter, nAttr);
            m_StoreGrid.ResetByAttribute(itemFilter, nAttr);
        }

        if (!hasResult)
        {
            string tips = SystemTips.GetTipsContent("Goods_SearchGoods_Null");
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    /// <summary>
    /// Seven filters are offered to the search UI; PROPS, BADGE and WEDDINGRING have mappings in
    /// GetItemBagFitler but are not in this list.
    /// </summary>
    public List<EItemSearchFilter> GetFilterList()
    {
        return new List<EItemSearchFilter> {
            EItemSearchFilter.HAIR,
            EItemSearchFilter.JACKET,
            EItemSearchFilter.PANT,
            EItemSearchFilter.SHOES,
            EItemSearchFilter.OTHER,
            EItemSearchFilter.HANDWING,
            EItemSearchFilter.TATTOO,
        };
    }

    /// <summary>
    /// Maps a search filter to the matching bag filter one to one; any value not listed falls back
    /// to ALL and writes a log line.
    /// </summary>
    private ItemBagFilter GetItemBagFitler(EItemSearchFilter filter)
    {
        ItemBagFilter itemFilter = ItemBagFilter.OTHER;
        switch (filter)
        {
            case EItemSearchFilter.HAIR:
                itemFilter = ItemBagFilter.HAIR;
                break;
            case EItemSearchFilter.JACKET:
                itemFilter = ItemBagFilter.JACKET;
                break;
            case EItemSearchFilter.PANT:
                itemFilter = ItemBagFilter.PANT;
                break;
            case EItemSearchFilter.SHOES:
                itemFilter = ItemBagFilter.SHOES;
                break;
            case EItemSearchFilter.PROPS:
                itemFilter = ItemBagFilter.PROPS;
                break;
            case EItemSearchFilter.BADGE:
                itemFilter = ItemBagFilter.BADGE;
                break;
            case EItemSearchFilter.HANDWING:
                itemFilter = ItemBagFilter.HANDWING;
                break;
            case EItemSearchFilter.WEDDINGRING:
                itemFilter = ItemBagFilter.WEDDINGRING;
                break;
            case EItemSearchFilter.OTHER:
                itemFilter = ItemBagFilter.OTHER;
                break;
            case EItemSearchFilter.TATTOO:
                itemFilter = ItemBagFilter.TATTOO;
                break;
            default:
                itemFilter = ItemBagFilter.ALL;
                Debug.Log("On Choose Item Filter Error!");
                break;
        }
        return itemFilter;
    }

    void Start()
    {
        RegisterMsg();
    }

    /// <summary>
    /// Every server message this window reacts to gets its handler here, in Start, which Unity
    /// calls once for the component.
    /// </summary>
    void RegisterMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPt, OnRefreshPt);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPtBind, OnRefreshPtBind);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshMoney, OnRefreshMoney);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, OnRefreshItem);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BatchRefreshItem, OnBatchRefreshItem);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ItemColumn, OnRefreshItemColumn);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeEquipItemFail, OnChangeEquipItemFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshTransformID, OnRefreshTransformID);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCoolDown, OnGetCoolDown);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCoolDown, OnUpdateCoolDown);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddStorageFail, OnAddStorageFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddStorageSuccess, OnAddStorageSuccess);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MoveItemFail, OnMoveItemFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MoveItemSuccess, OnMoveItemSuccess);
    }

    public override void OnShowWnd(WndData wndData)
    {
        _InitWnd();
    }

    public override void OnRefreshWnd()
    {
        _InitWnd();
    }

    /// <summary>
    /// The download listener is added on enable and removed in OnDisable, so it stays paired across
    /// activations.
    /// </summary>
    protected override void OnEnable()
    {
        Messenger<object>.AddListener("DOWNROLERES_END", OnDownLoadClothEnd);
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        Messenger<object>.RemoveListener("DOWNROLERES_END", OnDownLoadClothEnd);

        base.OnDisable();
    }

    /// <summary>
    /// When role resources finish downloading while the full-screen preview is open, OnClickFull
    /// runs again and shows the player once more.
    /// </summary>
    private void OnDownLoadClothEnd(object arg1)
    {
        if (m_FullShow != null && m_FullShow.gameObject.activeSelf)
        {
            OnClickFull();
        }
    }

    /// <summary>
    /// Runs on every show and refresh. The Messenger listeners added here are removed in OnHideWnd,
    /// and the order matters: the player has to be captured before the camera, the curtain and
    /// InitItemBag use it.
    /// </summary>
    void _InitWnd()
    {
        ClothEffectChoosedItem = 0;

        //墨色引导
        if (m_NewGuideMgr != null)
        {
            m_NewGuideMgr.AddHideGuideDialogListener();
        }
        if (m_FullShow != null)
        {
            m_FullShow.Init();
        }

        Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger<ItemBagGuide.ItemBagGuideStep>.AddListener("ItemBagShowGuide", ShowBagGuide);

        // 获取自己的信息
        m_OwnerPlayer = CommonLogicData.MainPlayer;
        // This wrapper is what the scrutinize control and the full-screen preview receive.
        m_AllplayBase = new AllPlayBase(m_OwnerPlayer, null);

        mPlayerCurtain.Init(m_OwnerPlayer, GameLayer.Curtain);

        if (m_OwnerPlayer != null)
        {
            // The move type in use is saved before the default is forced, so that OnHideWnd can
            // restore it.
            m_LastPlayerMoveType = m_OwnerPlayer.PlayerMoveType;
            m_OwnerPlayer.PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;
            m_OwnerPlayer.ShowVehicle(false);
            // Only called with a player present, since SetMainCamera uses m_OwnerPlayer without a
            // check.
            SetMainCamera();
        }

        // Opening from a room marks HasInEquip and tells the server the player is equipping. Fairy
        // rooms send a role-state change with the Equip state, other rooms send InEquip, and
        // ExitItemBag sends the matching message on the way out.
        if (PreWndID == UIFlag.ui_room && CSceneBehaviour.Current != null)
        {
            RoomScene scene = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();

            if (scene != null)
            {
                RoomData.HasInEquip = true;
                if (RoomData.RoomType == CreateRoomType.Fairy)
                {
                    GameMsg_C2S_NewChangeRoleRoomState sendMsg = new GameMsg_C2S_NewChangeRoleRoomState();
                    sendMsg.m_nRoomType = (byte)RoomData.RoomType;
                    sendMsg.m_nRoleRoomState = (byte)RoleRoomState.Equip;
                    NetworkMgr.SendMsg(sendMsg);
                }
                else
                {
                    GameMsg_C2S_InEquip inEquip = new GameMsg_C2S_InEquip();
                    inEquip.m_nRoomType = (byte)RoomData.RoomType;
                    NetworkMgr.SendMsg(inEquip);
                }
            }
        }
        else if (PreWndID == UIFlag.ui_amusementroom)
        {
            AmusementMgr.RequestStopPose();
        }

        // The revert flag is cleared on each show, so OnHideWnd reverts the fitting unless
        // ExitItemBag has already done so.
        m_bHasRevert = false;
        m_ClothGrop.InitCurrentGroup();
        InitItemBag();
        m_MutipleUse.gameObject.SetActive(false);
        m_EffectEquipDetailCtrl.Hide();
        // The curtain runs as a coroutine; ReadyShow is set only once it finishes.
        StartCoroutine(PrepareCurtain());
    }

    /// <summary>
    /// Collects the player's "_ShowTime" PlayMaker FSMs for the show area. The fitted wing, if any,
    /// selects the move state through its animation info, and a missing wing or missing info gives
    /// 0. The UI role camera is destroyed before the hand-off, and SetMainCamera is passed as the
    /// callback that rebuilds it.
    /// </summary>
    private void OnClickFull()
    {
        if (m_OwnerPlayer != null)
        {
            PlayMakerFSM[] fsmc = m_OwnerPlayer.GetComponentsInChildren<PlayMakerFSM>();
            List<PlayMakerFSM> list = new List<PlayMakerFSM>();

            GlobalFunc.CollectPlayMaker(fsmc, list, "_ShowTime");

            //在此赋值"preView" to fullShowPlayer
            PrideLor.Client.Logic.PreView.PreViewData.IsOpenPreView = true;

            // Stays 0 when no wing is fitted or the wing entry is null.
            uint itemID = 0;
            if (m_ItemBagFitting.FittingCloths.ContainsKey(ItemCloth_Type.ItemCloth_Type_Wing))
            {
                CEquipItem item = null;
                item = m_ItemBagFitting.FittingCloths[ItemCloth_Type.ItemCloth_Type_Wing];
                if (item != null)
                {
                    itemID = item.m_ItemInfo.m_nType;
                }
            }

            CItemAniInfo itemInfo = new CItemAniInfo();
            itemInfo = ItemDataMgr.GetItemAniInfoByID(itemID);
            byte moveState = 0;

            if (itemInfo != null)
            {
                moveState = itemInfo.m_MoveState;
            }
            else
            {
                moveState = 0;
            }

            m_OwnerPlayer.DestroyUIRoleCamera();
            m_FullShow.ShowPlayer(m_AllplayBase, SetMainCamera, PlayerStyleType.World, moveState); 
            m_FullShow.InitShowTimeArea(list);
        }
    }

    /// <summary>
    /// Builds the role camera over the area between the two corner transforms and points the
    /// scrutinize control at the player; it also serves as the callback when the full-screen
    /// preview closes.
    /// </summary>
    private void SetMainCamera()
    {
        m_OwnerPlayer.CreateUIRoleCamera(m_PlayerTL.position, m_PlayerBR.position,
            m_MainCamera, new CameraLevel(CameraLevel.UIPlayer));

        m_ScrutinizeControl.TargetPlayer = m_AllplayBase;
    }

    /// <summary>
    /// Advances the curtain iterator by one step per frame, so the player is shown only after the
    /// whole preparation has run.
    /// </summary>
    private IEnumerator PrepareCurtain()
    {
        var itor = mPlayerCurtain.PrepareCurtain();
        while (itor.MoveNext())
            yield return null;
        // 可以显示玩家
        ReadyShow = true;
    }

    public override void OnHideWnd()
    {
        // 人物恢复透明.在关闭UI之前
        mPlayerCurtain.OnHide();

        // Restores the move type saved when the window was shown.
        if (m_OwnerPlayer != null)
        {
            m_OwnerPlayer.PlayerMoveType = m_LastPlayerMoveType;
        }
        RoomData.HasInEquip = false;

        // Runs on the shared MainCoroutine runner rather than on this component, so the revert
        // does not depend on this window's object staying active.
        if (!m_bHasRevert && m_OwnerPlayer != null)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(m_ItemBagFitting.RevertFitting(true));
        }

        if (m_OwnerPlayer != null)
        {
            m_OwnerPlayer.ShowVehicle(true);
            m_OwnerPlayer.DestroyUIRoleCamera();
        }

        //移除墨色的监听
        if (m_NewGuideMgr != null)
        {
            m_NewGuideMgr.RemoveHideGuideDialogListener();
        }

        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger<ItemBagGuide.ItemBagGuideStep>.RemoveListener("ItemBagShowGuide", ShowBagGuide);

        m_EffectEquipDetailCtrl.Hide();
        // Textures of the wedding-ring slot and of every non-null badge slot are released on hide.
        m_ItemBagWeddingRing.ReleaseTexture();
        for (int i = 0; i < m_ItemBagBadge.Length; ++i)
        {
            ItemBagBadge badge = m_ItemBagBadge[i];
            if (badge != null)
            {
                badge.ReleaseTexture();
            }
        }

        // New-item marks and the search caches are cleared before the base class hides the window.
        ItemBagData.mItemBagNewItem.Delete();
        ClearSearchData();
        base.OnHideWnd();
    }

    // 试穿装备
    public void ClothTryOn(CEquipItem clothItem)
    {
        RefreshGrid(clothItem);
    }

    /// <summary>
    /// Updates the state of the one slot showing this item after a try-on or try-off; null is
    /// ignored.
    /// </summary>
    public void RefreshGrid(CItemBase itemBase)
    {
        if (itemBase != null)
        {
            m_ItemBagGrid.RefreshState(itemBase);
        }
    }

    // 试脱装备
    public void ClothTryOff(CEquipItem clothItem)
    {
        RefreshGrid(clothItem);
    }

    /// <summary>
    /// This parameterless overload resets the sort to the default, updates the sort button and
    /// forces a full rebuild with the ALL filter.
    /// </summary>
    private void RefreshGrid()
    {
        SortState = ItemBagSortType.SortType_Begin;
        _RefreshBtn_SortPrice();
        ResetFilter(ItemBagFilter.ALL, true);
    }

    void OnRefreshPt(GameMsgBase msg)
    {
        PrideLor.Client.Network.Item.GameMsg_S2C_RefreshPt msgRefreshPt = msg as PrideLor.Client.Network.Item.GameMsg_S2C_RefreshPt;

        if (null != msgRefreshPt)
        {
            m_MCoinLabel.text = msgRefreshPt.nPt.ToString();
        }
    }

    /// <summary>
    /// The bound coin value comes from RoleAttr and not from the message, so the attribute has to
    /// be updated before this handler runs.
    /// </summary>
    void OnRefreshPtBind(GameMsgBase bMsg)
    {
        if (m_OwnerPlayer != null)
        {
            PlayerAttr attr = m_OwnerPlayer.RoleAttr;
            if (attr != null)
            {
                m_MBindLabel.text = attr.PtBind.ToString();
            }
            else
            {
                Debug.LogError("Refresh itemBag's bind MB failed. RoleAttr can not be null");
            }
        }
        else
        {
            Debug.LogError("Refresh itemBag's bind MB failed. OwnPlayer can not be null");
        }
    }

    void OnRefreshMoney(GameMsgBase msg)
    {
        PrideLor.Client.Network.Item.GameMsg_S2C_RefreshMoney msgRefreshMoney = msg as PrideLor.Client.Network.Item.GameMsg_S2C_RefreshMoney;

        if (null != msgRefreshMoney)
        {
            m_GCoinLabel.text = msgRefreshMoney.nMoney.ToString();
        }
    }

    /// <summary>
    /// For each item in the message, the column decides the side effect: badge and wedding ring
    /// refresh their slots, storage refreshes the store page when it is showing, and cloth updates
    /// the fitting. The bag grid is then asked whether the change needs a page refresh, and cloth
    /// items not yet covered are checked against the current page. The bag page refreshes only when
    /// the Bag category is showing.
    /// </summary>
    void OnRefreshItem(GameMsgBase msg)
    {
        PrideLor.Client.Network.Item.GameMsg_S2C_RefreshItem msgRefresh = msg as PrideLor.Client.Network.Item.GameMsg_S2C_RefreshItem;
        if (msgRefresh != null)
        {
            bool isNeedRefresh = false;
            bool isOnCurPage = false;
            foreach (KeyValuePair<ushort, CItemBase> item in msgRefresh.nDicItems)
            {
                // The column comes from the message and not from the item, so the badge or ring
                // refresh runs once for each item in the message.
                if (msgRefresh.nColumn == (ushort)Item_Column.ItemPlayerColumn_Badge)
                {
                    RefreshBadge();
                }
                else if (msgRefresh.nColumn == (ushort)Item_Column.ItemPlayerColumn_WeddingRing)
                {
                    RefreshWeddingRing();
                }
                else if (msgRefresh.nColumn == (ushort)Item_Column.ItemBagColumn_Storage)
                {
                    if (mCategory == ItemBagCategory.Store)
                    {
                        m_StoreGrid.RefreshPage();
                    }
                }
                else if (msgRefresh.nColumn == (ushort)Item_Column.ItemBagColumn_Cloth)
                {
                    m_ItemBagFitting.RefreshCloth((Item_Column)msgRefresh.nColumn, item.Key);
                }

                bool isNeed = m_ItemBagGrid.CheckIsNeedRefresh((Item_Column)msgRefresh.nColumn, item.Value);
                if (isNeed && !isNeedRefresh)
                {
                    isNeedRefresh = true;
                }

                // Once any item needs a refresh this check stops; isOnCurPage holds the result of
                // the most recently checked cloth item.
                if (!isNeedRefresh && msgRefresh.nColumn == (ushort)Item_Column.ItemBagColumn_Cloth)
                {
                    isOnCurPage = m_ItemBagGrid.CheckItemOnCurrentPage(item.Value.ItemInfo.m_nType);
                }
            }

            if (isNeedRefresh || isOnCurPage)
            {
                if (mCategory == ItemBagCategory.Bag)
                {
                    m_ItemBagGrid.RefreshPage();
                }
            }
        }
    }

    /// <summary>
    /// Collects the distinct columns touched by the batch, and each cloth entry updates the fitting
    /// at its index. Each column is then handled once: three entries in cloth, cloth and badge give
    /// the list {cloth, badge}, so RefreshBadge runs once. With the ALL filter in Bag, the filter
    /// is applied again without force before the page refresh.
    /// </summary>
    void OnBatchRefreshItem(GameMsgBase msg)
    {
        PrideLor.Client.Network.Item.GameMsg_S2C_BatchRefreshItem msgRefresh = msg as PrideLor.Client.Network.Item.GameMsg_S2C_BatchRefreshItem;
        if (msgRefresh != null)
        {
            List<ushort> list = new List<ushort>();
            // The loop runs up to m_nCount from the message, and null entries are skipped.
            for (int i = 0; i < msgRefresh.m_nCount; i++)
            {
                RefreshItemInfo item = msgRefresh.m_ListRefreshItemInfo[i];
                if (item != null)
                {
                    if (!list.Contains(item.m_nColumn))
                    {
                        list.Add(item.m_nColumn);
                    }

                    if ( item.m_nColumn == (ushort)Item_Column.ItemBagColumn_Cloth)
                    {
                        m_ItemBagFitting.RefreshCloth((Item_Column)item.m_nColumn, item.m_nIndex);
                    }
                }
            }

            if (list.Count > 0)
            {
                bool isNeedRefresh = false;
                
                for (int i = 0; i < list.Count; i++)
                {
                    ushort columnType = list[i];
                    if (columnType == (ushort)Item_Column.ItemPlayerColumn_Badge)
                    {
                        RefreshBadge();
                    }
                    else if (columnType == (ushort)Item_Column.ItemPlayerColumn_WeddingRing)
                    {
                        RefreshWeddingRing();
                    }

                    // No single item is available here, so the grid decides from the column alone.
                    bool isNeed = m_ItemBagGrid.CheckIsNeedRefresh((Item_Column)columnType, null);
                    if (isNeed && !isNeedRefresh)
                    {
                        isNeedRefresh = true;
                    }
                }

                if (isNeedRefresh)
                {
                    if (mCategory == ItemBagCategory.Bag)
                    {
                        if (mCurrentFilter == ItemBagFilter.ALL)
                        {
                            ResetFilter(ItemBagFilter.ALL, false);
                        }

                        m_ItemBagGrid.RefreshPage();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reply to RequestExtend: a success on the badge column opens the newly allowed slots, and a
    /// failure shows the tip whose key comes in szError.
    /// </summary>
    void OnRefreshItemColumn(GameMsgBase msg)
    {
        PrideLor.Client.Network.Item.GameMsg_S2C_ItemColumn msgRefresh = msg as PrideLor.Client.Network.Item.GameMsg_S2C_ItemColumn;
        if (msgRefresh != null)
        {
            if (msgRefresh.nResult == (byte)EResultCode_Change.RC_Succse)
            {
                if (msgRefresh.nColumn == (ushort)Item_Column.ItemPlayerColumn_Badge)
                {
                    BadgeExtended();
                }
            }
            else
            {
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(msgRefresh.szError));
            }
        }
    }

    /// <summary>
    /// Clicking an open slot that holds a badge sends a use request for it. A closed slot between
    /// PreJuniorBadge and PreSeniorBadge, which depends on the enum order, asks for the slot to be
    /// extended when the player owns the matching item; otherwise it offers to buy that item, using
    /// a tip key chosen by slot position.
    /// </summary>
    private void OnBadgeClick(GameObject badgeObj)
    {
        ItemBagBadge badge = badgeObj.GetComponent<ItemBagBadge>();
        if (badge != null)
        {
            if (badge.IsOpen)
            {
                if (badge.BadgeItem != null)
                {
                    RequestUseItem((Item_Column)badge.BadgeItem.m_nColumn, badge.BadgeItem.m_nIndex);
                }
            }
            else
            {
                if (badge.BadgePos >= (ushort)EBadgeInit.PreJuniorBadge
                        && badge.BadgePos <= (ushort)EBadgeInit.PreSeniorBadge)
                {
                    if (this.CheckExtendItem(badge.BadgePos))
                    {
                        RequestExtend(Item_Column.ItemPlayerColumn_Badge, badge.BadgePos);
                    }
                    else
                    {
                        uint typeId = this.GetBadgeItemType(badge.BadgePos);
                        CItemInfo itemInfo = ItemDataMgr.GetByID(typeId);
                        if (itemInfo != null)
                        {
                            string tips = string.Empty;
                            if (badge.BadgePos == (ushort)EBadgeInit.PreJuniorBadge)
                            {
                                tips = SystemTips.GetTipsContent("ItemBag_BadgeActiveNeedJunior", new string[] { string.Empty, itemInfo.m_strName });
                            }
                            else if (badge.BadgePos == (ushort)EBadgeInit.PreNormalBadge)
                            {
                                tips = SystemTips.GetTipsContent("ItemBag_BadgeActiveNeedNormal", new string[] { string.Empty, itemInfo.m_strName });
                            }
                            else if (badge.BadgePos == (ushort)EBadgeInit.PreSeniorBadge)
                            {
                                tips = SystemTips.GetTipsContent("ItemBag_BadgeActiveNeedSenior", new string[] { string.Empty, itemInfo.m_strName });
                            }

                            // The item type is passed as the callback argument, and OnGotoMallCart
                            // unboxes it as uint.
                            TipsBoxMgr.ShowYesNoTipsBox(tips, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, typeId);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The argument has to be a boxed uint; any other type makes the cast throw.
    /// </summary>
    void OnGotoMallCart(object idObj)
    {
        uint gotoId = (uint)idObj;
        CartControl.CallMallCart(CartControl.CartType.Consume, new List<uint> { gotoId });
    }

    void OnDownPackageCallBk()
    {
        PAutoUpdateLogic.DownloadPackage();
    }

    /// <summary>
    /// Chooses the use flow by item kind. Items needing a trigger item can be used as many times as
    /// min(trigger items, items), so 3 keys and 5 boxes cap the picker at 3, and 0 names the
    /// missing trigger item. Child items depend on the Child function switch. Other items open the
    /// picker when more than one unit is owned and the item is not skin candy; otherwise the player
    /// confirms a single use.
    /// </summary>
    void UseItem(string tips, CItemBase itemBase)
    {
        if (null == itemBase)
        {
            Debug.Log("Use Item Error: itemBase is null");
            return;
        }

        if (itemBase.ItemInfo.IsTriggerExpandable())
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            uint keyCount = mainPlayer.RoleItem.GetAllItemTotalCount(itemBase.ItemInfo.m_nTriggerType);
            uint propCount = mainPlayer.RoleItem.GetAllItemTotalCount(itemBase.ItemInfo.m_nType);
            keyCount = Math.Min(keyCount, propCount);

            if (keyCount > 0)
            {
                string multiUseTips = SystemTips.GetTipsContent("ItemBagUseItem_UseKeys", new string[] { string.Empty, keyCount.ToString(), itemBase.ItemInfo.m_strName });
                m_MutipleUse.gameObject.SetActive(true);
                m_MutipleUse.InitData(tips, (int)keyCount, itemBase, multiUseTips);
            }
            else
            {
                CItemInfo info = ItemDataMgr.GetByID(itemBase.ItemInfo.m_nTriggerType);
                if (info != null)
                {
                    string buyKeyTips = SystemTips.GetTipsContent("ItemBagUseItem_NoKeys", new string[] { string.Empty, info.m_strName });
                    TipsBoxMgr.ShowOKTipsBox(buyKeyTips);
                }
            }
        }
        else if (itemBase.ItemInfo.IsHorseRaceLamp())
        {
            UIMgr.ShowUISync(UIFlag.ui_horseracelamp, itemBase);
        }
        else if (itemBase.ItemInfo.IsChildProps())
        {
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Child))
            {
                TipsBoxMgr.ShowYesNoTipsBox(tips, ConfirmUseGetChildItem, itemBase);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ChildUse_Not_Open"));
            }
        }
        else if (itemBase.ItemInfo.IsTransformExpandable())
        {
            TipsBoxMgr.ShowYesNoTipsBox(tips, ConfirmUseItem, itemBase);
        }
        else
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                uint propCount = player.RoleItem.GetAllItemTotalCount(itemBase.ItemInfo.m_nType);
                if (propCount > 1 && !itemBase.ItemInfo.IsSkinCandy())
                {
                    m_MutipleUse.gameObject.SetActive(true);
                    m_MutipleUse.InitData(tips, (int)propCount, itemBase);
                }
                else
                {
                    TipsBoxMgr.ShowYesNoTipsBox(tips, ConfirmUseItem, itemBase);
                }
            }
            else
            {
                Debug.LogError("ItemBagControl UseItem, PlayerBase can not be null.");
            }
        }
    }

    /// <summary>
    /// The category buttons below all go through ResetFilterAndSort without forcing; the rebuild is
    /// forced only when a non-default sort has to be reset.
    /// </summary>
    void OnClickAll()
    {
        ResetFilterAndSort(ItemBagFilter.ALL, false);
    }

    void OnClickHairstyle()
    {
        ResetFilterAndSort(ItemBagFilter.HAIR, false);
    }

    void OnClickJacket()
    {
        ResetFilterAndSort(ItemBagFilter.JACKET, false);
    }

    void OnClickTrousers()
    {
        ResetFilterAndSort(ItemBagFilter.PANT, false);
    }

    void OnClickShoes()
    {
        ResetFilterAndSort(ItemBagFilter.SHOES, false);
    }

    void OnClickTattoo()
    {
        ResetFilterAndSort(ItemBagFilter.TATTOO, false);
    }

    void OnClickProps()
    {
        ResetFilterAndSort(ItemBagFilter.PROPS, false);
    }

    void OnClickBadge()
    {
        ResetFilterAndSort(ItemBagFilter.BADGE, false);
    }

    void OnClickHandWing()
    {
        ResetFilterAndSort(ItemBagFilter.HANDWING, false);
    }

    void OnClickOther()
    {
        ResetFilterAndSort(ItemBagFilter.OTHER, false);
    }

    void OnClickBadgeRing()
    {
        ResetFilterAndSort(ItemBagFilter.WEDDINGRING, false);
    }

    void OnClickVehicle()
    {
        ResetFilterAndSort(ItemBagFilter.VEHICLE, false);
    }

    /// <summary>
    /// Builds one row per cloth type, row[type] = {column, index}, with {-1, -1} meaning no change.
    /// A slot holding a different fitted item sends that item's position; an emptied slot of a type
    /// accepted by InUnequipType sends {equip column, type}; anything else is left unchanged. The
    /// request is sent only when at least one row changed.
    /// </summary>
    void OnClickSave(GameObject go)
    {
        Dictionary<ItemCloth_Type, CEquipItem> arFittingEquip = m_ItemBagFitting.FittingCloths;
        PlayerBase player = m_OwnerPlayer;

        bool bNeedChangeEquip = false;
        short[,] arChangeEquip = new short[(ushort)ItemCloth_Type.ItemCloth_Type_Max, 2];
        for (ItemCloth_Type type = ItemCloth_Type.ItemCloth_Type_Hair; type < ItemCloth_Type.ItemCloth_Type_Max; type++)
        {
            // The dictionary indexer throws for a missing key, so the fitting has to hold an entry
            // for every type from Hair up to Max.
            CEquipItem fittingEquip = arFittingEquip[type];
            CEquipItem currentEquip = player.RoleItem.GetCurrentEquip(type);
            if (fittingEquip != currentEquip)
            {
                if (fittingEquip != null)
                {
                    arChangeEquip[(ushort)type, 0] = (short)fittingEquip.m_nColumn;
                    arChangeEquip[(ushort)type, 1] = (short)fittingEquip.m_nIndex;

                    bNeedChangeEquip = true;
                }
                else if (CommonFunc.InUnequipType(type))
                {
                    arChangeEquip[(ushort)type, 0] = (short)Item_Column.ItemEquipColumn;
                    arChangeEquip[(ushort)type, 1] = (short)type;

                    bNeedChangeEquip = true;
                }
                else
                {
                    arChangeEquip[(ushort)type, 0] = -1;
                    arChangeEquip[(ushort)type, 1] = -1;
                }

            }
            else
            {
                arChangeEquip[(ushort)type, 0] = -1;
                arChangeEquip[(ushort)type, 1] = -1;
            }
        }

        if (bNeedChangeEquip)
        {
            RequestChangeEquip(arChangeEquip);
        }
    }

    /// <summary>
    /// Finishes step 1 of the Mishu guide while it is active, then leaves on MainCoroutine, so the
    /// exit continues after this window closes itself.
    /// </summary>
    void OnClickReturn()
    {
        if (IsShowMiShuGuide())
        {
            FinishGuideStep(NewGuideStep.Mishu, 1);
        }
        MainCoroutine.mainCoroutine.StartCoroutine(ExitItemBag());
    }

    /// <summary>
    /// Resets the window to the Bag category with arrange mode off, binds both grids to the
    /// player's items and asks the server to arrange the bag when RoleItem requests it. The storage
    /// capacity is set before RefreshGrid, so the store grid knows its slot count when it is
    /// filtered.
    /// </summary>
    void InitItemBag()
    {
        if (m_OwnerPlayer != null)
        {
            if (m_OwnerPlayer.RoleAttr != null)
            {
                m_MCoinLabel.text = m_OwnerPlayer.RoleAttr.Pt.ToString();
                m_GCoinLabel.text = m_OwnerPlayer.RoleAttr.Money.ToString();
                m_MBindLabel.text = m_OwnerPlayer.RoleAttr.PtBind.ToString();
            }
            mInArrange = false;
            SetCategory(ItemBagCategory.Bag);
            m_SaveEffect.SetActive(false);
            m_ItemBagFitting.PrepareFitting(m_OwnerPlayer, this);
            if (m_OwnerPlayer.RoleItem != null)
            {
                m_ItemBagGrid.SetBagItem(m_OwnerPlayer.RoleItem);
                m_StoreGrid.SetBagItem(m_OwnerPlayer.RoleItem);

                if (m_OwnerPlayer.RoleItem.NeedArrangeItem)
                {
                    GameMsg_C2S_NeedArrangeBagItem gmMsg = new GameMsg_C2S_NeedArrangeBagItem();
                    NetworkMgr.SendMsg(gmMsg);
                }
            }
        }

        m_BtnHandbook.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Handbook));
        mArrangeItemList.Clear();
        m_ArrangeAni.Init();
        InitStorageCapacity();
        UpdateStorageInfo();
        RefreshGrid();
        RefreshBadge();
        RefreshWeddingRing();
        RequestCoolDownData();

        m_HelpCtrl.SetHelp(null, ItemBagData.mBagDescribe);

        if (!NewGuideData.m_GuideStepComplete)
        {
            m_TweenTips.gameObject.SetActive(false);
        }
        else
        {
            m_TweenTips.Reset();
            m_TweenTips.Play(true);
        }
    }

    /// <summary>
    /// Cooldowns are requested only until they are loaded; the reply reaches OnGetCoolDown, which
    /// refreshes the bag grid.
    /// </summary>
    private void RequestCoolDownData()
    {
        if (!CoolDownData.IsCoolDownDataLoaded)
        {
            GameMsg_C2S_GetCoolDown gmMsg = new GameMsg_C2S_GetCoolDown();
            PrideLor.Client.Network.NetworkMgr.SendMsg(gmMsg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetCoolDown);
        }

    }

    /// <summary>
    /// Steps run in order: revert the fitting, revert the main player, set m_bHasRevert, handle the
    /// room, and close the window last. Because the flag is set before CloseUI, OnHideWnd skips its
    /// own revert. A quit room goes back to the lobby with its quit tips; otherwise, coming from a
    /// room, Fairy rooms report Ready for the host and Wait for others, and other rooms send
    /// OutEquip.
    /// </summary>
    IEnumerator ExitItemBag()
    {
        // 恢复装备
        var itor = m_ItemBagFitting.RevertFitting(true);
        while (itor.MoveNext())
            yield return null;
        // 换装备
        itor = CommonLogicData.UnityLogic.RevertMainPlayer(UIID);
        while (itor.MoveNext())
            yield return null;

        m_bHasRevert = true;

        if (CSceneBehaviour.Current != null)
        {
            RoomScene roomScene = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();

            if (roomScene != null)
            {
                if (RoomData.HasQuit)
                {
                    BackToWorldData dataBTW = new BackToWorldData();
                    dataBTW.m_strTips = RoomData.QuitTips();
                    RoomData.DestroyRoom();

                    itor = CommonLogicData.UnityLogic.BackToWorld(UIFlag.ui_lobby, dataBTW);

                    while (itor.MoveNext())
                        yield return null;
                }
                else if (PreWndID == UIFlag.ui_room)
                {
                    if (RoomData.RoomType == CreateRoomType.Fairy)
                    {
                        RoleRoomState state = RoleRoomState.Wait;
                        GameMsg_C2S_NewChangeRoleRoomState sendMsg = new GameMsg_C2S_NewChangeRoleRoomState();
                        sendMsg.m_nRoomType = (byte)RoomData.RoomType;
                        if (RoomData.IsHost)
                        {
                            state = RoleRoomState.Ready;
                        }

                        sendMsg.m_nRoleRoomState = (byte)state;
                        NetworkMgr.SendMsg(sendMsg);
                    }
                    else
                    {
                        GameMsg_C2S_OutEquip outEquip = new GameMsg_C2S_OutEquip();
                        outEquip.m_nRoomType = (byte)RoomData.RoomType;
                        NetworkMgr.SendMsg(outEquip);
                    }
                }
            }
        }

        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// With 6 slots and BadgeGridNum 4, slots 0–3 open and take the items at badge positions 0–3,
    /// while slots 4–5 stay closed. The player, RoleAttr and RoleItem are used without null checks.
    /// </summary>
    void RefreshBadge()
    {
        for (ushort i = 0; i < m_ItemBagBadge.Length; ++i)
        {
            if (i < m_OwnerPlayer.RoleAttr.BadgeGridNum)
            {
                m_ItemBagBadge[i].SetAsOpen(true, i);
                CEquipItem item = (CEquipItem)m_OwnerPlayer.RoleItem.GetItemByPos(Item_Column.ItemPlayerColumn_Badge, i);
                m_ItemBagBadge[i].InitBadge(item);
            }
            else
            {
                m_ItemBagBadge[i].SetAsOpen(false, i);
            }
        }

        RefreshBadgeCount();
    }

    /// <summary>
    /// Counts the non-null entries of the badge column against BadgeGridNum; a missing part is
    /// logged and leaves its count at 0, so the label reads "0" in that place.
    /// </summary>
    void RefreshBadgeCount()
    {
        int curNum = 0;
        byte totalNum = 0;
        if (m_OwnerPlayer != null)
        {
            PlayerItem roleItem = m_OwnerPlayer.RoleItem;
            if (roleItem != null)
            {
                List<CItemBase> badgelist = roleItem.GetItemList(Item_Column.ItemPlayerColumn_Badge);
                if (badgelist != null)
                {
                    for (int i = 0; i < badgelist.Count; ++i)
                    {
                        if (badgelist[i] != null)
                        {
                            ++curNum;
                        }
                    }
                }
                else
                {
                    Debug.LogError("ItemBagControl.RefreshBadgeCount.badgeList can not be null");
                }
            }
            else
            {
                Debug.LogError("ItemBagControl.RefreshBadgeCount.roleItem can not be null");
            }

            PlayerAttr roleAttr = m_OwnerPlayer.RoleAttr;
            if (roleAttr != null)
            {
                totalNum = roleAttr.BadgeGridNum;
            }
            else
            {
                Debug.LogError("ItemBagControl.RefreshBadgeCount.playerAttr can not be null");
            }
        }
        else
        {
            Debug.LogError("ItemBagControl.RefreshBadgeCount,m_OwnerPlayer can not be null");
        }

        m_LblBadgeCount.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ItemBag_BadgeCount",
            new string[] { string.Empty, curNum.ToString(), totalNum.ToString() });
    }

    /// <summary>
    /// Opens only slots that became allowed and are still closed; it does not reload the badge
    /// items.
    /// </summary>
    void BadgeExtended()
    {
        if (m_OwnerPlayer != null && m_OwnerPlayer.RoleAttr != null)
        {
            for (ushort i = 0; i < m_ItemBagBadge.Length; ++i)
            {
                if (i < m_OwnerPlayer.RoleAttr.BadgeGridNum
                    && !m_ItemBagBadge[i].IsOpen)
                {
                    m_ItemBagBadge[i].SetAsOpen(true, i);
                }
            }
        }
        RefreshBadgeCount();
    }

    /// <summary>
    /// Returns the index of the first open slot without a badge, or -1 when none is free.
    /// </summary>
    int GetIdleBadgePos()
    {
        for (int i = 0; i < m_ItemBagBadge.Length; ++i)
        {
            if (m_ItemBagBadge[i].IsOpen && m_ItemBagBadge[i].BadgeItem == null)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Only the last slot is checked, which holds because slots open in index order (i &lt;
    /// BadgeGridNum); an empty array gives false.
    /// </summary>
    bool IsAllBadgeOpen()
    {
        int lastIndex = m_ItemBagBadge.Length - 1;
        if (lastIndex >= 0 && m_ItemBagBadge[lastIndex].IsOpen)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Maps the three lockable badge positions to fixed item types and reports whether the player
    /// owns one of that type; any other position maps to 0 and gives false. GetBadgeItemType uses
    /// the same mapping, so the two must change together.
    /// </summary>
    bool CheckExtendItem(ushort badgePos)
    {
        uint itemType = 0;

        switch (badgePos)
        {
            case (ushort)EBadgeInit.PreJuniorBadge:
                itemType = 31000;
                break;
            case (ushort)EBadgeInit.PreNormalBadge:
                itemType = 31001;
                break;
            case (ushort)EBadgeInit.PreSeniorBadge:
                itemType = 31002;
                break;
            default:
                break;
        }

        if (itemType > 0
                && m_OwnerPlayer != null
                && m_OwnerPlayer.RoleItem != null)
        {
            CItemBase item = m_OwnerPlayer.RoleItem.GetItemByType(itemType);
            if (item != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns 0 for positions outside the three lockable ones.
    /// </summary>
    uint GetBadgeItemType(ushort badgePos)
    {
        uint itemType = 0;

        switch (badgePos)
        {
            case (ushort)EBadgeInit.PreJuniorBadge:
                itemType = 31000;
                break;
            case (ushort)EBadgeInit.PreNormalBadge:
                itemType = 31001;
                break;
            case (ushort)EBadgeInit.PreSeniorBadge:
                itemType = 31002;
                break;
            default:
                break;
        }

        return itemType;
    }

    /// <summary>
    /// Callback of the confirm boxes in UseItem; the argument has to be a CItemBase.
    /// </summary>
    void ConfirmUseItem(object param)
    {
        CItemBase itemBase = (CItemBase)param;
        if (itemBase != null)
        {
            RequestUseItem((Item_Column)itemBase.m_nColumn, itemBase.m_nIndex);
        }
    }

    /// <summary>
    /// Only the badge column can be extended; the waiting started here ends with the
    /// MSG_S2C_ItemColumn reply handled by OnRefreshItemColumn.
    /// </summary>
    void RequestExtend(Item_Column itemColumn, ushort itemGrid)
    {
        if (itemColumn != Item_Column.ItemPlayerColumn_Badge)
        {
            return;
        }

        GameMsg_C2S_ItemColumn sendMsg = new GameMsg_C2S_ItemColumn();
        sendMsg.nColumn = (ushort)itemColumn;
        sendMsg.nAddIndex = itemGrid;
        NetworkMgr.SendMsg(sendMsg);

        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_ItemColumn);
    }

    /// <summary>
    /// Columns from ItemBagColumn_Cloth up to ItemPlayerColumn_Badge, which depends on the enum
    /// order, plus the wedding ring are accepted; any other column sends nothing. The waiting ends
    /// with a failure or an item refresh.
    /// </summary>
    void RequestUseItem(Item_Column itemColumn, ushort itemGrid)
    {
        if ((itemColumn >= Item_Column.ItemBagColumn_Cloth && itemColumn <= Item_Column.ItemPlayerColumn_Badge)
                || itemColumn == Item_Column.ItemPlayerColumn_WeddingRing)
        {
            GameMsg_C2S_UseItem sendMsg = new GameMsg_C2S_UseItem();
            sendMsg.nColumn = (ushort)itemColumn;
            sendMsg.nIndex = itemGrid;
            NetworkMgr.SendMsg(sendMsg);

            PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_UseItemFailed, GameMsgType.MSG_S2C_RefreshItem);
        }
    }

    /// <summary>
    /// The waiting ends with either an item refresh or MSG_S2C_ChangeEquipItemFail, which
    /// OnChangeEquipItemFail handles.
    /// </summary>
    void RequestChangeEquip(short[,] arChangeEquip)
    {
        GameMsg_C2S_ChangeEquip sendMsg = new GameMsg_C2S_ChangeEquip();
        sendMsg.itemList = arChangeEquip;
        NetworkMgr.SendMsg(sendMsg);
        PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RefreshItem, GameMsgType.MSG_S2C_ChangeEquipItemFail);
    }

    /// <summary>
    /// Applies the same per-slot rules as OnClickSave without building the table, stopping at the
    /// first change. An invalid fitting, a missing player or a transformed player (TransformID !=
    /// 0) always gives false, which keeps the save effect hidden.
    /// </summary>
    bool CheckNeedChangeEquip()
    {
        if (false == m_ItemBagFitting.IsValid())
        {
            return false;
        }

        PlayerBase player = CommonLogicData.MainPlayer;
        if (player == null)
        {
            Debug.LogError("ItemBagControl CheckNeedChangeEquip, PlayerBase can not be null.");
            return false;
        }

        if (player.RoleAttr != null && player.RoleAttr.TransformID != 0)
        {
            return false;
        }

        bool bNeedChangeEquip = false;
        Dictionary<ItemCloth_Type, CEquipItem> arFittingEquip = m_ItemBagFitting.FittingCloths;
        for (ItemCloth_Type type = ItemCloth_Type.ItemCloth_Type_Hair; type < ItemCloth_Type.ItemCloth_Type_Max; type++)
        {
            CEquipItem fittingEquip = arFittingEquip[type];
            // m_OwnerPlayer was taken from CommonLogicData.MainPlayer in _InitWnd, so it is the
            // same player checked above.
            CEquipItem currentEquip = m_OwnerPlayer.RoleItem.GetCurrentEquip(type);
            if (fittingEquip != currentEquip)
            {
                if (fittingEquip != null)
                {
                    bNeedChangeEquip = true;
                    break;
                }
                else if (CommonFunc.InUnequipType(type))
                {
                    bNeedChangeEquip = true;
                    break;
                }
            }
        }

        return bNeedChangeEquip;
    }

    void Update()
    {
        if (m_ItemBagFitting.IsValid())
        {
            // Frame time adds up until half a second has passed; at 60 frames per second the
            // comparison runs about every 30 frames instead of every frame.
            m_fIntervalSaveEffect += Time.deltaTime;
            if (0.5f <= m_fIntervalSaveEffect)
            {
                bool bSaveEffect = CheckNeedChangeEquip();
                m_SaveEffect.SetActive(bSaveEffect);
                
                m_fIntervalSaveEffect = 0;
            }
        }

        m_FilterDirectionCtrl.Refresh();

        // A long press enters arrange mode once, because InArrange is checked here. A guide
        // waiting for the long press moves on first, then the setter updates the UI.
        if (mInPressItem && mPressTime < Time.time && !InArrange)
        {
            if (BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.BagStartLongPress || BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.StorageStartLongPress)
            {
                BagGuide.OnGuideContinue();
            }

            InArrange = true;
        }
    }

    /// <summary>
    /// When the server rejects an equip change, the rejected item is looked up by the column and
    /// index from the message and, when found, taken off the preview on MainCoroutine.
    /// </summary>
    void OnChangeEquipItemFail(GameMsgBase msg)
    {
        GameMSG_S2C_ChangeEquipItemFail msgChangeFail = msg as GameMSG_S2C_ChangeEquipItemFail;
        if (msgChangeFail != null)
        {
            if (m_OwnerPlayer != null && m_OwnerPlayer.RoleItem != null)
            {
                CItemBase itemBase = m_OwnerPlayer.RoleItem.GetItemByPos((Item_Column)msgChangeFail.m_nColumn, msgChangeFail.m_nIndex);
                if (itemBase != null)
                {
                    MainCoroutine.mainCoroutine.StartCoroutine(ProcessTryOffClothWhenEquipFail(itemBase, (Item_Column)msgChangeFail.m_nColumn));
                }
            }
        }
    }

    /// <summary>
    /// Only fitted cloth equipment is taken off, forcibly; the bag page refreshes afterwards if the
    /// grid says the change affects it.
    /// </summary>
    private IEnumerator ProcessTryOffClothWhenEquipFail(CItemBase itemBase, Item_Column column)
    {
        if (itemBase != null && itemBase.IsEquip() && itemBase.IsCloth())
        {
            CEquipItem clothItem = (CEquipItem)itemBase;

            if (m_ItemBagFitting.IsOnCloth(clothItem))
            {
                var itor = m_ItemBagFitting.ForceTryOffCloth(clothItem);
                while (itor.MoveNext())
                    yield return null;

                if (m_ItemBagGrid.CheckIsNeedRefresh(column, itemBase))
                {
                    m_ItemBagGrid.RefreshPage();
                }
            }
        }
    }

    /// <summary>
    /// A changed transform ID makes the bag grid apply its current filter type again, but only
    /// while the Bag category is showing.
    /// </summary>
    void OnRefreshTransformID(GameMsgBase msg)
    {
        if (mCategory == ItemBagCategory.Bag)
        {
            m_ItemBagGrid.RefreshCurFilterType();
        }
    }

    void OnGetCoolDown(GameMsgBase msg)
    {
        if (mCategory == ItemBagCategory.Bag)
        {
            m_ItemBagGrid.RefreshCurFilterType();
        }
    }

    /// <summary>
    /// Unlike OnGetCoolDown, this refreshes the bag grid whatever category is showing.
    /// </summary>
    void OnUpdateCoolDown(GameMsgBase msg)
    {
        m_ItemBagGrid.RefreshCurFilterType();
    }

    /// <summary>
    /// True only while the new-player guide is unfinished and at the Item_Bag step;
    /// IsShowMiShuGuide does the same for the Mishu step.
    /// </summary>
    bool IsShowBagGuide()
    {
        if (!NewGuideData.m_GuideStepComplete)
        {
            if (NewGuideData.m_NewGuideStep == NewGuideStep.Item_Bag)
            {
                return true;
            }
        }
        return false;
    }

    bool IsShowMiShuGuide()
    {
        if (!NewGuideData.m_GuideStepComplete)
        {
            if (NewGuideData.m_NewGuideStep == NewGuideStep.Mishu)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Saving a cloth group finishes step 5 of the Item_Bag guide while that guide is active.
    /// </summary>
    void OnClickSaveClothGroupBtn()
    {
        if (IsShowBagGuide())
        {
            FinishGuideStep(NewGuideStep.Item_Bag, 5);
        }
    }

    public void ShowNewGuideArrow()
    {
        if (IsShowBagGuide() || IsShowMiShuGuide())
        {
            if (m_NewGuideMgr != null)
            {
                m_NewGuideMgr.ShowCurNewGuide();
            }
        }
    }

    /// <summary>
    /// Does nothing unless the Item_Bag or the Mishu guide is active.
    /// </summary>
    public void FinishGuideStep(NewGuideStep guideType, byte step)
    {
        if (IsShowBagGuide() || IsShowMiShuGuide())
        {
            if (m_NewGuideMgr != null)
            {
                m_NewGuideMgr.FinishiGuide(guideType, step);
            }
        }
    }

    /// <summary>
    /// Sets up the dock of the given step of the current guide step on the UI layer; GetGuideDock
    /// is expected to return a dock, since its result is used without a check.
    /// </summary>
    public void SetGuideDock(Transform arrowNode, Transform dockBR, Transform dockTL, byte step)
    {
        if (m_NewGuideMgr != null)
        {
            NewGuideDock guideDock = m_NewGuideMgr.GetGuideDock(NewGuideData.m_NewGuideStep, step);
            guideDock.m_ArrowNode = arrowNode;
            guideDock.m_DockBR = dockBR;
            guideDock.m_DockTL = dockTL;
            guideDock.m_GameLayer = GameLayer.UI;
        }
    }

    #region WeddingRing
    /// <summary>
    /// The ring slot is always open; its item is loaded only when the player and RoleItem exist.
    /// </summary>
    void RefreshWeddingRing()
    {
        m_ItemBagWeddingRing.SetAsOpen(true, 0);
        if (m_OwnerPlayer != null && m_OwnerPlayer.RoleItem != null)
        {
            CEquipItem item = (CEquipItem)m_OwnerPlayer.RoleItem.GetItemByPos(Item_Column.ItemPlayerColumn_WeddingRing, 0);
            m_ItemBagWeddingRing.InitBadge(item);
        }
    }
    #endregion

    #region Storage
    public int MoveItemCount
    {
        get
        {
            return mArrangeItemList.Count;
        }
    }

    /// <summary>
    /// Counts storage entries that have item info; an entry without ItemInfo is not counted, and
    /// OnClickStoreItem treats such a slot as unusable. With 12 occupied slots and capacity 40 the
    /// label reads "12/40", and the 12 is kept in mStorageUseCount for the capacity checks.
    /// </summary>
    void UpdateStorageInfo()
    {
        int spaceUseCount = 0;
        int spaceTotalCount = 0;
        if (CommonLogicData.MainPlayer != null)
        {
            MainPlayerItem item = CommonLogicData.MainPlayer.RoleItem as MainPlayerItem;
            if (item != null)
            {
                List<CItemBase> list = item.GetItemList(Item_Column.ItemBagColumn_Storage);
                for (int i = 0; i < list.Count; ++i)
                {
                    if (list[i] != null && list[i].ItemInfo != null)
                    {
                        ++spaceUseCount;
                    }
                }

                spaceTotalCount = ItemBagData.m_StorageCapacity;
            }
        }
        mStorageUseCount = spaceUseCount;
        m_LabelStoreCount.text = string.Format("{0}/{1}", spaceUseCount, spaceTotalCount);
    }

    /// <summary>
    /// Bag widgets show only in Bag with arrange mode off, and storage widgets only in Store. The
    /// arrange content follows the mInArrange field, while the switch button, the label outlines
    /// and the return button follow the inArrange parameter.
    /// </summary>
    void SetSecondUIState(ItemBagCategory category, bool inArrange)
    {
        bool switchShow = (category == ItemBagCategory.Bag);
        m_StoargeContent.SetActive(!switchShow);

        if (inArrange && switchShow)
            switchShow = false;

        for (int i = 0; i < m_ItemContentArray.Length; ++i)
        {
            m_ItemContentArray[i].SetActive(switchShow);
        }

        m_ArrangeContent.SetActive(mInArrange);

        m_BtnSwitch.isEnabled = !inArrange;

        for (int i = 0; i < m_SwitchLabels.Length; ++i)
        {
            m_SwitchLabels[i].effectStyle = inArrange ? UILabel.Effect.None : UILabel.Effect.Outline;
        }

        m_BtnReturn.SetActive(!inArrange);
    }
    #endregion

    #region Filter
    /// <summary>
    /// A non-default sort is reset to the default, and the rebuild is then forced because the order
    /// changes; otherwise bViolent from the caller is passed on.
    /// </summary>
    void ResetFilterAndSort(ItemBagFilter filter, bool bViolent)
    {
        if (SortState != ItemBagSortType.SortType_Begin)
        {
            SortState = ItemBagSortType.SortType_Begin;
            _RefreshBtn_SortPrice();
            ResetFilter(filter, true);
        }
        else
        {
            ResetFilter(filter, bViolent);
        }
    }

    /// <summary>
    /// The filter is remembered whichever grid receives it; the bag grid calls the method
    /// ResetFilter and the store grid calls it RefreshGrid.
    /// </summary>
    void ResetFilter(ItemBagFilter filter, bool bViolent)
    {
        mCurrentFilter = filter;
        if (mCategory == ItemBagCategory.Bag)
        {
            m_ItemBagGrid.ResetFilter(filter, bViolent);
        }
        else
        {
            m_StoreGrid.RefreshGrid(filter, bViolent);
        }
    }
    #endregion

    #region Bag/Store Switch Btn
    /// <summary>
    /// Switching category clears the search UI cache, so results from one grid do not show in the
    /// other; rebuilding the grid is left to the caller.
    /// </summary>
    void SetCategory(ItemBagCategory category)
    {
        mCategory = category;

        for (int i = 0; i < m_ArrayZones.Length; ++i)
        {
            m_ArrayZones[i].Show(category);
        }

        SetSecondUIState(category, InArrange);

        ClearSearchUICacheData();
    }
    #endregion

    #region Arrange
    void RefershGridState()
    {
        if (mCategory == ItemBagCategory.Bag)
        {
            m_ItemBagGrid.RefreshState();
        }
        else
        {
            m_StoreGrid.RefreshState();
        }
    }
    #endregion

    #region MessageProcess
    /// <summary>
    /// The message starts with a common prefix, followed by the text found under "ItemError_" plus
    /// the code; for code 55 that text also gets the name of the storage-purchase currency as an
    /// argument.
    /// </summary>
    void OnAddStorageFail(GameMsgBase msg)
    {
        PrideLor.Client.Network.Item.GameMsg_S2C_AddStorageFail recv = msg as PrideLor.Client.Network.Item.GameMsg_S2C_AddStorageFail;
        if (recv != null)
        {
            string tips = SystemTips.GetTipsContent("Itembag_OnAddStorageFail");
            if (recv.m_ErrorCode == 55)
            {
                string moneyName = SystemTips.GetTipsContent(CommonFunc.GetMoneyName((Money_Type)ItemBagData.mAddStorageCapacityCurrencyType));
                tips += SystemTips.GetTipsContent("ItemError_" + recv.m_ErrorCode.ToString(), new string[] { string.Empty, moneyName });
            }
            else
            {
                tips += SystemTips.GetTipsContent("ItemError_" + recv.m_ErrorCode.ToString());
            }

            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    /// <summary>
    /// Sets the one-shot flag for the store grid, then updates the capacity, the usage count and
    /// forces a rebuild with the current filter.
    /// </summary>
    void OnAddStorageSuccess(GameMsgBase msg)
    {
        string tips = SystemTips.GetTipsContent("ItemBag_AddStorageCapacitySuc");
        DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(tips);
        mAddStorageCapacity = true;
        InitStorageCapacity();
        UpdateStorageInfo();
        RefreshCurrentGrid();
    }

    /// <summary>
    /// For code 10 in the Bag category, the message states the remaining capacity, capacity minus
    /// used, clamped at 0; other codes show their "ItemError_" text.
    /// </summary>
    void OnMoveItemFail(GameMsgBase msg)
    {
        PrideLor.Client.Network.Item.GameMsg_S2C_MoveItemFail recv = msg as PrideLor.Client.Network.Item.GameMsg_S2C_MoveItemFail;
        if (recv != null)
        {
            string tips = SystemTips.GetTipsContent("Itembag_OnMoveItemFail");
            if (recv.m_ErrorCode == 10 && mCategory == ItemBagCategory.Bag)
            {
                int remainStorule = ItemBagData.m_StorageCapacity - mStorageUseCount;
                tips += GetNoEnouthStorageCapacityTips(remainStorule);
            }
            else
            {
                tips += SystemTips.GetTipsContent("ItemError_" + recv.m_ErrorCode.ToString());
            }
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    /// <summary>
    /// Negative counts show as 0, for example when queued items already exceed the free space.
    /// </summary>
    private string GetNoEnouthStorageCapacityTips(int count)
    {
        if (count < 0)
        {
            count = 0;
        }

        return SystemTips.GetTipsContent("ItemBag_NoEnouthStorageCapacity", new string[] { string.Empty, count.ToString() });
    }

    /// <summary>
    /// Leaves arrange mode first, then clears the new-item marks at the source positions of the bag
    /// items moved. Destinations are recorded together with the current category, and the counts
    /// and page are updated. In Store, the destination marks are cleared instead. The arrange
    /// effect and the search data are reset even when the message has another type.
    /// </summary>
    void OnMoveItemSuccess(GameMsgBase msg)
    {
        PrideLor.Client.Network.Item.GameMsg_S2C_MoveItemSuccess recv = msg as PrideLor.Client.Network.Item.GameMsg_S2C_MoveItemSuccess;
        if (recv != null)
        {
            InArrange = false;
            if (mCategory == ItemBagCategory.Bag)
            {
                // This has to run before mArrangeItemList.Clear below, since the source positions
                // come from the picked items.
                for (int i = 0; i < mArrangeItemList.Count; ++i)
                {
                    CItemBase itemBase = mArrangeItemList[i];
                    ItemBagData.mItemBagNewItem.RemoveItem(itemBase.m_nColumn, itemBase.m_nIndex);
                }
            }

            mArrangeItemList.Clear();
            mListDestInfo.AddRange(recv.mListMoveItemDestInfo);

            mDestCategory = mCategory;
            UpdateStorageInfo();
            RefreshCurrentPage();

            // Moving while Bag is showing sends items to storage, so the key is swapped to the
            // storage message.
            string descId = "Itembag_MoveItemSuccessToBag";
            if (mCategory == ItemBagCategory.Bag)
            {
                descId = "Itembag_MoveItemSuccessToStorage";
            }

            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent(descId, new string[] { string.Empty, recv.mListMoveItemDestInfo.Count.ToString() }));

            if (mCategory == ItemBagCategory.Store)
            {
                for (int i = 0; i < recv.mListMoveItemDestInfo.Count; ++i)
                {
                    MoveItemInfo moveItem = recv.mListMoveItemDestInfo[i];
                    ItemBagData.mItemBagNewItem.RemoveItem(moveItem.mColumn, moveItem.mIndex);
                }
            }
        }

        ShowArrangeEffect();
        ClearSearchData();
    }
    #endregion
    /// <summary>
    /// The search UI is created once and reused, and its handler is set on every open.
    /// </summary>
    private void OnClickSearch()
    {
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
    /// Switching category also resets the sort and forces the ALL filter through RefreshGrid, then
    /// advances the guide if it is waiting for a switch.
    /// </summary>
    void OnClickSwitch()
    {
        if (mCategory == ItemBagCategory.Bag)
        {
            SetCategory(ItemBagCategory.Store);
        }
        else
        {
            SetCategory(ItemBagCategory.Bag);
        }
        RefreshGrid();
        if (BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.SwitchToStorage || BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.SwitchToBag)
        {
            BagGuide.OnGuideContinue();
        }
    }

    void OnClickHelp()
    {
        m_HelpCtrl.Show();
    }

    #region Move
    /// <summary>
    /// Sends the picked items, resets the move animation and advances the guide if it is waiting
    /// for the finish.
    /// </summary>
    void OnClickArrangeFinish()
    {
        RequestMoveItem();
        m_ArrangeAni.Init();
        if (BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.BagArrangeFinish || BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.StorageArrangeFinish)
        {
            BagGuide.OnGuideContinue();
        }
    }


    /// <summary>
    /// Returns the live list; ClearDestInfo empties it.
    /// </summary>
    public List<MoveItemInfo> ListDestInfo
    {
        get { return mListDestInfo; }
    }

    void RequestMoveItem()
    {
        StartCoroutine(RequestMoveItemCoroutine());
    }

    /// <summary>
    /// With no picks, it only leaves arrange mode. Otherwise each pick becomes a MoveItemInfo with
    /// its column and index. When moving from the bag, every pick currently fitted on the preview
    /// is first replaced or taken off, so the preview keeps no moved item, and only then is the
    /// request sent.
    /// </summary>
    IEnumerator RequestMoveItemCoroutine()
    {
        if (mArrangeItemList.Count > 0)
        {
            bool needRevert = false;
            if (mCategory == ItemBagCategory.Bag)
            {
                if (m_OwnerPlayer != null && m_OwnerPlayer.RoleItem != null)
                {
                    needRevert = true;
                }
            }

            List<CEquipItem> equipItemList = new List<CEquipItem>();
            List<CEquipItem> offEquipItemList = new List<CEquipItem>();
            GameMsg_C2S_MoveItem msg = new GameMsg_C2S_MoveItem();
            for (int i = 0; i < mArrangeItemList.Count; ++i)
            {
                MoveItemInfo itemInfo = new MoveItemInfo();
                itemInfo.mColumn = mArrangeItemList[i].m_nColumn;
                itemInfo.mIndex = mArrangeItemList[i].m_nIndex;

                if (needRevert)
                {
                    CItemBase itemBase = m_OwnerPlayer.RoleItem.GetItemByPos((Item_Column)itemInfo.mColumn, itemInfo.mIndex);
                    CEquipItem equipItem = itemBase as CEquipItem;

                    if (equipItem != null && m_ItemBagFitting.IsOnCloth(equipItem))
                    {
                        // Slots outside InUnequipType cannot stay empty, so a replacement is
                        // looked for: a suit is replaced by a related suit, or else by a body and
                        // leg item; body or leg prefers a related suit, or else the same type;
                        // other types take the same type. If none exists, nothing is added.
                        ItemCloth_Type clothType = (ItemCloth_Type)equipItem.GetClothPos();
                        if (false == CommonFunc.InUnequipType(clothType))
                        {
                            if (clothType == ItemCloth_Type.ItemCloth_Type_Suit)
                            {
                                CEquipItem newEquip = m_OwnerPlayer.RoleItem.GetRelatedEquip(clothType);
                                if (newEquip != null)
                                {
                                    equipItemList.Add(newEquip);
                                }
                                else
                                {
                                    CEquipItem coat = m_OwnerPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Body);
                                    if (coat != null)
                                    {
                                        equipItemList.Add(coat);
                                    }

                                    CEquipItem leg = m_OwnerPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Leg);
                                    if (leg != null)
                                    {
                                        equipItemList.Add(leg);
                                    }
                                }
                            }
                            else if (clothType == ItemCloth_Type.ItemCloth_Type_Body
                             || clothType == ItemCloth_Type.ItemCloth_Type_Leg)
                            {
                                CEquipItem suit = m_OwnerPlayer.RoleItem.GetRelatedEquip(ItemCloth_Type.ItemCloth_Type_Suit);
                                if (suit != null)
                                {
                                    equipItemList.Add(suit);
                                }
                                else
                                {
                                    CEquipItem newEquip = m_OwnerPlayer.RoleItem.GetRelatedEquip(clothType);
                                    if (newEquip != null)
                                    {
                                        equipItemList.Add(newEquip);
                                    }
                                }
                            }
                            else
                            {
                                CEquipItem newEquip = m_OwnerPlayer.RoleItem.GetRelatedEquip(clothType);
                                if (newEquip != null)
                                {
                                    equipItemList.Add(newEquip);
                                }
                            }
                        }
                        else
                        {
                            // Slots that may stay empty take a related item when there is one;
                            // otherwise the moved item is just taken off.
                            CEquipItem newEquip = m_OwnerPlayer.RoleItem.GetRelatedEquip(clothType);
                            if (newEquip != null)
                            {
                                equipItemList.Add(newEquip);
                            }
                            else
                            {
                                offEquipItemList.Add(equipItem);
                            }
                        }
                    }
                }

                msg.mListMoveItemInfo.Add(itemInfo);
            }

            if (needRevert)
            {
                // Try-ons run before try-offs, each to completion, behind the loading screen, so
                // the preview is settled when the request goes out.
                LoadingMgr.ShowLoading(true);
                IEnumerator itor = null;
                for (int i = 0; i < equipItemList.Count; ++i)
                {
                    itor = m_ItemBagFitting.TryOnCloth(equipItemList[i]);
                    while (itor.MoveNext())
                        yield return null;
                }
                for (int i = 0; i < offEquipItemList.Count; ++i)
                {
                    itor = m_ItemBagFitting.TryOffCloth(offEquipItemList[i]);
                    while (itor.MoveNext())
                        yield return null;
                }
                LoadingMgr.ShowLoading(false);
            }

            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MoveItemSuccess, GameMsgType.MSG_S2C_MoveItemFail);
        }
        else
        {
            InArrange = false;
            mArrangeItemList.Clear();
        }
    }

    /// <summary>
    /// Removes a picked item and updates the arrange effect, which disappears once no pick is left.
    /// </summary>
    public void OnCancelArrange(CItemBase itemBase)
    {
        if (itemBase != null && mArrangeItemList.Contains(itemBase))
        {
            mArrangeItemList.Remove(itemBase);
        }
        ShowArrangeEffect();
    }
    #endregion

    /// <summary>
    /// A slot without an item is locked, so clicking it offers to buy capacity and shows the price
    /// and currency. A slot whose item has no info shows the unusable-slot tip, and a normal stored
    /// item just shows a toast.
    /// </summary>
    public void OnClickStoreItem(ItemBagStoreItem storeItem)
    {
        if (storeItem.ItemBase == null)
        {
            string moneyName = SystemTips.GetTipsContent(CommonFunc.GetMoneyName((Money_Type)ItemBagData.mAddStorageCapacityCurrencyType));
            string moneyValue = ItemBagData.mAddStorageCapacityCurrencyValue.ToString();
            string tips = SystemTips.GetTipsContent("ItemBag_AddStorageCapacityCost", new string[] { string.Empty, moneyValue, moneyName });
            TipsBoxMgr.ShowYesNoTipsBox(tips, RequestAddStorage);
        }
        else if (storeItem.ItemBase.ItemInfo == null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ItemBag_NoUseStorage"));
        }
        else
        {
            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("ItemBag_StorageItemClickTips"));
        }
    }

    /// <summary>
    /// The reply comes back to OnAddStorageSuccess or OnAddStorageFail. When the currency is short,
    /// the player is offered a recharge instead.
    /// </summary>
    private void RequestAddStorage()
    {
        if (CheckEnoughMoney((Money_Type)ItemBagData.mAddStorageCapacityCurrencyType, (int)ItemBagData.mAddStorageCapacityCurrencyValue))
        {
            PrideLor.Client.Network.Item.GameMsg_C2S_AddStorageCapacity sendMsg = new PrideLor.Client.Network.Item.GameMsg_C2S_AddStorageCapacity();
            NetworkMgr.SendMsg(sendMsg);
        }
        else
        {
            string moneyName = SystemTips.GetTipsContent(CommonFunc.GetMoneyName((Money_Type)ItemBagData.mAddStorageCapacityCurrencyType));
            string tips = SystemTips.GetTipsContent("ItemBag_AddStorageCapacityNoEnoughMoney", new string[] { string.Empty, moneyName });
            TipsBoxMgr.ShowYesNoTipsBox(tips, Recharge);
        }
    }

    private void Recharge()
    {
        MainLogic.RequestRecharge();
    }

    /// <summary>
    /// Compares the balance of the given currency with value: GoldCoin 500 against Money 480 gives
    /// false. A currency not listed, or a missing RoleAttr, also gives false.
    /// </summary>
    private bool CheckEnoughMoney(Money_Type moneyType, int value)
    {
        bool result = false;
        PlayerAttr playerAttr = CommonLogicData.MainPlayer.RoleAttr;
        if (playerAttr != null)
        {
            if (moneyType == Money_Type.GoldCoin)
            {
                result = playerAttr.Money >= value;
            }
            else if (moneyType == Money_Type.MB)
            {
                result = playerAttr.Pt >= value;
            }
            else if (moneyType == Money_Type.MBbind)
            {
                result = playerAttr.PtBind >= value;
            }
        }
        return result;
    }

    /// <summary>
    /// A press sets the long-press deadline to now plus mEnterLongPressTime, and a release clears
    /// it.
    /// </summary>
    public void OnPressItem(bool press)
    {
        mInPressItem = press;
        if (press)
        {
            mPressTime = Time.time + mEnterLongPressTime;
        }
        else
        {
            mPressTime = 0;
        }
    }

    /// <summary>
    /// A drag cancels the pending long press, so scrolling the grid does not enter arrange mode.
    /// </summary>
    public void OnDrag()
    {
        mInPressItem = false;
    }

    /// <summary>
    /// Items already queued count as used: with capacity 40, 38 stored and 2 queued, 40 − 40 = 0 is
    /// left, so the tip shows 0 and the item is not queued.
    /// </summary>
    public void MoveItemToStorage(CItemBase itemBase, Transform trans)
    {
        int cur = mStorageUseCount + mArrangeItemList.Count;
        int total = ItemBagData.m_StorageCapacity;
        if (total - cur <= 0)
        {
            TipsBoxMgr.ShowOKTipsBox(GetNoEnouthStorageCapacityTips(total - cur));
            return;
        }

        OnMoveItem(itemBase, true, trans);
        RefershGridState();
    }

    /// <summary>
    /// No capacity check is made in this direction, and no animation is shown.
    /// </summary>
    public void MoveItemToBag(CItemBase itemBase)
    {
        OnMoveItem(itemBase, false, null);
        RefershGridState();
    }

    /// <summary>
    /// A null item only refreshes the arrange effect. With showAni, trans has to be non-null, since
    /// its position anchors the animation.
    /// </summary>
    void OnMoveItem(CItemBase itemBase, bool showAni, Transform trans)
    {
        if (itemBase != null)
        {
            mArrangeItemList.Add(itemBase);

            if (showAni)
            {
                Vector3 pos = m_MainCamera.WorldToScreenPoint(trans.position);
                m_ArrangeAni.Show(pos, itemBase.ItemInfo.m_strIcon);
            }

            if(BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.MoveItemToBag || BagGuide.mCurStep == ItemBagGuide.ItemBagGuideStep.MoveItemToStorage)
            {
                BagGuide.OnGuideContinue();
            }
        }
        ShowArrangeEffect();
    }

    public bool CanRevoke(CItemBase itembase)
    {
        if (mArrangeItemList.Contains(itembase))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True only when destinations are pending and the category asked about is not the one the move
    /// started from. After a move from Bag, NeedArrange(Store) is true and NeedArrange(Bag) is
    /// false.
    /// </summary>
    public bool NeedArrange(ItemBagCategory category)
    {
        bool result = mListDestInfo.Count > 0;
        if (category == mDestCategory)
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Reading clears the flag, so only the first caller after a capacity purchase sees true.
    /// </summary>
    public bool AddStorageCapacity()
    {
        bool result = mAddStorageCapacity;
        mAddStorageCapacity = false;
        return result;
    }

    public void ClearDestInfo()
    {
        mListDestInfo.Clear();
    }

    void InitStorageCapacity()
    {
        int count = ItemBagData.m_StorageCapacity;
        m_StoreGrid.SetTotalCount(count);
    }

    /// <summary>
    /// Forces a rebuild with the last filter, keeping the current filter choice.
    /// </summary>
    void RefreshCurrentGrid()
    {
        ResetFilter(mCurrentFilter, true);
    }

    void RefreshCurrentPage()
    {
        if (mCategory == ItemBagCategory.Bag)
        {
            m_ItemBagGrid.RefreshPage();
        }
        else
        {
            m_StoreGrid.RefreshPage();
        }
    }

    /// <summary>
    /// The long-press guide steps need a fresh grid with the default sort and the ALL filter; the
    /// cancel step needs only the slot states refreshed.
    /// </summary>
    void ShowBagGuide(ItemBagGuide.ItemBagGuideStep step)
    {
        if (step == ItemBagGuide.ItemBagGuideStep.BagStartLongPress || step == ItemBagGuide.ItemBagGuideStep.StorageStartLongPress)
        {
            RefreshGrid();
        }
        else if (step == ItemBagGuide.ItemBagGuideStep.CancelMove)
        {
            RefershGridState();
        }
    }

    void OnClickGuide()
    {
        m_HelpCtrl.HideHelp();
        m_ItemBagGuide.StartGuide(true);
    }
    #region JumpFunction
    /// <summary>
    /// Sends the "tujian_mybag" analytics event, then opens the handbook with this window's UIID as
    /// its argument.
    /// </summary>
    void OnClickLibrary()
    {
        GlobalFunc.SendUmengEventName("tujian_mybag");
        UIMgr.ShowUISync(UIFlag.ui_handbook, UIID);
    }
    #endregion 
    #region ExitArrange
    /// <summary>
    /// Leaves arrange mode and drops the picks without sending any request.
    /// </summary>
    void OnClickExitArrange()
    {
        mArrangeItemList.Clear();
        InArrange = false;
        m_ArrangeAni.Init();
        ShowArrangeEffect();
    }
    #endregion
    #region CallBack
    /// <summary>
    /// Each click flips the sort group and sends the show or hide event to the FSM.
    /// </summary>
    void OnClick_ChangeSort()
    {
        m_isSortChangeBtnGroupShow = !m_isSortChangeBtnGroupShow;
        if (m_isSortChangeBtnGroupShow)
        {
            m_FSMBtnChangeSort.SendEvent(m_ShowEvent);
        }
        else
        {
            m_FSMBtnChangeSort.SendEvent(m_HideEvent);
        }
    }
    #endregion
    #region ItemDecomposeBtnCallBack
    void OnClick_ClothDecompose(UnityEngine.GameObject go)
    {
        UIMgr.ShowUISync(UIFlag.ui_clothdecompose, UIFlag.ui_itembag, null, UIFlag.ui_itembag);
    }
    #endregion
    #region SortButton
    void HideSortBtn()
    {
        m_isSortChangeBtnGroupShow = false;
        m_FSMBtnChangeSort.SendEvent(m_HideEvent);
    }

    /// <summary>
    /// Choosing the sort that is already active only closes the button group; a new sort is stored
    /// and applied by SortFitler. The next three handlers follow the same rule.
    /// </summary>
    void OnClick_SortPriceUp()
    {
        if (SortState != ItemBagSortType.SortType_Time_UP)
        {
            SortState = ItemBagSortType.SortType_Time_UP;
            SortFitler();
        }
        else
        {
            HideSortBtn();
        }
    }
    void OnClick_SortPriceDown()
    {
        if (SortState != ItemBagSortType.SortType_Time_Down)
        {
            SortState = ItemBagSortType.SortType_Time_Down;
            SortFitler();
        }
        else
        {
            HideSortBtn();
        }
    }
    void OnClick_SortFashionUp()
    {
        if (SortState != ItemBagSortType.SortType_Fashion_UP)
        {
            SortState = ItemBagSortType.SortType_Fashion_UP;
            SortFitler();
        }
        else
        {
            HideSortBtn();
        }
    }
    void OnClick_SortFashionDown()
    {
        if (SortState != ItemBagSortType.SortType_Fashion_Down)
        {
            SortState = ItemBagSortType.SortType_Fashion_Down;
            SortFitler();
        }
        else
        {
            HideSortBtn();
        }
    }
    void OnClick_SortNormal()
    {
        if (SortState != ItemBagSortType.SortType_Begin)
        {
            SortState = ItemBagSortType.SortType_Begin;
            SortFitler();
        }
        else
        {
            HideSortBtn();
        }
    }

    /// <summary>
    /// The active grid's own current filter is applied again with force, so the new order shows
    /// without changing the filter choice.
    /// </summary>
    void SortFitler()
    {
        HideSortBtn();
        _RefreshBtn_SortPrice();
        ItemBagFilter filter = ItemBagFilter.ALL;
        if (mCategory == ItemBagCategory.Bag)
        {
            filter = m_ItemBagGrid.CurFilterType;
        }
        else
        {
            filter = m_StoreGrid.CurFilterType; ;
        }
        ResetFilter(filter, true);
    }

    /// <summary>
    /// The default sort hides the arrow; Down orders turn it by −180 degrees on z and Up orders
    /// leave it at 0. The label text and its position come from the sort type, using the
    /// labelPosList indexes above.
    /// </summary>
    void _RefreshBtn_SortPrice()
    {
        bool bShowDefClickLabel = false;
        Vector3 vectorSortPriceAngles = Vector3.zero;
        Vector3 labelPos = Vector3.zero;
        string txtResStrId = null;

        switch (SortState)
        {
            case ItemBagSortType.SortType_Time_Down:
                {
                    vectorSortPriceAngles = new Vector3(0, 0, -180);
                    txtResStrId = "SortTypeTime";
                    labelPos = labelPosList[2];
                }
                break;
            case ItemBagSortType.SortType_Time_UP:
                {
                    vectorSortPriceAngles = new Vector3(0, 0, 0);
                    txtResStrId = "SortTypeTime";
                    labelPos = labelPosList[1];
                }
                break;
            case ItemBagSortType.SortType_Fashion_Down:
                {
                    vectorSortPriceAngles = new Vector3(0, 0, -180);
                    txtResStrId = "SortTypeFashion";
                    labelPos = labelPosList[4];
                }
                break;
            case ItemBagSortType.SortType_Fashion_UP:
                {
                    vectorSortPriceAngles = new Vector3(0, 0, 0);
                    txtResStrId = "SortTypeFashion";
                    labelPos = labelPosList[3];
                }
                break;
            case ItemBagSortType.SortType_Begin:
                {
                    bShowDefClickLabel = true;
                    txtResStrId = "SortTypeDefault";
                    labelPos = labelPosList[0];
                }
                break;
            default:
                Debug.LogError("UIMallControl _RefreshBtn_SortPrice Error SortState : " + PrideLor.Client.Logic.Mall.SortStateFitler.SortState);
                break;
        }

        m_arrowSortPrice.gameObject.SetActive(!bShowDefClickLabel);
        m_arrowSortPrice.cachedTransform.localEulerAngles = vectorSortPriceAngles;
        if (txtResStrId != null)
        {
            m_txtSortName.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(txtResStrId);
            m_txtSortName.cachedTransform.localPosition = labelPos;
        }
    }
    #endregion

    /// <summary>
    /// The effect is on only while at least one item is picked.
    /// </summary>
    void ShowArrangeEffect()
    {
        m_ArrangeEffect.SetActive(mArrangeItemList.Count > 0);
    }

    /// <summary>
    /// An item counts as new by its column and index, so a moved item keeps or loses its mark by
    /// position.
    /// </summary>
    public bool CheckNew(CItemBase itembase)
    {
        return ItemBagData.mItemBagNewItem.IsNew(itembase.m_nColumn, itembase.m_nIndex);
    }

    public List<MoveItemInfo> GetNewItemList()
    {
        return ItemBagData.mItemBagNewItem.ListNewItem;
    }

    /// <summary>
    /// Clears both the search UI's cache and the shared ItemBagUtils cache.
    /// </summary>
    void ClearSearchData()
    {
        ClearSearchUICacheData();
        ItemBagUtils.ClearCachedData();
    }

    void ClearSearchUICacheData()
    {
        if (m_SearchUI != null)
        {
            m_SearchUI.ClearCacheData();
        }
    }

    /// <summary>
    /// Groups the objects that belong to one category; SetCategory calls Show on every zone, so
    /// only the zone of the chosen category stays visible.
    /// </summary>
    [Serializable]
    class ZoneArea
    {
        [SerializeField] GameObject[] m_ArrayContents;
        [SerializeField] ItemBagCategory m_Category;

        public void Show(ItemBagCategory category)
        {
            bool show = (category == m_Category);
            for (int i = 0; i < m_ArrayContents.Length; ++i)
            {
                m_ArrayContents[i].SetActive(show);
            }
        }
    }
}

/*
 * Runs the mall window: it shows the three currency balances, a goods grid filtered by category,
 * coin type, name or attribute, and a preview character that tries on clothes, badges, rings and
 * vehicles before the player buys them or adds them to a wish list. Each time the window is shown,
 * _InitWnd saves the main player's state, empties the cart, loads goods for the requested category
 * and starts the ChangeRoleModel coroutine to show the preview model of the chosen sex. Server
 * replies come back through the handlers registered in Start and refresh the balances, goods and
 * cart. Try-ons run through ProcDress, which m_bProcDressing keeps to one at a time. Every exit
 * path runs ProcBefroeHideWind to undo the fitting, destroy the other-sex model and restore the
 * main player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Share;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.WeddingRing;
using PrideLor.Client.Logic.Guide;
using NewGuideStep = PrideLor.Client.Common.NewGuideStep;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.Share;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Guide;
using PrideLor.Client.Network.SystemSetting;
/// <summary>
/// Also implements IUISearchHandler, so the shared search panel can report a typed name or an
/// attribute filter back to this window.
/// </summary>
public class UIMallControl : UIMenuWnd , IUISearchHandler
{
	#region SerializeField
	//货币信息
	[SerializeField] private UILabel m_lblMValue;
    /// <summary>
    /// These three labels show Pt, Money and PtBind. They are filled from RoleAttr when the mall
    /// opens and updated later from the matching refresh messages.
    /// </summary>
    [SerializeField] private UILabel m_lblGValue;
    [SerializeField] private UILabel m_lblMbindValue;
	//徽章数据
	[SerializeField] private MallBadgeGrid[] m_arrMallBadgeGrid;
	//充值信息
    [SerializeField] private UILabel m_RechargeBtnWord;
    //保存效果
    [SerializeField] private GameObject m_SaveEffect;
    //商品数量
    [SerializeField] private UILabel m_lblGoodsCount;
    //提示效果
    [SerializeField] private GameObject m_BubbleEffect;
    //购物车效果
    [SerializeField] private GameObject m_CartEffect;
    /// <summary>
    /// Start multiplies this particle system's local scale by the UI root scale, so the cart
    /// particles match the scaled interface.
    /// </summary>
    [SerializeField] private ParticleSystem m_CartEffectPs;
    //子菜单
	[SerializeField] private PlayMakerFSM m_FSMSubMenu;
	//商品类型文本
    [SerializeField] private UILabel m_lblGoodsType;
    //排序信息
    [SerializeField] private UILabel m_txtSortName;
    /// <summary>
    /// This FSM receives "OnClick_Show" and "OnClick_Hide". m_BoxColliderSort is enabled only while
    /// the sort button group is open.
    /// </summary>
    [SerializeField] private PlayMakerFSM m_FSMBtnChangeSort;
    [SerializeField] private BoxCollider m_BoxColliderSort;
    /// <summary>
    /// _RefreshBtn_SortPrice rotates this arrow to 0 or -180 degrees on Z and hides it for the
    /// default sort.
    /// </summary>
    [SerializeField] private UISprite m_arrowSortPrice;
    //性别按钮
    [SerializeField] private UISprite m_iconGender;
    /// <summary>
    /// _HideSubMenu sends "in" to the sub-menu FSM only while this object is active.
    /// </summary>
    [SerializeField] private GameObject m_goMenuUI;
    //全部按键
	[SerializeField] private UICheckboxExtern m_chkGoodsTypeAll;
    /// <summary>
    /// ClearFilterState checks both "all" boxes again, so each reopen starts on the full item tab
    /// and the full coin tab.
    /// </summary>
    [SerializeField] private UICheckboxExtern m_chkGoodsTypeCoinAll;
	//场景
	[SerializeField] private Camera m_MainCamera;
    /// <summary>
    /// _SetShowPlayer replaces this controller's TargetPlayer whenever the preview switches between
    /// the main and the other-sex model.
    /// </summary>
    [SerializeField] private PlayerScrutinizeControl m_PlayerControl;
	/// <summary>
	/// The world positions of these two corners bound the preview area that CreateUIRoleCamera
	/// renders into.
	/// </summary>
	[SerializeField] private Transform m_PlayerTL;
    [SerializeField] private Transform m_PlayerBR;
	//商城商品列表
	[SerializeField] private MallGoodsGrid m_MallGoodsGrid;
	//新手引导
	[SerializeField] private Transform m_NewGuideCartDock;
	[SerializeField] private Transform m_NewGuideCartTL;
	[SerializeField] private Transform m_NewGuideCartBR;
	[SerializeField] private Transform m_NewGuideCloseDock;
	[SerializeField] private Transform m_NewGuideCloseTL;
	[SerializeField] private Transform m_NewGuideCloseBR;
	//帮助界面
	[SerializeField] private Glob_HelpCtrl m_HelpUI;
    //分享按钮
    [SerializeField] private MallUI_SharePhotoCtrl m_SharePhotoCtrl;
    /// <summary>
    /// InitPhotoCaptureControl attaches the photo capture to this dock, either with the share
    /// camera setup or as a plain capture.
    /// </summary>
    [SerializeField] private Transform m_ShareDock;
	[SerializeField] private GameObject m_BtnHandbook;
    //商城切换
    [SerializeField] private CreatePrefab m_PrefabMallSwitch;
    /// <summary>
    /// Created from m_PrefabMallSwitch on every OnShowWnd. ExitMallBySwitch does nothing while it
    /// is null.
    /// </summary>
    private MallSwitchControl m_SwitchControl;
	//搜索UI
	[SerializeField] private CreatePrefab m_PrefabSearchUI;
	/// <summary>
	/// Initialised with the category factory and CallbackRefreshTab, so it can ask how many goods a
	/// set of goods types holds under the current coin filter.
	/// </summary>
	[SerializeField] private MallButtonEnable m_MallButtonEnable;
	//全屏
	[SerializeField] private NewGuideMgr m_NewGuideMgr;
    /// <summary>
    /// The full-screen preview. OnDownLoadClothEnd reopens it when a resource download finishes
    /// while it is still active.
    /// </summary>
    [SerializeField] private FullScreen_FullShowPlayer m_FullShow;
    //切换Tips
    [SerializeField] private TweenAlpha m_TweenTips;
    #endregion
    #region attribute
    //字符分割
    private readonly char m_SplitFlag = '|';
    //试换操作类
    private MallFitting m_MallFitting = new MallFitting();
    /// <summary>
    /// Maps each MallUICategory to a display name and a GoodsType array. Both the tab handlers and
    /// m_MallButtonEnable read from it.
    /// </summary>
    private PrideLor.Client.Logic.Mall.MallUICategoryInfoFactory m_MallUICategoryInfoFactory = new PrideLor.Client.Logic.Mall.MallUICategoryInfoFactory();
    //点击的商品
    private CItemInfo m_clickedGoods;
    //置换间隔
    private float m_fIntervalSaveEffect = 0.0f;
    //试穿标志
    private bool m_bProcDressing = false;
    /// <summary>
    /// ProcBefroeHideWind sets this true, and OnHideWnd skips a second revert when an exit path has
    /// already run one. _InitWnd resets it on each open.
    /// </summary>
    private bool m_bHasRevert = false;
    //角色
    private PlayerBase m_playerMain;
    /// <summary>
    /// ChangeRoleModel builds this model the first time the opposite sex is chosen.
    /// ProcBefroeHideWind destroys it and sets it back to null.
    /// </summary>
    private PlayerBase m_playerOtherSex;
    //保存性别信息
    private Sex_Type m_sexyTypeSelf;
    /// <summary>
    /// The position slot registered for the other-sex model. The same value must be passed to
    /// UnRegistModelPosition when the model is destroyed.
    /// </summary>
    private Vector3 m_playerOtherSexPos = Vector3.zero;

    /// <summary>
    /// Holds the curtain for the previewed player. It is re-targeted in ChangeRoleModel and hidden
    /// in OnHideWnd.
    /// </summary>
    private PlayerCurtainMgr mPlayerCurtain = new PlayerCurtainMgr();
    //玩家移动消息
    private PlayerMoveType m_LastPlayerMoveType ;

    //刷新前一个类型,作为一个优化
    private PrideLor.Client.Common.GoodsType[] mLastGoodsType = null;
    /// <summary>
    /// The goods types of the current filter. The mLast pair lets _RefreshMallGoods skip rebuilding
    /// the grid when the same filter is applied again. A null mLastGoodsType forces the next
    /// refresh.
    /// </summary>
    private PrideLor.Client.Common.GoodsType[] mCurGoodsType = null;
    /// <summary>
    /// These start as None. _InitWnd sets the current coin type to ALL on each open, and
    /// CallbackRefreshTab also turns None into ALL.
    /// </summary>
    private PrideLor.Client.Common.GoodsCoinCategory mLastGoodsCoinType = GoodsCoinCategory.None;
    private PrideLor.Client.Common.GoodsCoinCategory mCurGoodsCoinType = GoodsCoinCategory.None;
    private bool m_bShowCartGuide = false;

    //是否在新手引导中
    private bool m_bInGuide = false;
    private bool m_bGuideCloseMall = false;
	//界面打开状态数据
    private UIMallExData mExData = null;
    /// <summary>
    /// Tracks whether the sort button group is open. OnClick_ChangeSort toggles it and SortFitler
    /// forces it back to false.
    /// </summary>
    private bool m_isSortChangeBtnGroupShow = false;

	//搜索UI
	private SearchUI m_SearchUI;
	//是否已经拿到所有的Class属性
	bool mIsInitClothAttr = false;
    #endregion
    #region location attribute
    /// <summary>
    /// Tells UIMgr which window this is. It is also passed as the caller ID to windows opened from
    /// the mall and to RevertMainPlayer.
    /// </summary>
    public override UIFlag UIID
    {
        get { return UIFlag.ui_mall; }
    }
    /// <summary>
    /// Exposes the fitting state. For example, the cart window reaches it through
    /// MallCartParam.UIMallCtl.
    /// </summary>
    public MallFitting Fitting
    {
        get { return m_MallFitting; }
    }
    public bool InGuide
    {
        get { return m_bInGuide; }
    }
    #endregion
    /// <summary>
    /// The item most recently passed to ProcDress. Undress, buy, wish, restore, role change and
    /// goods refresh all set it back to null.
    /// </summary>
    public CItemInfo ClickedGoods
    {
        get { return m_clickedGoods; }
    }
    //获取当前的角色
    private PlayerBase CurrentPlayer
    {
        // Returns the main player when the gender filter matches the player's own sex, and the
        // other-sex model otherwise. That model can still be null before ChangeRoleModel has built
        // it.
        get { return (MallGenderFilter.GenderFilter == m_sexyTypeSelf) ? m_playerMain : m_playerOtherSex; }
    }
	public ESerchUIUseAddress SerchUIUseAddress
	{
		get
		{
			return ESerchUIUseAddress.Mall;
		}
	}
	#region IUISearchHandler
	/// <summary>
	/// Blank or whitespace-only names are ignored. Only the emptiness test uses the trimmed text;
	/// the grid receives the name as typed. Clearing mLastGoodsType makes the next category click
	/// reload the grid even if it is the same category as before.
	/// </summary>
	public void OnSearchName(string itemName)
	{
		if (string.IsNullOrEmpty(itemName.Trim()))
			return;
		this.mLastGoodsType = null;
		m_MallGoodsGrid.RefreshGoods_ByGoodsName(itemName);
	}
	/// <summary>
	/// Translates the search filter into a GoodsType and searches by that type and attribute byte.
	/// mLastGoodsType is cleared for the same reason as in OnSearchName.
	/// </summary>
	public void OnSearchAttribute(PrideLor.Client.Common.EItemSearchFilter filter, byte nAttr)
	{
		this.mLastGoodsType = null;
		m_MallGoodsGrid.RefreshGoods_ByAttribute(GetSearchType(filter), nAttr);
	}
	
	/// <summary>
	/// Returns the seven filters the search panel offers, in display order. A new list is built on
	/// every call.
	/// </summary>
	public List<PrideLor.Client.Common.EItemSearchFilter> GetFilterList()
	{
		List<PrideLor.Client.Common.EItemSearchFilter> typeList = new List<PrideLor.Client.Common.EItemSearchFilter>{EItemSearchFilter.HAIR, EItemSearchFilter.JACKET, EItemSearchFilter.PANT, EItemSearchFilter.SHOES, EItemSearchFilter.HANDWING, EItemSearchFilter.TATTOO, EItemSearchFilter.OTHER};
		return typeList;		
	}
	
	
	/// <summary>
	/// Converts each offered filter to its GoodsType byte, in the same order. For example, HAIR
	/// becomes HAIRSTYLE and PANT becomes TROUSERS. MallGoodsData.SetAttribute receives this list.
	/// </summary>
	public List<byte> GetGoodsTypeList()
	{
		List<byte> list = new List<byte>();
		List<PrideLor.Client.Common.EItemSearchFilter> strType = this.GetFilterList();
		
		for (int i = 0; i < strType.Count; i++)
		{
			list.Add((byte)this.GetSearchType(strType[i]));
		}
		return list;
	}
	
	/// <summary>
	/// PROPS, BADGE and WEDDINGRING have mappings here even though GetFilterList does not offer
	/// them. Any filter without a case maps to HOT and is logged.
	/// </summary>
	private PrideLor.Client.Common.GoodsType GetSearchType(PrideLor.Client.Common.EItemSearchFilter filter)
	{
		// 搜索道具的类型
		PrideLor.Client.Common.GoodsType goods = PrideLor.Client.Common.GoodsType.OTHER;
		switch (filter)
		{
			// 发型
			case PrideLor.Client.Common.EItemSearchFilter.HAIR:
				goods = PrideLor.Client.Common.GoodsType.HAIRSTYLE;
				break;
			// 上衣
			case PrideLor.Client.Common.EItemSearchFilter.JACKET:
				goods = PrideLor.Client.Common.GoodsType.JACKET;
				break;
			// 裤子
			case PrideLor.Client.Common.EItemSearchFilter.PANT:
				goods = PrideLor.Client.Common.GoodsType.TROUSERS;
				break;
			// 鞋子
			case PrideLor.Client.Common.EItemSearchFilter.SHOES:
				goods = PrideLor.Client.Common.GoodsType.SHOES;
				break;
			// 道具
			case PrideLor.Client.Common.EItemSearchFilter.PROPS:
				goods = PrideLor.Client.Common.GoodsType.PROPS;
				break;
			// 徽章
			case PrideLor.Client.Common.EItemSearchFilter.BADGE:
				goods = PrideLor.Client.Common.GoodsType.BADGE;
				break;
			// 翅膀或者坐骑
			case PrideLor.Client.Common.EItemSearchFilter.HANDWING:
				goods = PrideLor.Client.Common.GoodsType.HANDWING;
				break;
			// 婚戒
			case PrideLor.Client.Common.EItemSearchFilter.WEDDINGRING:
				goods = PrideLor.Client.Common.GoodsType.WEDDINGRING;
				break;
			case PrideLor.Client.Common.EItemSearchFilter.OTHER:
				goods = PrideLor.Client.Common.GoodsType.OTHER;
				break;
			case PrideLor.Client.Common.EItemSearchFilter.TATTOO :
				goods = PrideLor.Client.Common.GoodsType.TATTOO;
			  break;
			default:
				goods = PrideLor.Client.Common.GoodsType.HOT;
				UnityEngine.Debug.Log("On Choose Item Filter Error!");
				break;
		}
		return goods;
	}
	#endregion
	#region MONO
	/// <summary>
	/// Start runs once per component, while OnShowWnd runs on every open. So handler registration
	/// and the one-time goods request live here.
	/// </summary>
	void Start()
    {
        this.RegisterMsg();
		// Vector3.Scale multiplies component-wise. A local scale of (1,1,1) under a root scale of
		// (0.5,0.5,0.5) becomes (0.5,0.5,0.5).
		m_CartEffectPs.transform.localScale = Vector3.Scale(m_CartEffectPs.transform.localScale, CommonFunc.GetRootScale(m_CartEffectPs.gameObject));
        this.RequestMallGoods();
    }

    /// <summary>
    /// The cart bubble, the cart effect and the count label follow MallCartData.Count on every
    /// frame. An empty cart hides both effects and blanks the label.
    /// </summary>
    void Update()
    {
        if (MallCartData.Count > 0)
        {
            this.m_BubbleEffect.SetActive(true);
            this.m_CartEffect.SetActive(true);
            m_lblGoodsCount.text = MallCartData.Count.ToString();
        }
        else
        {
            this.m_BubbleEffect.SetActive(false);
            this.m_CartEffect.SetActive(false);
            m_lblGoodsCount.text = string.Empty;
        }

        // The save effect is checked only while the fitting is valid, and at most once every 0.5
        // seconds rather than every frame. At 60 fps that is about every 30 frames.
        if (this.Fitting.IsValid())
        {
            m_fIntervalSaveEffect += Time.deltaTime;
            if (m_fIntervalSaveEffect >= 0.5f)
            {
                m_fIntervalSaveEffect = 0.0f;
                bool bValidForSave = false;
                List<uint> lstWantBuy = this.Fitting.GetNeedBuyList();
                if (lstWantBuy.Count > 0)
                {
                    bValidForSave = true;
                }
                // The save effect is shown only while the fitting holds at least one item that
                // still needs to be bought.
                this.m_SaveEffect.SetActive(bValidForSave);
            }
        }
        else
        {
            this.m_SaveEffect.SetActive(false);
        }
    }
	#endregion

    /// <summary>
    /// Routes each server message type to its handler. The goods, buy, wish, enter-mall and
    /// experience-card replies complete requests that this class sends elsewhere.
    /// </summary>
    private void RegisterMsg()
    {
 	    NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPt, new NetMsgProcessor(this.OnRefreshPt));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshMoney, new NetMsgProcessor(this.OnRefreshMoney));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPtBind, new NetMsgProcessor(this.OnRefreshPtBind));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, new NetMsgProcessor(this.OnGetGoodsResult));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_BUYRESULT, new NetMsgProcessor(this.OnBuyResult));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FinishedFirstPayment, new NetMsgProcessor(this.OnGetFirstReChargeGift));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_EnterMallRes, new NetMsgProcessor(this.OnEnterMallRemaind));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CanSocialShareFirst, new NetMsgProcessor(this.OnCanSocialShareFirst));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_DESIRERESULT, new NetMsgProcessor(this.OnDesireResult));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_AllGoodsInfo, new NetMsgProcessor(this.OnMallGoodsChanged));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReceiveGuideExperienceCard, new NetMsgProcessor(this.OnReceiveGuideExperienceCard));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALLAction_RefreshInfoRes, new NetMsgProcessor(this.OnRefreshGoods));
    }

    /// <summary>
    /// Runs on every OnShowWnd. It creates the mall switch control, stops its loading animation and
    /// registers CancelTips as a callback.
    /// </summary>
    private void CreatePrefab()
    {
        m_SwitchControl = m_PrefabMallSwitch.CreateItemPrefab<MallSwitchControl>();
        if (m_SwitchControl != null)
        {
            m_SwitchControl.InitMallSwitch(this);
            m_SwitchControl.LoadingAni(false);
            m_SwitchControl.Register(CancelTips);
        }
    }

    /// <summary>
    /// Makes the switch tip visible and plays its alpha tween from the start.
    /// </summary>
    private void ResetTips()
    {
        if (m_TweenTips != null)
        {
            m_TweenTips.gameObject.SetActive(true);
            m_TweenTips.Reset();
            m_TweenTips.Play(true);
        }
    }

    /// <summary>
    /// Hides the switch tip and resets its tween, so a later ResetTips plays it again from the
    /// start.
    /// </summary>
    private void CancelTips()
    {
        if (m_TweenTips != null)
        {
            m_TweenTips.gameObject.SetActive(false);
            m_TweenTips.Reset();
        }
    }
    /// <summary>
    /// ExData can be a UIMallExData, which picks the starting category, or a bool, which makes the
    /// switch tip play. In the bool case the cast yields null, so the category falls back to All.
    /// _InitWnd runs before the base call.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        this.CreatePrefab();
        mExData = wndData.ExData as UIMallExData;
        _InitWnd();
        if (wndData.ExData is bool)
        {
            ResetTips();
        }
        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd()
    {
        _InitWnd();
        base.OnRefreshWnd();
    }

    protected override void OnEnable()
    {
        // The download-end listener is added and removed together with the component's enable
        // state, so it only fires while the mall is enabled.
        Messenger<object>.AddListener("DOWNROLERES_END", OnDownLoadClothEnd);
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        Messenger<object>.RemoveListener("DOWNROLERES_END", OnDownLoadClothEnd);
        base.OnDisable();
    }

    /// <summary>
    /// If the full-screen preview is still showing when a role resource download ends, OnClickFull
    /// rebuilds it so the new resources appear.
    /// </summary>
    private void OnDownLoadClothEnd(object arg1)
    {
        if (m_FullShow != null && m_FullShow.gameObject.activeSelf)
        {
            OnClickFull();
        }
    }

    /// <summary>
    /// Resets the window for a fresh visit. The order matters: the player reference must be set
    /// before _InitMallControl reads RoleAttr, and goods and listeners are set up afterwards.
    /// </summary>
    private void _InitWnd()
    {
        CancelTips();
        mCurGoodsCoinType = GoodsCoinCategory.ALL;
        MallUICategory category = MallUICategory.All;
        if (this.mExData != null
            && mExData != null)
            category = mExData.m_Category;

        if (m_FullShow != null)
        {
            m_FullShow.Init();
        }

        // 刷新数据
        if (this.PreWndID == UIFlag.ui_room && CSceneBehaviour.Current != null)
        {
            RoomScene scene = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();
            if (scene != null)
            {
                RoomData.HasInEquip = true;
				GameMsgBase gMsg = null;
				if (RoomData.RoomType == CreateRoomType.Fairy)
				{
					GameMsg_C2S_NewChangeRoleRoomState stateMsg = new GameMsg_C2S_NewChangeRoleRoomState();
					stateMsg.m_nRoomType = (byte)RoomData.RoomType;
					stateMsg.m_nRoleRoomState = (byte)RoleRoomState.MallChangeCloth;
					gMsg = stateMsg;
				}
				else
				{
					GameMsg_C2S_InEquip inMsg = new GameMsg_C2S_InEquip();
					inMsg.m_nRoomType = (byte)RoomData.RoomType;
					gMsg = inMsg;
				}
				NetworkMgr.SendMsg(gMsg);
			}
        }

        // 获取主角
        m_playerMain = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
        // The move type is saved here so OnHideWnd can put it back. Meanwhile the system default
        // move type is used for the preview.
        m_LastPlayerMoveType = m_playerMain.PlayerMoveType;
        m_playerMain.PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;

        m_playerMain.ChangeClothToTransform(false);
        // Attaches the curtain to the main player on the Curtain layer. ChangeRoleModel later
        // switches it between models.
        mPlayerCurtain.Init(m_playerMain, GameLayer.Curtain);
        // The handbook button follows the Handbook function switch.
        m_BtnHandbook.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Handbook));

        // 首先加载商城的服饰信息
        _InitMallControl(category);

        // Must run after _InitMallControl, because the callback reads mCurGoodsCoinType.
        if (m_MallButtonEnable != null)
            m_MallButtonEnable.Init(m_MallUICategoryInfoFactory, CallbackRefreshTab);

        // Only on the first mall visit this session, the client sends EnterMall and waits for
        // EnterMallRes, which OnEnterMallRemaind handles. The flag is cleared on every pass, so
        // later opens skip this request.
        if (MainLogic.FirstEnterMall)
        {
            GameMsg_C2S_EnterMall msg = new GameMsg_C2S_EnterMall();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MALL_EnterMallRes);
        }
        MainLogic.FirstEnterMall = false;

        m_bHasRevert = false;

        // Started by name so that OnHideWnd can stop it with StopCoroutine("InitSharePhoto").
        StartCoroutine("InitSharePhoto");
        InitPhotoCaptureControl();

		AddEventListerer();

		// Sent on every open, unlike the first-visit EnterMall request.
		GameMsg_C2S_MALLAction_EnterMall enterMallActionMsg = new GameMsg_C2S_MALLAction_EnterMall();
		NetworkMgr.SendMsg(enterMallActionMsg);
		
	    // Reports the open-mall quest action. DONT_REQUIRE_LISTENER keeps the broadcast from
	    // failing when no quest listener exists.
	    Messenger<uint>.Broadcast("QuestFunction", (uint)PrideLor.Client.Data.Quest.CompleteUseFunction.UF_OpenMall, MessengerMode.DONT_REQUIRE_LISTENER);

        // When the mall is reached from the wedding ring window, it opens on the ring category.
        // OnHideWnd then sets ReturnToRingUI.
        if (PreWndID == UIFlag.ui_weddingring)
        {
            OnActivateBadgeRing();
        }
    }

    /// <summary>
    /// Requests the goods list only when MallGoodsData has not loaded it yet, with nGoodType 0, and
    /// waits for GETGOODSRESULT. That reply triggers OnGetGoodsResult.
    /// </summary>
    private void RequestMallGoods()
    {
		if(!MallGoodsData.IsGoodsLoaded)       
		{
			GameMsg_C2S_MallGoodsInfo msg = new GameMsg_C2S_MallGoodsInfo();
			msg.nGoodType = 0;
			NetworkMgr.SendMsg(msg);   
			
			MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT);
		}
    }

    /// <summary>
    /// Each listener added here is removed in RemoveEventListener, which OnHideWnd calls.
    /// </summary>
    private void AddEventListerer()
    {
        if (m_NewGuideMgr != null)
        {
            m_NewGuideMgr.AddHideGuideDialogListener();
        }
        Messenger<ShareUIFlag, string>.AddListener("ShareSuc", OnShareHandler);
        Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.AddListener("MallSwitch_CloseMainMall", SwitchToOtherMall);
        Messenger.AddListener("NewGuide_RefreshMall_NewGuideArrow", ShowNewGuideArrow);
    }

    private void RemoveEventListener()
    {
        if (m_NewGuideMgr != null)
        {
            m_NewGuideMgr.RemoveHideGuideDialogListener();
        }
        Messenger<ShareUIFlag, string>.RemoveListener("ShareSuc", OnShareHandler);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.RemoveListener("MallSwitch_CloseMainMall", SwitchToOtherMall);
        Messenger.RemoveListener("NewGuide_RefreshMall_NewGuideArrow", ShowNewGuideArrow);
    }

    /// <summary>
    /// Applies only to shares from the mall while the share reward has not been claimed yet. The
    /// fitted item IDs are sent back to the server with m_nUIFlag 1.
    /// </summary>
    private void OnShareHandler(ShareUIFlag uiFlag, string exData)
    {
        CMallShareActivityInfo shareDressActivity = AllActivityData.m_MallShareActivitiInfo;
        if (uiFlag == ShareUIFlag.Mall)
        {
            bool bIsAlreadyGet = shareDressActivity.m_IsAlreadyGet;
            if (bIsAlreadyGet == false)            
            {
                ActivityMallShareData shareData = new ActivityMallShareData();
                // Entries that are zero or fail to parse are dropped. For example, "1001|0|x|1002"
                // yields 1001 and 1002.
                string[] strFittingItem = exData.Split(m_SplitFlag);
                if (strFittingItem.Length > 0)
                {
                    uint usFittingID = 0;
                    for(int i=0; i<strFittingItem.Length; i++)                    
                    {
                        usFittingID = 0;
                        uint.TryParse(strFittingItem[i], out usFittingID);
                        if (usFittingID != 0)
                        {
                            shareData.m_ListFittingCloth.Add(usFittingID);
                        }
                    }
                    
                }
                
                NetworkMgr.SendMsg(new GameMsg_C2S_ActivitySocialShare() { m_nUIFlag = 1, m_SocialData = shareData });
            }
        }
    }

    /// <summary>
    /// Detaches any existing capture first, so repeat calls from OnCanSocialShareFirst and
    /// OnFullShowBack do not stack. The camera-based capture is used only when the share activity
    /// is open, the mall share state is active and the activity info is not null. If that info is
    /// null, nothing is attached.
    /// </summary>
    private void InitPhotoCaptureControl()
    {
        CMallShareActivityInfo shareDressActivity = AllActivityData.m_MallShareActivitiInfo;
        PhotoCaptureControl.DettachPhotoCapture();
        if (shareDressActivity != null && shareDressActivity.m_IsOpenShare)
        {
            bool bIsActive = ShareData.GetShareState(ShareUIFlag.Mall);
            if (bIsActive)
            {
                CMallShareActivity info = shareDressActivity.m_MallShareInfo;
                if (info != null)
                {
                    PhotoCaptureControl.AttachPhotoCaptureCamera(m_ShareDock,
                                                                 m_SharePhotoCtrl.GetSharePhotoCamera(),
                                                                 m_SharePhotoCtrl.GetRoleCamTopLeftDock(),
                                                                 m_SharePhotoCtrl.GetRoleCamBottomRightDock(),
                                                                 OnStartPhotoCapture,
                                                                 OnEndPhotoCapture,
                                                                 ShareUIFlag.Mall,
                                                                 info.m_strActionName);
                }
            }
            else
            {
                PhotoCaptureControl.AttachPhotoCapture(m_ShareDock, true);
            }
        }
        else
        {
            PhotoCaptureControl.AttachPhotoCapture(m_ShareDock, true);
        }
    }

    /// <summary>
    /// Steps the nested enumerator once per frame. After it finishes, the window is marked
    /// ReadyShow and the guide experience card is requested.
    /// </summary>
    private IEnumerator InitSharePhoto()
    {
        IEnumerator itor = m_SharePhotoCtrl.InitSharePhoto();
        while (itor.MoveNext())
        {
            yield return null;
        }

        ReadyShow = true;

        RequestExperienceCard();
    }

    /// <summary>
    /// Undoes what _InitWnd set up: the curtain, the role change, the room equip flag, the filters,
    /// the fitting, the move type, the role cameras, the share setup and the listeners.
    /// </summary>
    public override void OnHideWnd()
    {
        mPlayerCurtain.OnHide();
        StopCoroutine("ChangeRoleModel");
        RoomData.HasInEquip = false;
        this.ClearFilterState();
        // 还原试换的角色
        if (m_bHasRevert == false && m_playerMain != null)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(ProcBefroeHideWind());
        }
        if (m_playerMain != null)
        {
            // Puts back the move type saved in _InitWnd.
            m_playerMain.PlayerMoveType = m_LastPlayerMoveType;
            m_playerMain.DestroyUIRoleCamera();
        }

        if (m_playerOtherSex != null)
        {
            m_playerOtherSex.DestroyUIRoleCamera();
        }
        StopCoroutine("InitSharePhoto");
        m_SharePhotoCtrl.ReleaseBGTexture();

        PhotoCaptureControl.DettachPhotoCapture();
        RemoveEventListener();
        mExData = null;
		if (m_SearchUI != null)
		{
			m_SearchUI.ClearCacheData();
		}

        // Leaving for the dance group window clears PreWndID. Returning to the wedding ring window
        // flags it to reopen the ring UI.
        if (PreWndID == UIFlag.ui_mydancegroup)
        {
            PreWndID = UIFlag.none;
        }
        else if(PreWndID == UIFlag.ui_weddingring)
        {
            WeddingRingData.ReturnToRingUI = true;
        }
        base.OnHideWnd();
    }

    /// <summary>
    /// Builds a UI role camera over the preview corners, sets the model as the preview target and
    /// starts fitting on it. A null player is only logged.
    /// </summary>
    private void _SetShowPlayer(PlayerBase playerShow)
    {
        if (null != playerShow)
        {
            playerShow.CreateUIRoleCamera(m_PlayerTL.position, m_PlayerBR.position, m_MainCamera, new CameraLevel(CameraLevel.UIPlayer));
            AllPlayBase showPlayer = new AllPlayBase(playerShow, null);
            m_PlayerControl.TargetPlayer = showPlayer;
            m_MallFitting.BeginFitting(playerShow);
        }
        else
        {
            UnityEngine.Debug.LogError("_SetShowPlayer() error: player is null.");
        }
    }

    /// <summary>
    /// Every visit starts with an empty cart and balances taken from RoleAttr. The player's own sex
    /// becomes the initial gender filter through ChangeRoleByGender.
    /// </summary>
    private void _InitMallControl(MallUICategory category)
    {
        this.ClearData();

        MallCartData.Clear();

        _InitData_Badge();
        this.SetRechargeBtn();
        this.SetCoinMValue(m_playerMain.RoleAttr.Pt.ToString());
        this.SetCoinGValue(m_playerMain.RoleAttr.Money.ToString());
        this.SetCoinMbindValue(m_playerMain.RoleAttr.PtBind.ToString());

        m_sexyTypeSelf = (m_playerMain.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female);
        this.ChangeRoleByGender(m_sexyTypeSelf, category);
    }

    /// <summary>
    /// Only forgets the clicked item; the fitting and the cart stay as they are.
    /// </summary>
    public void ClearData()
    {
        m_clickedGoods = null;
        
    }

    /// <summary>
    /// Returns both checkboxes to "all", clears the filters remembered for the skip check and
    /// resets the sort to SortType_Begin. After this, the next _RefreshMallGoods always rebuilds
    /// the grid.
    /// </summary>
    private void ClearFilterState()
    {
        m_chkGoodsTypeAll.CheckedGradually = true;
        m_chkGoodsTypeCoinAll.CheckedGradually = true;
        this.mLastGoodsType = null;
        this.mLastGoodsCoinType = GoodsCoinCategory.None;
        this.mCurGoodsType = null;
        this.mLastGoodsCoinType = GoodsCoinCategory.None;
        MallGoodsData.CurSortType = SortType.SortType_Begin;
    }

    /// <summary>
    /// Clears the UI of every badge slot. The fitting state itself is not touched.
    /// </summary>
    private void _InitData_Badge()
    {        
        for(ushort i=0; i<m_arrMallBadgeGrid.Length; i++)
        {                   
            m_arrMallBadgeGrid[i].InitBadgeGrid();
        }
    }

    /// <summary>
    /// Each refresh handler casts the message and ignores any message of another type.
    /// </summary>
    private void OnRefreshPt(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshPt gmsg = msg as GameMsg_S2C_RefreshPt;
        if (gmsg != null)
        {
            this.SetCoinMValue(gmsg.nPt.ToString());
        }
    }

    private void OnRefreshMoney(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshMoney gmsg = msg as GameMsg_S2C_RefreshMoney;
        if (gmsg != null)
        {
            this.SetCoinGValue(gmsg.nMoney.ToString());
        }
    }

    private void OnRefreshPtBind(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshPtBind gmsg = msg as GameMsg_S2C_RefreshPtBind;
        if (gmsg != null)
        {
            this.SetCoinMbindValue(gmsg.nPtBind.ToString());
        }
    }

    /// <summary>
    /// 进入商城时，扣款提醒
    /// </summary>
    /// <param name="msg"></param>
    private void OnEnterMallRemaind(GameMsgBase msg)
    {
        // A notify flag from the server shows the money-clear reminder, unless the HideForIos
        // switch is on.
        GameMsg_S2C_EnterMallRes gMsg = msg as GameMsg_S2C_EnterMallRes;
        if (gMsg != null
            && gMsg.m_bNotify
            && !SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
        {
            string strMsg = SystemTips.GetTipsContent("Goods_MoneyWillBeClear");
            if (!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
            {
                TipsBoxMgr.ShowOKTipsBox(strMsg);
            }
        }
    }

    private void SetCoinMValue(string coin)
    {
        this.m_lblMValue.text = coin;
    }

    private void SetCoinGValue(string coin)
    {
        this.m_lblGValue.text = coin;
    }

    private void SetCoinMbindValue(string coin)
    {
        this.m_lblMbindValue.text = coin;
    }
	
	/// <summary>
	/// Does nothing until the goods are loaded. Clearing the filter state first makes sure the
	/// category refresh is not skipped.
	/// </summary>
	private void _LoadMallGoods(MallUICategory category)
	{
        if (MallGoodsData.IsGoodsLoaded == true)
        {
            this.ClearFilterState();

            this._RefreshMallGoodsByUICategory(category);
        }
    }

    /// <summary>
    /// Once all goods have arrived, the All category is shown and the search attribute types are
    /// registered.
    /// </summary>
    private void OnGetGoodsResult(GameMsgBase msg) // all goods message has recived
    {
		this._LoadMallGoods(MallUICategory.All);
		MallGoodsData.SetAttribute(this.GetGoodsTypeList());
    }

    /// <summary>
    /// nResult 0 means success. A buy from source type 1 clears the clicked item and refreshes the
    /// grid; source type 0 changes nothing beyond the guide flag.
    /// </summary>
    private void OnBuyResult(GameMsgBase msg)
    {
        GameMsg_S2C_MallMallBuyResult gMsg = msg as GameMsg_S2C_MallMallBuyResult;
        if (gMsg != null)
        {
            if (gMsg.nResult == 0)
            {
                if (gMsg.nBuyFromType == 0)
                {
                }
                else if (gMsg.nBuyFromType == 1)
                {
                    this.ClearData();
                    m_MallGoodsGrid.RefreshList();
                }

                m_bShowCartGuide = false;
            }
        }
    }

    /// <summary>
    /// An empty dictionary opens nothing. During the mall guide, opening the cart finishes guide
    /// step 10. The cart window gets this control so it can reach the fitting.
    /// </summary>
    private void _ShowUI_MallCart(Dictionary<uint, PrideLor.Client.Network.Mall.MallGood> dicMallGoods, CartControl.CartType nCartType)
    {
        if (dicMallGoods.Count <= 0)
        {
            return;
        }
        if (this.IsShowMallGuide())
        {
            this.FinishGuideStep(NewGuideStep.Mall, 10);
        }
        MallCartParam param = new MallCartParam();
        param.CartGoods = dicMallGoods;
        param.CartType = nCartType;
        param.UIMallCtl = this;
        param.IsRefreshData = false;
        UIMgr.ShowUISync(UIFlag.ui_mallcart, param);
    }	

    /// <summary>
    /// Collects every fitted item that still needs buying and that exists in the mall. Wedding
    /// rings are left out unless the player has a married couple. If nothing is left, no cart
    /// opens.
    /// </summary>
    private void OnClick_SaveImage()
    {
        Dictionary<uint, PrideLor.Client.Network.Mall.MallGood> dicMallGood = new Dictionary<uint, PrideLor.Client.Network.Mall.MallGood>();
        List<uint> lstWantBuy = this.Fitting.GetNeedBuyList();
        int nCount = lstWantBuy.Count;
        for (int i = 0; i < nCount; i++)
        {
            uint usItemType = lstWantBuy[i];
            PrideLor.Client.Network.Mall.MallGood mallGoods = MallGoodsData.GetMallGoods(usItemType);
            if (null != mallGoods)
            {
				// 没有结婚，也不显示戒指界面
				if (mallGoods.m_ItemInfo.IsWeddingRing() 
					&& (! CoupleData.m_HasCouple || (CoupleData.m_HasCouple && !CoupleData.m_MyCoupleInfo.m_HasMarried)))
				{
					continue;
				}
				else
				{
					dicMallGood[usItemType] = mallGoods;
				}
            }
        }

        if (dicMallGood.Count == 0)
        {
            return;
        }

        this._ShowUI_MallCart(dicMallGood, CartControl.CartType.SaveCurrent);
    }

    private void OnClickMallHelpBtn()
    {
        this.m_HelpUI.gameObject.SetActive(true);
        this.m_HelpUI.SetHelp(MallGoodsData.m_strMallHelpTitle, MallGoodsData.m_strMallHelpContent);
        this.m_HelpUI.Show();
    }
    
    /// <summary>
    /// Sets m_bHasRevert first so OnHideWnd does not start another revert. It then reverts the main
    /// model, ends fitting on both models, destroys the other-sex model and releases its position
    /// slot, and restores the main player. The loading overlay stays up the whole time.
    /// </summary>
    private IEnumerator ProcBefroeHideWind()
    {
        m_bHasRevert = true;
        LoadingMgr.ShowLoading(true);
        
        IEnumerator itor = m_MallFitting.Revert(m_playerMain, false);
        while (itor.MoveNext())
        {
            yield return null;
        }
        m_MallFitting.EndFitting(m_playerMain);
        if (m_playerOtherSex != null)
        {
            m_MallFitting.EndFitting(m_playerOtherSex);
            // The field is cleared before the destroy coroutine runs, so code that runs during the
            // destroy already sees no other-sex model.
            PlayerBase tempMale = m_playerOtherSex;
            m_playerOtherSex = null;
            ObjectPositionData.UnRegistModelPosition(m_playerOtherSexPos);
            itor = tempMale.DestroyPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        itor = CommonLogicData.UnityLogic.RevertMainPlayer(this.UIID);
        while (itor.MoveNext())
        {
            yield return null;
        }

        LoadingMgr.ShowLoading(false);
    }

    /// <summary>
    /// During the bag guide, pressing return finishes bag guide step 2 before the exit checks run.
    /// </summary>
    private void OnClick_Return()
    {
        if (IsShowBagGuide())
        {
            this.FinishGuideStep(NewGuideStep.Item_Bag, 2);
        }

        CloseMainMall(ExitMallCB);
    }

    /// <summary>
    /// A non-empty cart asks for confirmation first. Otherwise unbought fitted items ask. If
    /// neither applies, or NeedExitTips is false, closeFunction runs at once. Choosing no runs
    /// nothing.
    /// </summary>
    private void CloseMainMall(CallBKNoData closeFunction)
    {
        if(NeedExitTips())
        {
            if (MallCartData.Data.Count > 0)
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_ExitMall_RemindCart"),
                                                closeFunction, null);
            }
            else
            {
                List<uint> lstWantBuy = this.Fitting.GetNeedBuyList();
                if (lstWantBuy.Count > 0)
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_ExitMall_RemindFitting"), closeFunction, null);
                }
                else
                {
                    closeFunction();
                }
            }
        }
        else
        {
            closeFunction();
        }
    }

    private void SwitchToOtherMall()
    {
        CloseMainMall(ExitMallBySwitch);        
    }

    /// <summary>
    /// The exit confirmation is skipped during the guide and while the player has a TransformID
    /// other than 0.
    /// </summary>
    private bool NeedExitTips()
    {
        bool bFlag = true;
        if(this.InGuide)
        {
            bFlag = false;
        }

        if (m_playerMain != null && m_playerMain.RoleAttr.TransformID != 0)
        {
            bFlag = false;
        }

        return bFlag;
    }

    /// <summary>
    /// Exits and opens the next mall only when the switch control exists.
    /// </summary>
    private void ExitMallBySwitch()
    {
        if (m_SwitchControl != null)
        {
            this.ProcExitMall();
            this.m_SwitchControl.OpenNextMall();
        }
    }

    private void ExitMallCB()
    {        
        this.ProcExitMall();
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// Starts the revert without waiting for it. If the room has already been quit, the room is
    /// destroyed and the player is sent to the lobby with the quit tip. Otherwise, when the mall
    /// was opened from a room, the server gets the exit counterpart of the message _InitWnd sent.
    /// </summary>
    private void ProcExitMall()
    {
        MainCoroutine.mainCoroutine.StartCoroutine(this.ProcBefroeHideWind());

        if (CSceneBehaviour.Current != null)
        {
            RoomScene scene = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();
            if (scene != null)
            {
                if (RoomData.HasQuit)
                {
                    BackToWorldData exData = new BackToWorldData();
                    exData.m_strTips = RoomData.QuitTips();
                    RoomData.DestroyRoom();
                    SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_lobby, exData));
                }
                else
                {
                    // 对服务器发送消息
                    if (this.PreWndID == UIFlag.ui_room)
                    {
                        if (RoomData.RoomType == CreateRoomType.Fairy)
                        {
                            // In Fairy rooms the host returns in the Ready state and any other
                            // member returns in Wait.
                            RoleRoomState state = RoleRoomState.Wait;
                            GameMsg_C2S_NewChangeRoleRoomState msg = new GameMsg_C2S_NewChangeRoleRoomState();
                            msg.m_nRoomType = (byte)RoomData.RoomType;
                            if (RoomData.IsHost)
                            {
                                state = RoleRoomState.Ready;
                            }
                            msg.m_nRoleRoomState = (byte)state;
                            NetworkMgr.SendMsg(msg);
                        }
                        else
                        {
                            GameMsg_C2S_OutEquip msg = new GameMsg_C2S_OutEquip();
                            msg.m_nRoomType = (byte)RoomData.RoomType;
                            NetworkMgr.SendMsg(msg);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Toggles the sub-menu FSM and lets m_MallButtonEnable refresh the tab buttons.
    /// </summary>
    private void OnClick_UseFilter()
    {
        m_FSMSubMenu.SendEvent("OnClick");
        RefreshTab();
    }

    private void OnClick_UICart()
    {
        this._ShowUI_MallCart(MallCartData.Data, CartControl.CartType.Default);
    }	

    /// <summary>
    /// A non-empty cart asks before leaving for the bag; an empty cart leaves at once.
    /// </summary>
    private void OnClick_ItemBag()
    {
        if (MallCartData.Data.Count > 0)
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_ExitMall_RemindCart"), SwitchUIToItemBag, null);
        }
        else
        {
            this.SwitchUIToItemBag();    
        }
    }

    /// <summary>
    /// Goes through the same exit confirmation, then opens the VIP window. The previous window and
    /// this window's ID are passed on for the return path.
    /// </summary>
    private void OnClickVIP()
    {
        CloseMainMall(delegate
        {
            this.ProcExitMall();
            UIMgr.ShowUISync(UIFlag.ui_vip, this.PreWndID, true, this.UIID);
        });
    }

    private void SwitchUIToItemBag()
    {
        MainCoroutine.mainCoroutine.StartCoroutine(this.EnterItemBag());
    }

    /// <summary>
    /// The full revert is waited for before the bag window loads, and the overlay covers both
    /// steps.
    /// </summary>
    private IEnumerator EnterItemBag()
    {
        LoadingMgr.ShowLoading(true);
        IEnumerator itor = this.ProcBefroeHideWind();
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = UIMgr.ShowUIAsync(UIFlag.ui_itembag, this.UIID, null, this.UIID);
        while (itor.MoveNext())
        {
            yield return null;
        }

        LoadingMgr.ShowLoading(false);
    }

	/// <summary>
	/// The search panel is created the first time it is needed. The attribute types are set while
	/// mIsInitClothAttr is false. This window is then set as the panel's handler.
	/// </summary>
	private void OnClick_SearchGoods()
	{
		if (m_SearchUI == null)
		{
			m_SearchUI = m_PrefabSearchUI.CreateItemPrefab<SearchUI>();
		}

		if (m_SearchUI != null)
		{
			if(!mIsInitClothAttr)
			{
				MallGoodsData.SetAttribute(this.GetGoodsTypeList());
			}
			
			m_SearchUI.gameObject.SetActive(true);
			m_SearchUI.SetHandler(this);
		}
	}

    /// <summary>
    /// Resets the grid first. When recharge is open both in SystemManager and in SystemSetting, the
    /// first-recharge window opens for players who have not made a first recharge while that
    /// feature is on. In every other open case the recharge request goes straight through.
    /// </summary>
    private void OnClick_Charge()
    {
        m_MallGoodsGrid.ResetGrid();
        if (SystemManager.SysMgr.m_RechargeOpen && SystemSetting.IsOpenCharge())
        {
            if (SystemManager.SysMgr.m_FirstRechargeOpen)
            {
                PlayerBase newPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
                if (newPlayer != null)
                {
                    if (newPlayer.RoleAttr.HasFirstReCharge)
                    {
                        MainLogic.RequestRecharge();
                    }
                    else
                    {
                        UIMgr.ShowUISync(UIFlag.ui_firstrecharge, this.UIID, null);
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("UIMallControl OnClick_Charge, NewPlayer can not be null.");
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

    /// <summary>
    /// The recharge button is visible only when the Recharge function switch and the charge setting
    /// are both on. Its text shows the first-recharge label until the player has made a first
    /// recharge.
    /// </summary>
    private void SetRechargeBtn()
    {
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            m_RechargeBtnWord.cachedTransform.parent.gameObject.SetActive(true);
            PlayerBase newPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
            if (SystemManager.SysMgr.m_FirstRechargeOpen && newPlayer != null && !newPlayer.RoleAttr.HasFirstReCharge)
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
    /// Once the first payment is done, the button shows the plain recharge label.
    /// </summary>
    private void OnGetFirstReChargeGift(GameMsgBase msg)
    {
        m_RechargeBtnWord.text = SystemTips.GetTipsContent("Goods_Recharge");
    }
	
	private void OnClick_RevertImage()
	{
        MainCoroutine.mainCoroutine.StartCoroutine(this.ProcWhileRestore());
    }
    
    /// <summary>
    /// Undoes all try-ons and restores the main player, then clears the selection and refreshes the
    /// grid and badge slots. ProcWhileRestore turns off the loading overlay when it finishes.
    /// </summary>
    private IEnumerator ProcWhileRestore()
    {
        LoadingMgr.ShowLoading(true);
        IEnumerator itor = m_MallFitting.RevertCurrentPlayer(false);
        while (itor.MoveNext())
        {
            yield return null;
        }
		itor = CommonLogicData.UnityLogic.RevertMainPlayer(this.UIID);
        while (itor.MoveNext())
        {
            yield return null;
        }
        
		this.ClearData();
        // 刷新下侧背包数据
        m_MallGoodsGrid.RefreshList();
        _InitData_Badge();
		LoadingMgr.ShowLoading(false);
	}

	/// <summary>
	/// Clicking a filled badge slot takes that badge off. Empty slots are ignored.
	/// </summary>
	private void OnClick_Badge(GameObject badgeObj)
	{
		MallBadgeGrid item = badgeObj.GetComponent<MallBadgeGrid>();
		if (null != item && item.BadgeItem != null)
		{
			// 点击后，把徽章脱下来
			MainCoroutine.mainCoroutine.StartCoroutine(this.ProcUndress(item.BadgeItem));
		}
	}

    /// <summary>
    /// Switches to the opposite of the current gender filter and shows the All category.
    /// </summary>
    private void OnClick_ChangeRoles()
    {
        if (MallGenderFilter.GenderFilter == Sex_Type.Male)
        {
            this.ChangeRoleByGender(Sex_Type.Female, MallUICategory.All);
        }
        else
        {
            this.ChangeRoleByGender(Sex_Type.Male, MallUICategory.All);
        }
    }

    /// <summary>
    /// Any model change still running is stopped first, so two model builds never overlap. The
    /// coroutine is started by name on this component.
    /// </summary>
    private void ChangeRoleByGender(Sex_Type sexType, MallUICategory category)
    {
        MallChangeRoleParam param = new MallChangeRoleParam(sexType, category);
        StopCoroutine("ChangeRoleModel");
        StartCoroutine("ChangeRoleModel", param);
    }

    /// <summary>
    /// Sets the gender filter, builds the other-sex model if it does not exist yet, and points the
    /// preview, badges, goods list and curtain at the chosen model.
    /// </summary>
    private IEnumerator ChangeRoleModel(object obj)
    {
        MallChangeRoleParam param = obj as MallChangeRoleParam;
        if (param != null)
        {
            Sex_Type sexType = param.m_SexType;
            MallUICategory category = param.m_Category;
            IEnumerator itor = null;
            MallGenderFilter.GenderFilter = sexType;
            // The other-sex model is built only once per visit. It gets the opposite sex of the
            // player and copies the player's skin colour.
            if (sexType != m_sexyTypeSelf && m_playerOtherSex == null)
            {
                LoadingMgr.ShowLoading(true);
                BriefAttr brief = new BriefAttr();
                if (m_sexyTypeSelf != Sex_Type.Male)
                {
                    brief.m_strRoleName = "Boy";
                    brief.m_bIsBoy = true;
                }
                else
                {
                    brief.m_strRoleName = "Girl";
                    brief.m_bIsBoy = false;
                }
                PlayerBase mainPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
                if (mainPlayer != null)
                {
                    brief.m_nSkinColor = mainPlayer.RoleAttr.SkinColor;
                }
                m_playerOtherSex = PlayerManager.CreateLogic(brief, false, null, null);
                itor = m_playerOtherSex.CreatePhysics(false, PhysicsType.NormalPlayer);
                while (itor.MoveNext())
                {
                    yield return null;
                }
				// The model is placed at a registered free position, and the coroutine waits until
				// its body is created before the overlay hides.
				m_playerOtherSexPos = ObjectPositionData.RegistModelPosition();
                m_playerOtherSex.cachedTransform.position = m_playerOtherSexPos;
                while (!m_playerOtherSex.BodyCreated)
                {
                    yield return null;
                }
                LoadingMgr.ShowLoading(false);
            }
            // The gender icon switches between two sprite names depending on the shown sex.
            m_iconGender.spriteName = (sexType == Sex_Type.Male) ? "sc_nv" : "sc_nan";
            if (sexType == m_sexyTypeSelf)
            {
                if (null != m_playerOtherSex)
                {
                    m_playerOtherSex.DestroyUIRoleCamera();
                }
                _SetShowPlayer(m_playerMain);
            }
            else
            {
                m_playerMain.DestroyUIRoleCamera();
                _SetShowPlayer(m_playerOtherSex);
                // Each fitted item is applied to the other-sex model's move animation part by
                // part, so its wings and mounts match the fitting.
                if (m_playerOtherSex.RoleStyle != null)
                {
                    foreach (ItemCloth_Type partType in m_MallFitting.CurrentFittingCloths.Keys)
                    {
                        m_playerOtherSex.RoleStyle.ChangeMoveAnimation(m_MallFitting.CurrentFittingCloths[partType], partType);
                    }
                }
            }

            // 去除试穿的交通工具
            itor = this.ProcUndress_Vehicle();
            // Every role change takes off any fitted vehicle and clears badge slot 0.
            while (itor.MoveNext())
            {
                yield return null;
            }
            
            // 重新刷新徽章
            int tempBadgePos = m_MallFitting.GetIdleBadgePos();
            // The badge at the idle slot is shown again after the switch. An ID of 0 leaves that
            // slot empty, and an invalid slot is skipped.
            List<uint> tempBadgeList = m_MallFitting.CurrentFittingBadges;
            uint tempCurBadge = 0;
            if (m_MallFitting.IsValidBadgePos(tempBadgePos))
            {
                tempCurBadge = tempBadgeList[tempBadgePos];
                if (tempCurBadge != 0)
                {
                    CItemInfo tempItemInfo = ItemDataMgr.GetByID(tempCurBadge);
                    m_arrMallBadgeGrid[tempBadgePos].SetBadgeItem(tempItemInfo);
                }
                else
                {
                    m_arrMallBadgeGrid[tempBadgePos].InitBadgeGrid();
                }
            }
            this.ClearData();
            // Reloads the goods for the requested category. That call clears the filter state, so
            // the grid always rebuilds.
            _LoadMallGoods(category);

            // 布帘
            mPlayerCurtain.ChangePlayer((sexType == m_sexyTypeSelf) ? m_playerMain : m_playerOtherSex);
            // Re-targets the curtain at the model now shown and waits until it is prepared.
            itor = mPlayerCurtain.PrepareCurtain();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
    
    /// <summary>
    /// A null unit is logged. Clicks that arrive while another try-on is running are dropped.
    /// </summary>
    public void DressGoodsUnit(MallGoodsItem goodsUnit)
    {
        if (null == goodsUnit)
        {
            UnityEngine.Debug.LogError("Unbelievable! The clicked goods unit is null.");
            return;
        }
        if (this.m_bProcDressing)
        {
            return;
        }

		MainCoroutine.mainCoroutine.StartCoroutine(this.ProcDress(goodsUnit.ItemInfo));
    }

    private void OnDownPackageCallBk()
    {
        PAutoUpdateLogic.DownloadPackage();
    }

    /// <summary>
    /// Checks m_bProcDressing again because TryOnHotCommend calls it directly. The item's kind
    /// chooses the dressing path. The grid refreshes and the flag clears only after the chosen path
    /// finishes.
    /// </summary>
    private IEnumerator ProcDress(CItemInfo itemInfo)
    {
        if (itemInfo != null && !this.m_bProcDressing)
        {
            this.m_bProcDressing = true;
            this.m_clickedGoods = itemInfo;
            
            if (itemInfo.IsCloth())
            {
                // On a new-package install, an item not marked new offers a package download. The
                // tip does not stop the try-on, which goes ahead at once.
                if(CommonValue.s_PackageType == Package_Type.New && !m_clickedGoods.m_bIsNew)
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips",
                        string.Empty, CommonValue.PackageSize), OnDownPackageCallBk, null);
                }
                IEnumerator itor = this.ProcDress_Cloth(itemInfo);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else if (itemInfo.IsBadge())
            {
                IEnumerator itor = this.ProcDress_Badge(itemInfo);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else if (itemInfo.IsWeddingRing())
            {
                IEnumerator itor = this.ProcDress_WeddingRing(itemInfo);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else if (itemInfo.IsVehicle())
            {
                IEnumerator itor = this.ProcDress_Vehicle(itemInfo);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }

            m_MallGoodsGrid.RefreshList();
            this.m_bProcDressing = false;
        }
    }
    private IEnumerator ProcDress_Cloth(CItemInfo itemInfo)
    {
        if (itemInfo != null)
        {
            IEnumerator itor = m_MallFitting.TryOnCloth(itemInfo);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// The badge goes into the slot returned by GetIdleBadgePos. That index must exist in
    /// m_arrMallBadgeGrid.
    /// </summary>
    private IEnumerator ProcDress_Badge(CItemInfo itemInfo)
    {
        if (itemInfo != null)
        {
            int badgePos = m_MallFitting.GetIdleBadgePos();
            m_arrMallBadgeGrid[badgePos].BadgePos = badgePos;
            m_arrMallBadgeGrid[badgePos].SetBadgeItem(itemInfo);
            IEnumerator itor = m_MallFitting.TryOnBadge(itemInfo.m_nType);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    public void UndressGoodsUnit(MallGoodsItem goodsUnit)
    {        
        if (null != goodsUnit)
		{
			MainCoroutine.mainCoroutine.StartCoroutine(this.ProcUndress(goodsUnit.ItemInfo));
		}
    }
    
    /// <summary>
    /// Clears the clicked item, undresses, then refreshes the grid.
    /// </summary>
    private IEnumerator ProcUndress(CItemInfo itemInfo)
    {
        this.m_clickedGoods = null;
        if (itemInfo != null)
        {
            IEnumerator itor = this.ProcUndressWithoutRefresh(itemInfo);
            while (itor.MoveNext())
            {
                yield return null;
            }            
            this.m_MallGoodsGrid.RefreshList();
        }
    }

    /// <summary>
    /// Undresses by item kind without refreshing the grid, so ProcRefreshMallGoods can run several
    /// of these at once.
    /// </summary>
    private IEnumerator ProcUndressWithoutRefresh(CItemInfo itemInfo)
    {
        if (itemInfo != null)
        {
            uint usItemType = itemInfo.m_nType;
            if (itemInfo.IsCloth())
            {
                IEnumerator itor = m_MallFitting.TryOffCloth(itemInfo);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                // 如果当前穿的翅膀和坐骑是另外一个性别所属，
                if (MallGenderFilter.GenderFilter != m_sexyTypeSelf
                    && m_playerOtherSex != null
                    && m_playerOtherSex.RoleStyle != null
                    && m_MallFitting.CurrentFittingCloths.ContainsKey(ItemCloth_Type.ItemCloth_Type_Wing))
                {
                    // After a cloth item is removed from the other-sex model, its wing animation
                    // is set again from the fitting.
                    uint tempItemID = m_MallFitting.CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Wing];
                    m_playerOtherSex.RoleStyle.ChangeMoveAnimation(tempItemID, ItemCloth_Type.ItemCloth_Type_Wing);
                }
            }
            else if (itemInfo.IsBadge())
            {
                IEnumerator itor = this.ProcUndress_Badge(usItemType);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            else if(itemInfo.IsWeddingRing())
            {
                // A ring only occupies the UI of slot 0, so removing it only clears that slot.
                int nBadgePos = 0;
                m_arrMallBadgeGrid[nBadgePos].InitBadgeGrid();
            }
            else if(itemInfo.IsVehicle())
            {
                IEnumerator itor = this.ProcUndress_Vehicle();
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// Clears the UI of slot 0 and removes the badge at position 0 from the fitting.
    /// </summary>
    private IEnumerator ProcUndress_Badge(uint usItemType)
    {
        int nBadgePos = 0;
        m_arrMallBadgeGrid[nBadgePos].InitBadgeGrid();
        IEnumerator itor = m_MallFitting.TryOffBadge(nBadgePos);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Only adds the item type to the local cart, and only if it is not there yet. No server
    /// request is sent here.
    /// </summary>
    public void BuyMallGoods(MallGoodsItem goodsUnit)
    {
        this.m_clickedGoods = null;

        if (null != goodsUnit)
        {
            uint usItemType = goodsUnit.ItemInfo.m_nType;
            if (!MallCartData.ContainsKey(usItemType))
            {
                MallCartData.Add(usItemType);
            }
        }
    }        

    /// <summary>
    /// Sends the wish for the goods' own type ID and waits for DESIRERESULT, which OnDesireResult
    /// shows.
    /// </summary>
    public void DesireMallGoods(MallGoodsItem goodsUnit)
    {
        this.m_clickedGoods = null;

        if (null != goodsUnit)
        {
            GameMsg_C2S_MallDesire msg = new GameMsg_C2S_MallDesire();
            msg.nTypeID = goodsUnit.GoodsData.m_nType;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MALL_DESIRERESULT);
        }        
    }

    #region 商品类型按键
    /// <summary>
    /// Each tab button maps to one MallUICategory and refreshes the grid through the category
    /// factory.
    /// </summary>
    private void OnActivateAll()
	{
		this._RefreshMallGoodsByUICategory(MallUICategory.All);
	}
    //徽章
    private void OnActivateBadge()
    {
        this._RefreshMallGoodsByUICategory(MallUICategory.Badge);
    }
    private void OnActivateBadgeRing()
    {
        this._RefreshMallGoodsByUICategory(MallUICategory.WeddingRing);
    }
    //套装
    private void OnActivateClothes()
    {
        this._RefreshMallGoodsByUICategory(MallUICategory.Cloth);
    }
    //上衣
    private void OnActivateCoat()
    {
        this._RefreshMallGoodsByUICategory(MallUICategory.Coat);
    }    
    //优惠卷
    private void OnActivateCoupon()
    {
        // The coupon tab shows MallUICategory.Gold.
        this._RefreshMallGoodsByUICategory(MallUICategory.Gold);
    }
    //发型
    private void OnActivateHair()
    {
        this._RefreshMallGoodsByUICategory(MallUICategory.Hair);
    }
    private void OnActivateHot()
    {
         this._RefreshMallGoodsByUICategory(MallUICategory.Hot);
    }
    private void OnActivateJewel()
    {
         this._RefreshMallGoodsByUICategory(MallUICategory.Decs);
    }
    private void OnActivateNew()
    {        
        this._RefreshMallGoodsByUICategory(MallUICategory.New);
    }
    private void OnActivateOther()
    {                
        this._RefreshMallGoodsByUICategory(MallUICategory.Other);
    }
    private void OnActivateProp()
    {
        this._RefreshMallGoodsByUICategory(MallUICategory.Prop);
    }
    private void OnActivateRebate()
    {
        this._RefreshMallGoodsByUICategory(MallUICategory.Rebate);
    }
    private void OnActivateShoes()
    {
       this._RefreshMallGoodsByUICategory(MallUICategory.Shoes);
    }
    private void OnActivateTrouser()
    {
        this._RefreshMallGoodsByUICategory(MallUICategory.Pant);
    }
    private void OnActivateWing()
    {
        this._RefreshMallGoodsByUICategory(MallUICategory.Wing);
    }
    private void OnActivatePrecious()
    {
        this._RefreshMallGoodsByUICategory(MallUICategory.Precious);
    }
    private void OnActivateTattoo()
    {
        this._RefreshMallGoodsByUICategory(MallUICategory.Tattoo);
    }
    //获取指定商品类型,并刷新ScrollGrid,由IMallUICategoryInfo工厂对象提供数据

    private void _RefreshMallGoodsByUICategory(MallUICategory category)
    {
        IMallUICategoryInfo categoryInfo = m_MallUICategoryInfoFactory.GetMallUICategoryInfo(category);
        if (categoryInfo != null)
        {
            this._UpdateGoodsType(categoryInfo.CategoryName);
            this._RefreshMallGoods(categoryInfo.GoodsTypes, this.mCurGoodsCoinType);
        }
        else
        {
            UnityEngine.Debug.LogError("IMallUICategoryInfo in not in factory,the type is : " + category.ToString());
        }
    }

    /// <summary>
    /// The coin tabs only store the coin filter and refresh the tab buttons. The grid itself is
    /// left as it is.
    /// </summary>
    private void OnActivateCoinAll()
    {
        mCurGoodsCoinType = GoodsCoinCategory.ALL;
        this.RefreshTab();
    }

    private void OnActivateCoinMB()
    {
        mCurGoodsCoinType = GoodsCoinCategory.MB;
        this.RefreshTab();
    }

    private void OnActivateCoinGold()
    {
        mCurGoodsCoinType = GoodsCoinCategory.GlodCoin;
        this.RefreshTab();
    }

    /// <summary>
    /// The sub-menu is always hidden. The grid is rebuilt, and the sort reset to its default, only
    /// when the types or the coin filter differ from the last applied ones. For example, pressing
    /// Hair twice in a row rebuilds the grid only the first time.
    /// </summary>
    private void _RefreshMallGoods(GoodsType[] arrGoodsType, GoodsCoinCategory coinType)
    {
        this._HideSubMenu();

        if (!EqualGoodsType(mLastGoodsType, arrGoodsType) || !mLastGoodsCoinType.Equals(coinType))
        {
            this.mLastGoodsType = arrGoodsType;
            this.mLastGoodsCoinType = coinType;
            this.mCurGoodsType = arrGoodsType;
            this.mCurGoodsCoinType = coinType;
            SortStateFitler.ResetDefault();
            _RefreshBtn_SortPrice();
            m_MallGoodsGrid.RefreshGoods_ByTypeArray(arrGoodsType, coinType);
        }
    }

    /// <summary>
    /// Order is ignored: [HAIRSTYLE, SHOES] matches [SHOES, HAIRSTYLE]. A null array matches only
    /// another null array.
    /// </summary>
    private bool EqualGoodsType(GoodsType[] oneType, GoodsType[] otherType)
    {
        if(oneType == null)
        {
            return (otherType == null);
        }
        if (otherType == null)
        {
            return false;
        }

        if (oneType.Length != otherType.Length)
        {
            return false;
        }

        List<GoodsType> otherList = new List<GoodsType>(otherType);
        for (int i = 0, param = oneType.Length; i < param; i++)
        {
            if (!otherList.Contains(oneType[i]))
            {
                return false;
            }
        }
        return true;
    }

    private void _UpdateGoodsType(string strText)
    {
        this.m_lblGoodsType.text = strText;
    }    

    /// <summary>
    /// Re-applies the current filter. Because it equals the last one, this usually just closes the
    /// sub-menu.
    /// </summary>
    private void OnClick_MenuBK()
    {
        this._RefreshMallGoods(mCurGoodsType, mCurGoodsCoinType);
    }

    private void _HideSubMenu()
    {
        if (this.m_goMenuUI.activeSelf)
        {
            this.m_FSMSubMenu.SendEvent("in");
        }
    }
    #endregion

    #region 排序相关
    /// <summary>
    /// Each press opens or closes the sort group and enables its blocking collider only while it is
    /// open.
    /// </summary>
    private void OnClick_ChangeSort()
    {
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

    private void OnClick_SortPriceUp()
    {
        SortStateFitler.SortState = SortType.SortType_Price_UP;
        SortFitler();
    }
    private void OnClick_SortPriceDown()
    {
        SortStateFitler.SortState = SortType.SortType_Price_Down;
        SortFitler();
    }
    private void OnClick_SortFashionUp()
    {
        SortStateFitler.SortState = SortType.SortType_Fashion_UP;
        SortFitler();
    }
    private void OnClick_SortFashionDown()
    {
        SortStateFitler.SortState = SortType.SortType_Fashion_Down;
        SortFitler();
    }
    private void OnClick_SortNormal()
    {  
        SortStateFitler.SortState = SortType.SortType_Begin;
        SortFitler();
    }

    /// <summary>
    /// Closes the sort group and updates the button. The default order always reloads the list by
    /// type. Any other order is re-sorted only when it differs from the order already applied.
    /// </summary>
    private void SortFitler()
    {
        m_isSortChangeBtnGroupShow = false;
        m_FSMBtnChangeSort.SendEvent("OnClick_Hide");

        _RefreshBtn_SortPrice();

        if (SortStateFitler.SortState == SortType.SortType_Begin)
        {
            MallGoodsData.CurSortType = SortStateFitler.SortState;
            m_MallGoodsGrid.RefreshGoods_ByTypeArray(mCurGoodsType, mCurGoodsCoinType);
        }
        else if (MallGoodsData.CurSortType != SortStateFitler.SortState)
        {
            MallGoodsData.CurSortType = SortStateFitler.SortState;
            m_MallGoodsGrid.RefreshGoods_BySortState();
        }
    }

    /// <summary>
    /// The arrow points up at 0 degrees and down at -180 degrees. The default order hides the arrow
    /// and moves the label to x = -1 instead of x = 3. An unknown state is logged and leaves the
    /// label text unchanged.
    /// </summary>
    private void _RefreshBtn_SortPrice()
    {
        bool bDefaultState = false;
        Vector3 vecRotate = Vector3.zero;
        Vector3 vePoint = new Vector3(3, 0, -3);

        string strshowWord = null;
        switch (SortStateFitler.SortState)
        {
            case SortType.SortType_Price_Down:
                vecRotate = new Vector3(0, 0, -180);
                strshowWord = "SortTypePrice";
                break;
            case SortType.SortType_Price_UP:
                vecRotate = new Vector3(0, 0, 0);
                strshowWord = "SortTypePrice";
                break;
            case SortType.SortType_Fashion_Down:
                vecRotate = new Vector3(0, 0, -180);
                strshowWord = "SortTypeFashion";
                break;
            case SortType.SortType_Fashion_UP:
                vecRotate = new Vector3(0, 0, 0);
                strshowWord = "SortTypeFashion";
                break;
            case SortType.SortType_Begin:
                bDefaultState = true;
                strshowWord = "SortTypeDefault";
                vePoint.x = -1;
                break;
            default:
                UnityEngine.Debug.LogError("UIMallControl _RefreshBtn_SortPrice Error SortState : " + SortStateFitler.SortState);
                break;
        }

        this.m_arrowSortPrice.gameObject.SetActive(!bDefaultState);
        this.m_arrowSortPrice.cachedTransform.localEulerAngles = vecRotate;

        if (strshowWord != null)
        {
            this.m_txtSortName.text = SystemTips.GetTipsContent(strshowWord);
            this.m_txtSortName.cachedTransform.localPosition = vePoint;
        }
    }
    #endregion

    #region 热门推荐
    /// <summary>
    /// Takes the hot recommendation from the fitting and starts the try-on on the shared coroutine
    /// runner.
    /// </summary>
    private void OnClick_HotCommend()
    {
        PrideLor.Client.Logic.Mall.CHotCommend hotCommend = this.Fitting.GetHotCommendData();
        MainCoroutine.mainCoroutine.StartCoroutine(this.TryOnHotCommend(hotCommend));
    }

    /// <summary>
    /// Runs only with a recommendation and a valid fitting. It first restores the player's own
    /// look, then tries on each listed item in order. IDs not found in the mall are skipped.
    /// </summary>
    private IEnumerator TryOnHotCommend(PrideLor.Client.Logic.Mall.CHotCommend hotCommend)
    {
        if (hotCommend != null && this.Fitting.IsValid())
        {
            LoadingMgr.ShowLoading(true);
            IEnumerator itorRevert = this.ProcWhileRestore();
            while (itorRevert.MoveNext())
            {
                yield return null;
            }

            List<uint> listGoods = hotCommend.ListGoods;
            int goodsCount = listGoods.Count;
            int i = 0;
            while (i < goodsCount)
            {
                PrideLor.Client.Network.Mall.MallGood mallGood = PrideLor.Client.Logic.Mall.MallGoodsData.GetMallGoods(listGoods[i]);
                if (mallGood != null)
                {
                    IEnumerator itor = this.ProcDress(mallGood.m_ItemInfo);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                ++i;
            }
            LoadingMgr.ShowLoading(false);
        }
    }
    #endregion

    #region 分享
    /// <summary>
    /// Puts the nonzero fitted item IDs into ShareData.ExData, joined by the separator, for example
    /// "1001|1002", and then shows the share photo panel.
    /// </summary>
    private void OnStartPhotoCapture()
    {
        if (m_SharePhotoCtrl != null)
        {
            PlayerItem PlayerItem = PrideLor.Client.Logic.CommonLogicData.MainPlayer.RoleItem;
            List<uint> clothItemIDList = new List<uint>();
            if (PlayerItem != null)
            {
                foreach (KeyValuePair<ItemCloth_Type, uint> pair in m_MallFitting.CurrentFittingCloths)
                {
                    if (pair.Value != 0)
                    {
                        clothItemIDList.Add(pair.Value);
                    }
                }
            }

            StringBuilder clothItemIDStr = new StringBuilder(); 
            for (int i = 0; i < clothItemIDList.Count; i++)
            {
                clothItemIDStr.Append(clothItemIDList[i]);
                if (i + 1 != clothItemIDList.Count)
                {
                    clothItemIDStr.Append(m_SplitFlag);
                }
            }

            ShareData.ExData = clothItemIDStr.ToString();

            m_SharePhotoCtrl.gameObject.SetActive(true);
        }
    }

    private void OnEndPhotoCapture()
    {
        if (m_SharePhotoCtrl != null)
        {
            m_SharePhotoCtrl.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The first-share permission can change the capture mode, so the capture is attached again.
    /// </summary>
    private void OnCanSocialShareFirst(GameMsgBase msg)
    {
        InitPhotoCaptureControl();
    }
    #endregion

    #region 我的心愿
    /// <summary>
    /// strReturn is used as the key of the tip text to show.
    /// </summary>
    private void OnDesireResult(GameMsgBase msg)
    {
        if (msg == null)
        {
            return;
        }

        GameMsg_S2C_MallDesireResult desireResult = msg as GameMsg_S2C_MallDesireResult;
        if (desireResult != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(desireResult.strReturn));
        }
    }
    #endregion

    /// <summary>
    /// Only the badge slot UI shows the ring; no fitting call is made on the model.
    /// </summary>
    private IEnumerator ProcDress_WeddingRing(CItemInfo itemInfo)
    {
        if (itemInfo != null)
        {
            int badgePos = m_MallFitting.GetIdleBadgePos();
            m_arrMallBadgeGrid[badgePos].BadgePos = badgePos;
            IEnumerator itor = m_arrMallBadgeGrid[badgePos].SetWeddingRingItem(itemInfo);
            while (itor.MoveNext())
                yield return null;
        }
    }

    //装备交通工具
    private IEnumerator ProcDress_Vehicle(CItemInfo itemInfo)
    {
        if (itemInfo != null)
        {
            int badgePos = m_MallFitting.GetIdleBadgePos();
            m_arrMallBadgeGrid[badgePos].BadgePos = badgePos;
            m_arrMallBadgeGrid[badgePos].SetBadgeItem(itemInfo);
            IEnumerator itor = m_MallFitting.TryOnVehicle(itemInfo.m_nType);//交通工具是放在徽章的位置
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    //脱下交通工具
    private IEnumerator ProcUndress_Vehicle()
    {
        //清空界面
        int nBadgePos = 0;
        // Vehicles and badges share slot 0 when they are removed.
        m_arrMallBadgeGrid[nBadgePos].InitBadgeGrid();

        IEnumerator itor = m_MallFitting.TryOffVehicle();
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Goods arrive in pages. Action is taken only when m_CurrentIndex reaches m_Total. If the cart
    /// window is open the refresh runs at once; otherwise a tip runs it when confirmed. Attributes
    /// are reset for every message.
    /// </summary>
    public void OnMallGoodsChanged(GameMsgBase msg)
    {
        GameMsg_S2C_AllMallGoodsInfo data = msg as GameMsg_S2C_AllMallGoodsInfo;
        if (data != null)
        {
            if (data.m_CurrentIndex == data.m_Total)
            {
                if (UIMgr.IsUIShowing(UIFlag.ui_mallcart))
                {
                    this.ProcRefreshMallGoods();
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_HotUpdate_Mall"), ProcRefreshMallGoods);
                }
            }

        }
        PrideLor.Client.Logic.Mall.MallGoodsData.SetAttribute(GetGoodsTypeList());
    }

    private void ShowNewGuideTips()
    {
        // The tip appears only while the current guide step is the mall.
        if (NewGuideData.m_NewGuideStep == NewGuideStep.Mall)
        {
            string strMsg = SystemTips.GetTipsContent("MallGuideTips");
            TipsBoxMgr.ShowOKTipsBox(strMsg);
        }
    }


    /// <summary>
    /// Removes cart entries whose goods no longer exist, and removes and re-adds entries for which
    /// IsGoodsChanged returns false. Fitted items no longer sold are taken off. Finally the grid
    /// reloads for the current filter.
    /// </summary>
    public void ProcRefreshMallGoods()
    {
        PrideLor.Client.Network.Mall.MallGood mallGood = null;
        List<uint> invalidCartList = new List<uint>();
        List<uint> changedCartList = new List<uint>();
        foreach (KeyValuePair<uint, MallGood> pair in MallCartData.Data)
        {
            mallGood = MallGoodsData.GetMallGoods(pair.Key);
            if (mallGood == null)
            {
                invalidCartList.Add(pair.Key);
            }
            else if (!mallGood.IsGoodsChanged(pair.Value))
            {
                changedCartList.Add(pair.Key);
            }
        }

        int curCount = invalidCartList.Count;
        for (int i = 0; i < curCount; ++i)
        {
            MallCartData.Remove(invalidCartList[i]);
        }
        curCount = changedCartList.Count;
        for (int i = 0; i < curCount; ++i)
        {
            uint itemType = changedCartList[i];
            MallCartData.Remove(itemType);
            MallCartData.Add(itemType);
        }

        List<uint> curFittingList = m_MallFitting.GetCurFittingList();
        if (curFittingList != null)
        {
            // The loop runs backwards and starts one undress coroutine per removed item. None of
            // them refreshes the grid; the grid reloads once at the end.
            for (int i = curFittingList.Count - 1; i > -1; --i)
            {
                mallGood = MallGoodsData.GetMallGoods(curFittingList[i]);
                if (mallGood == null)
                {
                    MainCoroutine.mainCoroutine.StartCoroutine(this.ProcUndressWithoutRefresh(PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(curFittingList[i])));
                }
            }
        }
        this.m_clickedGoods = null;        
        this._RefreshBtn_SortPrice();
        this.m_MallGoodsGrid.RefreshGoods_ByTypeArray(mCurGoodsType, mCurGoodsCoinType);
    }

    /// <summary>
    /// Shows the arrow only during an unfinished mall or bag guide step.
    /// </summary>
    public void ShowNewGuideArrow()
    {
        if (m_NewGuideMgr != null)
        {
            if (IsShowMallGuide() || IsShowBagGuide())
            {
                m_NewGuideMgr.ShowCurNewGuide();
            }
        }
    }

    /// <summary>
    /// Fills in the dock that the guide manager holds for the current guide step and this sub-step,
    /// always on the UI layer.
    /// </summary>
    public void SetGuideDock(Transform arrowNode, Transform dockBR, Transform dockTL, byte step)
    {
        if (m_NewGuideMgr != null)
        {
            NewGuideDock dock = m_NewGuideMgr.GetGuideDock(NewGuideData.m_NewGuideStep, step);
            dock.m_ArrowNode = arrowNode;
            dock.m_DockBR = dockBR;
            dock.m_DockTL = dockTL;
            dock.m_GameLayer = GameLayer.UI;
        }
    }

    /// <summary>
    /// Finishes the step only during an unfinished mall or bag guide.
    /// </summary>
    public void FinishGuideStep(NewGuideStep guideType, byte step)
    {
        if (m_NewGuideMgr != null)
        {
            if (IsShowMallGuide() || IsShowBagGuide())
            {
                m_NewGuideMgr.FinishiGuide(guideType, step);
            }
        }
    }

    /// <summary>
    /// True only while the current guide step is Mall and not yet complete.
    /// </summary>
    public bool IsShowMallGuide()
    {
        if (!NewGuideData.m_GuideStepComplete
            && NewGuideData.m_NewGuideStep == NewGuideStep.Mall)
        {
            return true;
        }
        return false;
    }

    public bool IsShowBagGuide()
    {
        if (!NewGuideData.m_GuideStepComplete
            && NewGuideData.m_NewGuideStep == NewGuideStep.Item_Bag)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Requests the experience card only during the mall guide step, and only while the card guide
    /// has not been finished. Outside the mall step the card is treated as finished.
    /// </summary>
    private void RequestExperienceCard()
    {
        bool bFinishGuide = true; ;
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && NewGuideData.m_NewGuideStep == NewGuideStep.Mall)
        {
            bFinishGuide = player.RoleAttr.HasFinishGuide(PrideLor.Client.Network.Item.GuideType.ExpericeCard);
        }

        if (!bFinishGuide)
        {
            GameMsg_C2S_ReceiveGuideExperienceCard msg = new GameMsg_C2S_ReceiveGuideExperienceCard();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_ReceiveGuideExperienceCard);
        }        
    }

    /// <summary>
    /// m_Res 0 shows the mall guide tip. Any other value shows the guide arrow instead.
    /// </summary>
    private void OnReceiveGuideExperienceCard(GameMsgBase msg)
    {
        GameMsg_S2C_ReceiveGuideExperienceCard gMsg = msg as GameMsg_S2C_ReceiveGuideExperienceCard;
        if (gMsg != null)
        {
            if (gMsg.m_Res == 0)
            {
                ShowNewGuideTips();
            }
            else
            {
                ShowNewGuideArrow();
            }
        }
    }

    /// <summary>
    /// An empty update list is ignored. Otherwise the refresh follows the same cart-open rule as
    /// OnMallGoodsChanged.
    /// </summary>
    private void OnRefreshGoods(GameMsgBase msg)
    {
        GameMsg_S2C_MALLAction_RefreshInfoRes gMsg = msg as GameMsg_S2C_MALLAction_RefreshInfoRes;
        if (gMsg != null && gMsg.m_UpdateMallInfo.Count > 0)
        {
            if (UIMgr.IsUIShowing(UIFlag.ui_mallcart))
            {
                this.ProcRefreshMallGoods();
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_HotUpdate_Mall"), ProcRefreshMallGoods);
            }
        }

    }

    /////////////////////// 图鉴 //////////////////
    private void OnClickLibrary()
    {
		// Reports the handbook event name, then opens the handbook with the mall as the caller.
		GlobalFunc.SendUmengEventName("tujian_mall");
        UIMgr.ShowUISync(UIFlag.ui_handbook, this.UIID, null);
    }
    /////////////////////////////////////////////////
    #region Full Screen
    //以后如果要修改全屏效果，就在这里修改
    private void OnClickFull()
    {
        // Collects the model's "_ShowTime" FSMs and finds the move type of the fitted wing, which
        // is 0 when there is none. The UI role camera is removed because the full-screen preview
        // takes the model over. The wing animation is then set again on whichever model is shown.
        if (CurrentPlayer != null)
        {
            PlayMakerFSM[] fsms = CurrentPlayer.GetComponentsInChildren<PlayMakerFSM>();
            List<PlayMakerFSM> showTimeFsms = new List<PlayMakerFSM>();

            GlobalFunc.CollectPlayMaker(fsms, showTimeFsms, "_ShowTime");

            PrideLor.Client.Logic.PreView.PreViewData.IsOpenPreView = true;
            // 计算当前翅膀和坐骑的id
            uint currentWingID = 0;
            if (this.m_MallFitting.CurrentFittingCloths.ContainsKey(ItemCloth_Type.ItemCloth_Type_Wing))
            {
                currentWingID = this.m_MallFitting.CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Wing];
            }
			CItemAniInfo itemAniInfo = new CItemAniInfo();
			itemAniInfo = ItemDataMgr.GetItemAniInfoByID(currentWingID);
			byte moveType = 0;
			if(itemAniInfo != null)
			{
				moveType = itemAniInfo.m_MoveState;
			}
			else
			{
				moveType = 0;
			}

            CurrentPlayer.DestroyUIRoleCamera();
            AllPlayBase showPlayer = new AllPlayBase(CurrentPlayer, null);

            m_FullShow.ShowPlayer(showPlayer, OnFullShowBack, PlayerStyleType.BattleField, moveType);

            //根据需求，如果当前穿的是坐骑或者翅膀，并且显示的是另外一个性别，那么需要修改动作
            if (CurrentPlayer == m_playerOtherSex && m_playerOtherSex.RoleStyle != null)
            {
                if (m_MallFitting.CurrentFittingCloths.ContainsKey(ItemCloth_Type.ItemCloth_Type_Wing))
                {
                    m_playerOtherSex.RoleStyle.ChangeMoveAnimation(m_MallFitting.CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Wing], ItemCloth_Type.ItemCloth_Type_Wing);
                }
            }
			else if(CurrentPlayer == m_playerMain && m_playerMain.RoleStyle != null)
			{
				if (m_MallFitting.CurrentFittingCloths.ContainsKey(ItemCloth_Type.ItemCloth_Type_Wing))
				{
					m_playerMain.RoleStyle.ChangeMoveAnimation(m_MallFitting.CurrentFittingCloths[ItemCloth_Type.ItemCloth_Type_Wing], ItemCloth_Type.ItemCloth_Type_Wing);
				}				
			}

            m_FullShow.InitShowTimeArea(showTimeFsms);
        }
    }

    /// <summary>
    /// When the full-screen preview closes, the UI camera and fitting are rebuilt on the current
    /// model. The other-sex model gets its fitted animations back, and the photo capture is
    /// attached again.
    /// </summary>
    private void OnFullShowBack()
    {
        // 重新设定
        _SetShowPlayer(CurrentPlayer);
        if (CurrentPlayer == m_playerOtherSex && m_playerOtherSex.RoleStyle != null)
        {
            foreach (ItemCloth_Type partType in m_MallFitting.CurrentFittingCloths.Keys)
            {
                m_playerOtherSex.RoleStyle.ChangeMoveAnimation(m_MallFitting.CurrentFittingCloths[partType], partType);
            }
        }
        InitPhotoCaptureControl();
    }
    #endregion
    #region 权限控制
    /// <summary>
    /// Does nothing when no button-enable component is assigned.
    /// </summary>
    private void RefreshTab()
    {
        if (m_MallButtonEnable != null)
            m_MallButtonEnable.RefreshTab();
    }
    /// <summary>
    /// Returns the number of goods that match the given types under the current coin filter. A None
    /// filter is first changed to ALL.
    /// </summary>
    private int CallbackRefreshTab(GoodsType[] goodsType)
    {
        if ( mCurGoodsCoinType == GoodsCoinCategory.None)
            mCurGoodsCoinType = GoodsCoinCategory.ALL;
        return MallGoodsData.GetGoodsListByTypeArray(goodsType, mCurGoodsCoinType).Count;
    }
    #endregion
}

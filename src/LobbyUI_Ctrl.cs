/*
 * Runs the lobby window. On show it builds the personal board and chat prefabs and picks the
 * normal or lantern tab from the window data. It then shows the main player model, docks the media
 * player and message box, and tells the server the player entered the lobby; on hide it undoes
 * these steps and sends an exit message. Room lists are fetched page by page: a room unit calls
 * RequestSearch, a coroutine sends the list request, and the reply handler fills whichever unit is
 * still stored in m_RequestRoomUnit. m_LobbyRoomType is shared state that decides which message
 * variant every list, create, enter and cancel request uses.
 */
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.StarShow;

public class LobbyUI_Ctrl : UIMenuWnd
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so lobbycontrol returns the live lobby or null when
	/// none exists.
	/// </summary>
	static LobbyUI_Ctrl s_LobbyControl = null;
	
	[SerializeField]
	private LobbyUI_DRoomList m_RoomList;

	[SerializeField]
	private LobbyUI_DCreateRoom m_CreateRoomUI;

	[SerializeField]
	private LobbyUI_DCreateRoomNormal m_CreateRoomUI_normal;
	
	[SerializeField]
	private LobbyUI_DRoomPwd m_RoomPwdUI;

	[SerializeField]
	private LobbyUI_DMatchApply m_MatchApplyUI;

	[SerializeField]
	private LobbyUI_DMatchWait m_MatchWaitUI;	

	[SerializeField]
	private LobbyUI_DFindRoom m_FindRoomUI;	

	[SerializeField]
	private UICheckboxExtern m_CheckNormalRoom;

	[SerializeField]
	private UICheckboxExtern m_CheckLanternRoom;

    [SerializeField]
    private Transform m_RoleTL;

    [SerializeField]
	private Transform m_RoleBR;

	[SerializeField]
	private Camera m_MainCamera;

	[SerializeField]
	private UILabel m_PageLabel;

	[SerializeField]
	private UILabel m_ModeLabel;

	[SerializeField]
	private Transform m_MediaPlayerDock;

	[SerializeField]
	private PlayerScrutinizeControl m_ScrutinizeControl;

	[SerializeField]
	private Transform m_MsgBoxDock;

	[SerializeField]
	private UILabel m_lblCurrentLine;

	[SerializeField]
	private GameObject m_GoGuideEffect;

	[SerializeField]
	private CreatePrefab m_PersonBoardControl;
	
	[SerializeField]
	private CreatePrefab m_PrefabHSCtrl;
	
	[SerializeField]
	private GameObject m_GoStarShow;
	
	[SerializeField]
	private GameObject m_GoStarShowTips;
	
	[SerializeField]
	private UICheckbox m_CheckSuperToogle;
	
	[SerializeField]
	private LanternGuideMgr m_LanternGuideMgr;
	
	[SerializeField]
	private NewGuideMgr m_NewGuideMgr;
	
	[SerializeField]
	private ShortCut_Control m_ShortCutBoard;

    [SerializeField]
    private Transform m_TL;

    [SerializeField]
    private Transform m_BR;
	
	/// <summary>
	/// Filled by ShowPlayer and nulled by HidePlayer; OnHideWnd uses it for the child cleanup
	/// before HidePlayer clears it.
	/// </summary>
	private PlayerBase m_MainPlayer = null;
	/// <summary>
	/// Passed to m_RoomList.ReinitList every time the list is rebuilt.
	/// </summary>
	private int m_PageCount = 2;
	
	/// <summary>
	/// Room unit waiting for the next list reply. RequestSearch sets it, while DestorySearch and
	/// ReloadPage clear it; while it is null, list replies are dropped.
	/// </summary>
	private LobbyUI_DRoomUnit m_RequestRoomUnit = null;
	private bool m_BSpectator = false; // 是否以观众身份进入房间
	private bool m_BInWaiting = false; // 是否只查看等待中的房间
	/// <summary>
	/// RequestServerRoom waits while this or m_BStateReady is false; both start true and are set
	/// true again by the mode and filter handlers.
	/// </summary>
	private bool m_BModeReady = true;
	private bool m_BStateReady = true;
	/// <summary>
	/// Becomes true once the first list request is sent; until then, tab switches show or build the
	/// list instead of calling ReloadPage.
	/// </summary>
	private bool m_BSearchReady = false;
	
	/// <summary>
	/// Sent as the mode filter of normal room list requests; None maps to the all-modes label.
	/// </summary>
	private SongMode m_CurSongMode = SongMode.None;
	private LobbyRoomType m_LobbyRoomType = LobbyRoomType.NormalRoom;
	/// <summary>
	/// Zone filter for lantern list requests, set by OnSeachRoomByZoneID and zero until a zone is
	/// chosen.
	/// </summary>
	private byte m_nLanternZoneID = 0;
	
	private ChatUI_HSCtrl chatUI_HSCtrl = null;
	private PersonalBoard_MainControl m_PersonBoardCtrl = null;
	private BusinessCardMain m_BusinessCardCtrl = null;

	public override UIFlag UIID{get{return UIFlag.ui_lobby;}}
	public static LobbyUI_Ctrl lobbycontrol { get { return s_LobbyControl; } }
	public bool IsSpectator { get { return m_BSpectator; } }
	public LobbyRoomType CurLobbyType { get { return m_LobbyRoomType; } set { m_LobbyRoomType = value;}}

	public LanternGuideMgr LanternGuideMgr { get{ return m_LanternGuideMgr; } }
	
	// 派生类应该执行的方法：
	protected override void Awake()
	{
		base.Awake();
		s_LobbyControl = this;
		InitStarShow();
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		s_LobbyControl =null;
	}
	
	/// <summary>
	/// Instantiates the personal board and chat prefabs. The business card controller is taken from
	/// the board for LoadPersonBoard and OnHideWnd; if the board is null, m_BusinessCardCtrl keeps
	/// its earlier value, which is null on the first show.
	/// </summary>
	private void CreatePrefab()
	{
		m_PersonBoardCtrl = m_PersonBoardControl.CreateItemPrefab<PersonalBoard_MainControl>();
        if (m_PersonBoardCtrl != null)
        {
            m_PersonBoardCtrl.SetBelongUI(this);
            m_BusinessCardCtrl = m_PersonBoardCtrl.BusinessCardCtrl;
        }

        chatUI_HSCtrl = m_PrefabHSCtrl.CreateItemPrefab<ChatUI_HSCtrl>();
		if( chatUI_HSCtrl!=null)
		{
			chatUI_HSCtrl.SetBelongUI(true,EChatWindowState.SmallChat,UIID);
		}
	}
	
	public override void OnShowWnd(WndData wndData)
	{
		CreatePrefab();
		// Reset on every show, so an earlier lantern choice carries over only if ExData supplies
		// it again.
		m_LobbyRoomType = LobbyRoomType.NormalRoom;
		if (wndData != null && wndData.ExData != null)
		{
			// Only an ExData whose runtime type is exactly LobbyRoomType is used; unboxing it as
			// byte relies on that enum having byte as its underlying type.
			if (wndData.ExData.GetType() == typeof(LobbyRoomType))
			{
				m_LobbyRoomType = (LobbyRoomType) ((byte) wndData.ExData);
			}
		}
		
		_InitWnd();
	}
	
	private void _InitWnd()
	{
		if(m_NewGuideMgr!=null)
		{
			m_NewGuideMgr.AddHideGuideDialogListener();
		}

        // Both listeners are removed again in OnHideWnd.
        Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.AddListener("NewGuide_ShowGuideArrow_LobbyCreate", OnLobbyCreate);

		// Every popup dialog starts hidden, so a fresh show displays only the room list.
		UIUtils.SetActive(m_CreateRoomUI, false);
		UIUtils.SetActive(m_CreateRoomUI_normal,false);
		m_RoomPwdUI.gameObject.SetActive(false);
		m_MatchApplyUI.gameObject.SetActive(false);
		m_MatchWaitUI.gameObject.SetActive(false);
		m_FindRoomUI.gameObject.SetActive(false);
		
		PlayerBase mainPlay = CommonLogicData.MainPlayer;
		if (mainPlay != null)
			m_lblCurrentLine.text = mainPlay.RoleAttr.CurLineName;
		else
			Debug.LogError("LobbyUI_Ctrl _InitWnd, PlayerBase can not be null.");

		// Chooses the checkbox and handler for the current tab. If that box is already checked,
		// the handler is called directly so the list loads; otherwise the box is switched on.
		// Other room types leave both null and select nothing.
		UICheckboxExtern check = null;
		Callback<bool> checkFunc = null;
		switch (m_LobbyRoomType)
		{
		case LobbyRoomType.NormalRoom:
			check = m_CheckNormalRoom;
			checkFunc = OnCheckNormalRoom;
			break;
		case LobbyRoomType.LanternRoom:
			check = m_CheckLanternRoom;
			checkFunc = OnCheckLanternRoom;
			break;
		}
		
		if (check != null)
		{
			if (check.isChecked)
			{
				if (checkFunc != null)
				{
					checkFunc(true);
				}
			}
			else
			{
				check.CheckedInstantly = true;
			}
		}
		
        ShowNewGuideArrow();
        ShowPlayer();
        ShowScreenChatWindow();
		MediaPlayerMgr.AttachMedia(m_MediaPlayerDock);
		MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock, m_MsgBoxDock.localScale);
		// Paired with ExitLobby in OnHideWnd.
		EnterLobby();
		if (m_GoGuideEffect != null)
		{
			// The guide effect stays visible only until the lobby step of the lantern guide is
			// finished.
			m_GoGuideEffect.SetActive(!LanternData.HasFinishedTargetGuide(ELanternGuideBigStep.Lobby));
		}
		
		if (m_ShortCutBoard != null)
		{
			m_ShortCutBoard.InitShortCut();
		}

		// Keeps the star show badge in step with StarShowData; unregistered in OnHideWnd.
		StarShowData.RegistOnChangeTips(ShowStarShowTips);

		StartCoroutine(LoadPersonBoard());
	}

    /// <summary>
    /// Steps the business card's Load enumerator by hand, one step per frame. ReadyShow becomes
    /// true when loading ends, or at once if there is no card controller.
    /// </summary>
    IEnumerator LoadPersonBoard()
    {
        if (m_BusinessCardCtrl != null)
        {
            var itor = m_BusinessCardCtrl.Load();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        ReadyShow = true;
    }

    /// <summary>
    /// Shows the current new-player guide only while its step is unfinished and the step is
    /// HaveADance or Mall. It is also reached through the "NewGuide_ShowGuideArrow" message, which
    /// OnCheckLanternRoom broadcasts.
    /// </summary>
    public void ShowNewGuideArrow()
    {
        if(NewGuideData.m_GuideStepComplete == false)
        {
            if(NewGuideData.m_NewGuideStep == NewGuideStep.HaveADance || NewGuideData.m_NewGuideStep == NewGuideStep.Mall)
            {
                if(m_NewGuideMgr!=null)
                {
                    m_NewGuideMgr.ShowCurNewGuide();
                }
            }
        }
    }

    /// <summary>
    /// Finishes HaveADance with 6, while OnCreateBtnClick passes 5 for the same step.
    /// </summary>
    void OnLobbyCreate()
    {
        if (NewGuideData.m_GuideStepComplete == false && NewGuideData.m_NewGuideStep == NewGuideStep.HaveADance)
        {
            if (m_NewGuideMgr!=null)
            {
                m_NewGuideMgr.FinishiGuide(NewGuideStep.HaveADance,6);
            }
        }
    }
	
	/// <summary>
	/// The main player's child is stopped and removed before HidePlayer nulls m_MainPlayer; the
	/// base hide runs last, after all lobby cleanup.
	/// </summary>
	public override void OnHideWnd()
	{
		ChildManager.StopChildCreat(m_MainPlayer);
		ChildManager.RemoveChild(m_MainPlayer);
		HidePlayer();
		MediaPlayerMgr.DettachMedia();
		MsgBoxUI_BoxCtrl.DettachMsgBox();
		ExitLobby();

		StarShowData.UnRegistOnChangeTips(ShowStarShowTips);
		
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_LobbyCreate", OnLobbyCreate);

		if(m_NewGuideMgr!=null)
		{
			m_NewGuideMgr.RemoveHideGuideDialogListener();
		}

		if (m_BusinessCardCtrl != null)
		{
			m_BusinessCardCtrl.Release();
		}
		
		base.OnHideWnd();
	}

	// 重绘界面被调用:
	public override void OnRefreshWnd()
    {
        _InitWnd();
    }
	
	///////////////////////////////////////////////////////////////////////////////////
	// 私有操作:
	
	private void Start()
    {
        // Network handlers are registered once for the component's life, not per show, so replies
        // are handled even between hide and show.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRoomListRes, OnSearchResponse);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoomFail, OnCreateRoomFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterRoomFail, OnEnterRoomFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RoomRequirePwd, OnRoomRequirePwd);
		
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLanternRoomListRes, OnLanternSearchResponse);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateLanternRoomFail, OnCreateLanternRoomFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterLanternRoomFail, OnEnterLanternRoomFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternRoomRequirePwd, OnLanternRoomRequirePwd);
		
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetChildByParentIDRes, CreatModelByAttr);
	}
	
	/// <summary>
	/// Applies a normal room list reply only when a unit is waiting. The unit gets the screen
	/// corners before InitRooms starts as a coroutine.
	/// </summary>
	private void OnSearchResponse(GameMsgBase msg)
	{
		if (m_RequestRoomUnit != null)
		{
			var realMsg = msg as GameMsg_S2C_GetRoomListRes;
			if (realMsg != null)
			{
                m_RequestRoomUnit.TL = m_TL != null ? m_TL.position : Vector3.zero;
                m_RequestRoomUnit.BR = m_BR != null ? m_BR.position : Vector3.zero;
                StartCoroutine(m_RequestRoomUnit.InitRooms(realMsg.m_nCurPage, realMsg.m_nTotalCount, realMsg.m_RoomInfoList));
				
				int nTotalPage = realMsg.m_nTotalCount;
				// Six rooms per page, rounded up: 13 rooms gives 13/6 = 2 plus 1 for the
				// remainder, so 3 pages; 12 gives 2; 0 gives 0, raised to 1 so the label never
				// shows zero pages.
				int nTotalCount = nTotalPage % 6 == 0 ? nTotalPage/6 : nTotalPage/6 + 1;
				if (nTotalCount == 0)
					nTotalCount++;
				// The server page is zero-based, so page 0 is displayed as 1.
				m_PageLabel.text = SystemTips.GetTipsContent("Lobby_Page", "", "" + (realMsg.m_nCurPage+1) + "", "" + nTotalCount);
			}
		}
	}
	
	/// <summary>
	/// Normal room failures use the server's error string directly as the tip key.
	/// </summary>
	private void OnCreateRoomFail(GameMsgBase msg)
	{
		var realMsg = msg as GameMsg_S2C_CreateRoomFail;
		if (realMsg != null)
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(realMsg.m_strError));
		}
	}
	
	private void OnEnterRoomFail(GameMsgBase msg)
	{
		var realMsg = msg as GameMsg_S2C_EnterRoomFail;
		if (realMsg != null)
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(realMsg.m_strError));
		}
	}
	
	/// <summary>
	/// Opens the password prompt for the room the server named, tagged as a normal room; the
	/// lantern variant below tags it LanternRoom.
	/// </summary>
	private void OnRoomRequirePwd(GameMsgBase msg)
	{
		var realMsg = msg as GameMsg_S2C_RoomRequriePwd;
		if (realMsg != null)
		{
			m_RoomPwdUI.gameObject.SetActive(true);
			m_RoomPwdUI.Prepare(realMsg.m_nRoomID, LobbyRoomType.NormalRoom);
		}
	}
	
	/// <summary>
	/// Lantern variant: InitLanternRooms is called directly rather than as a coroutine, and no
	/// corners are set. It uses the same six-per-page arithmetic.
	/// </summary>
	private void OnLanternSearchResponse(GameMsgBase msg)
	{
		if (m_RequestRoomUnit != null)
		{
			var realMsg = msg as GameMsg_S2C_GetLanternRoomListRes;
			if (realMsg != null)
			{
				m_RequestRoomUnit.InitLanternRooms(realMsg.m_nCurPage, realMsg.m_nTotalCount, realMsg.m_RoomInfoList);
				
				int nTotalPage = realMsg.m_nTotalCount;
				int nTotalCount = nTotalPage % 6 == 0 ? nTotalPage/6 : nTotalPage/6 + 1;
				if (nTotalCount == 0)
					nTotalCount++;
				m_PageLabel.text = SystemTips.GetTipsContent("Lobby_Page", "", "" + (realMsg.m_nCurPage+1) + "", "" + nTotalCount);
			}
		}
	}
	
	private void OnCreateLanternRoomFail(GameMsgBase msg)
	{
		var realMsg = msg as GameMsg_S2C_CreateLanternRoomFail;
		if (realMsg != null)
		{
			// The tip key is built from the error number, e.g. error 3 becomes
			// "CreateLanternRoomFail_3".
			string strTipsKey = "CreateLanternRoomFail_" + realMsg.m_nErrorType;
			string strContent = SystemTips.GetTipsContent(strTipsKey);
			
		    TipsBoxMgr.ShowOKTipsBox(strContent);
		}
	}
	
	private void OnEnterLanternRoomFail(GameMsgBase msg)
	{
		var realMsg = msg as GameMsg_S2C_EnterLanternRoomFail;
		if (realMsg != null)
		{
			// Same key pattern as creation failures, with the "EnterLanternRoomFail_" prefix.
			string strTipsKey = "EnterLanternRoomFail_" + realMsg.m_nErrorType;
			string strContent = SystemTips.GetTipsContent(strTipsKey);
			
            TipsBoxMgr.ShowOKTipsBox(strContent);
		}
	}
	
	private void OnLanternRoomRequirePwd(GameMsgBase msg)
	{
		var realMsg = msg as GameMsg_S2C_LanternRoomRequriePwd;
		if (realMsg != null)
		{
			m_RoomPwdUI.gameObject.SetActive(true);
			m_RoomPwdUI.Prepare(realMsg.m_nRoomID, LobbyRoomType.LanternRoom);
		}
	}

	/// <summary>
	/// Builds a child model only when the reply's BringOutID is the main player. The child is
	/// attached to m_MainPlayer on the Player_UI layer in its normal state.
	/// </summary>
	private void CreatModelByAttr(GameMsgBase Msg)
	{
		var recvMsg = Msg as GameMsg_S2C_GetChildByParentIDRes;
		if (recvMsg != null)
		{
			if (recvMsg.m_GetChildInfo != null)
			{
				if (recvMsg.m_GetChildInfo.BringOutID == CommonLogicData.MainPlayerID)
				{
					ChildManager.CreatChildByMsg(recvMsg.m_GetChildInfo
					                             , m_MainPlayer
					                             , GameLayer.Player_UI
					                             , ChildStageState.Normal
					                             , false, false);
				}
			}
		}
	}

	/// <summary>
	/// Renders the player through a UI camera bounded by the two role corner positions, hands the
	/// scrutinize control a wrapper around the player, and asks for the player's child to be
	/// created.
	/// </summary>
	private void ShowPlayer()
	{
	    m_MainPlayer = CommonLogicData.MainPlayer;
        if (m_MainPlayer != null)
        {
            m_MainPlayer.CreateUIRoleCamera(m_RoleTL.position, m_RoleBR.position, m_MainCamera);
            AllPlayBase allPlayer = new AllPlayBase(m_MainPlayer, null);
            m_ScrutinizeControl.TargetPlayer = allPlayer;
            ChildManager.CreatMainPlayChild(m_MainPlayer, GameLayer.Player_UI);
        }
	}
	
	private void HidePlayer()
	{
		if (m_MainPlayer != null)
		{
			m_MainPlayer.DestroyUIRoleCamera();
			m_MainPlayer = null;
		}
	}
	
	private void EnterLobby()
	{
		var msg = new GameMsg_C2S_EnterLobby();
		NetworkMgr.SendMsg(msg);
	}
	
	private void ExitLobby()
	{
		var msg = new GameMsg_C2S_ExitLobby();
		NetworkMgr.SendMsg(msg);
	}
	
	/// <summary>
	/// Leaving the lobby during the Mall guide step completes it with 6 before closing.
	/// </summary>
	private void OnBackBtnClick()
	{
			
		if (NewGuideData.m_GuideStepComplete == false && NewGuideData.m_NewGuideStep == NewGuideStep.Mall)
		{
			if(m_NewGuideMgr!=null)
			{
				m_NewGuideMgr.FinishiGuide(NewGuideStep.Mall,6);
			}
		}
		
		UIMgr.CloseUI(this);
	}
	
	private void OnRefreshClick()
	{
		if (m_RoomList != null)
			m_RoomList.RefreshCurrent();
	}
	
	/// <summary>
	/// Reacts only when checked. Before the first search it reuses an initialised list or builds
	/// one; afterwards ReloadPage rebuilds it. The super-room toggle is shown because only normal
	/// list requests send m_bOnlySuper.
	/// </summary>
	private void OnCheckNormalRoom(bool ischeck)
	{
		if (ischeck)
		{
			m_LobbyRoomType = LobbyRoomType.NormalRoom;
			if (m_LanternGuideMgr != null)
			{
				m_LanternGuideMgr.OnGuideStop();
			}
			if (!m_BSearchReady)
			{
				if (m_RoomList.HasInit)
					m_RoomList.ShowList();
				else
					m_RoomList.ReinitList(m_PageCount);
			}
			else
			{
				ReloadPage();
			}
			
			if (m_CheckSuperToogle != null)
			{
				m_CheckSuperToogle.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Same list handling as the normal tab. It also shows the lobby lantern guide if unfinished,
	/// broadcasts the guide-arrow message, and hides the super-room toggle.
	/// </summary>
	private void OnCheckLanternRoom(bool ischeck)
	{
		if (ischeck)
		{
			m_LobbyRoomType = LobbyRoomType.LanternRoom;
			if (!LanternData.HasFinishedTargetGuide(ELanternGuideBigStep.Lobby) && m_LanternGuideMgr != null)
			{
				m_LanternGuideMgr.ShowCurrentGuide(ELanternGuideBigStep.Lobby);
			}
			//新手指引显示 
			Messenger.Broadcast("NewGuide_ShowGuideArrow");
			if (!m_BSearchReady)
			{
				if (m_RoomList.HasInit)
					m_RoomList.ShowList();
				else
					m_RoomList.ReinitList(m_PageCount);
			}
			else
			{
				ReloadPage();
			}
			
			if (m_CheckSuperToogle != null)
			{
				m_CheckSuperToogle.gameObject.SetActive(false);
			}
		}
	}
	
	private void OnSpectatorChecked(bool ischeck)
	{
		// Read by RequestTryEnterRoom and sent as the audience flag.
		m_BSpectator = ischeck ? true : false;
	}
	
	private void OnInWaitingChecked(bool ischeck)
	{
		m_BStateReady = true;
		// Sent inverted as m_bAll, so checking it requests only waiting rooms.
		m_BInWaiting = ischeck ? true : false;
		ReloadPage();
	}
	
	/// <summary>
	/// The toggle state is read later in RequestServerRoom, so only a reload is needed here.
	/// </summary>
	private void OnSuperRoomChecked(bool ischeck)
	{
		m_BStateReady = true;
		ReloadPage();
	}
	
	/// <summary>
	/// An unfinished HaveADance guide takes priority over the lantern CreateRoom step. The dialog
	/// then opens by tab: normal rooms use m_CreateRoomUI_normal, lantern rooms use m_CreateRoomUI.
	/// </summary>
	private void OnCreateBtnClick()
	{
		if (NewGuideData.m_GuideStepComplete == false && NewGuideData.m_NewGuideStep == NewGuideStep.HaveADance)
		{
			if(m_NewGuideMgr!=null)
			{
				m_NewGuideMgr.FinishiGuide(NewGuideStep.HaveADance,5);
			}
		}
		else if (LanternData.CurentGuideSmallStep == LanternGuideSmallStep.CreateRoom)
		{
			if(m_LanternGuideMgr!=null)
			{
				m_LanternGuideMgr.FinishedGuide(LanternGuideSmallStep.CreateRoom);
			}
		}
		
		if (m_LobbyRoomType == LobbyRoomType.NormalRoom)
		{
			if (m_CreateRoomUI_normal != null)
			{
				m_CreateRoomUI_normal.gameObject.SetActive(true);
				m_CreateRoomUI_normal.PrepareCreate(m_LobbyRoomType,this);
			}
		}
		else if (m_LobbyRoomType == LobbyRoomType.LanternRoom)
		{
			if (m_CreateRoomUI != null)
			{
				m_CreateRoomUI.gameObject.SetActive(true);
				m_CreateRoomUI.PrepareCreate(m_LobbyRoomType,this);
			}
		}
	}

    private void OnClickFriendRecommendBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_friendrecommend);
    }
	
	private void OnFindRoomBtnClick()
	{
		m_FindRoomUI.gameObject.SetActive(true);
		m_FindRoomUI.PrepareCreate(m_LobbyRoomType);
	}
	
	private void OnMatchBtnClick()
	{
		m_MatchApplyUI.gameObject.SetActive(true);
		m_MatchApplyUI.PrepareMatchApply(m_LobbyRoomType);
	}
	
	void OnClickStarShow()
	{
		StarShowMsgSender.SendHeadlineMsg();
	}
	
	/// <summary>
	/// Sends the mode and phone OS, then opens the wait dialog labelled with the apply dialog's
	/// mode name; the lantern variant below uses the zone name.
	/// </summary>
	public void RequestApplyMatch(SongMode mode)
	{
		GameMsg_C2S_ApplyMatch sendMsg = new GameMsg_C2S_ApplyMatch();
		sendMsg.m_nMode = (byte)mode;
		sendMsg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
		NetworkMgr.SendMsg(sendMsg);
		
		m_MatchWaitUI.gameObject.SetActive(true);
		m_MatchWaitUI.SetChoosedInfo(m_MatchApplyUI.ModeName, LobbyRoomType.NormalRoom);
		// 统计快速匹配的次数
		GlobalFunc.SendUmengEventName("ApplyAutoRoom");
	}
	
	public void RequestApplyLanternMatch(byte zoneID)
	{
		GameMsg_C2S_ApplyLanternMatch sendMsg = new GameMsg_C2S_ApplyLanternMatch();
		sendMsg.m_nZoneID = zoneID;
		sendMsg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
		NetworkMgr.SendMsg(sendMsg);
		
		m_MatchWaitUI.gameObject.SetActive(true);
		m_MatchWaitUI.SetChoosedInfo(m_MatchApplyUI.ZoneName, LobbyRoomType.LanternRoom);
		GlobalFunc.SendUmengEventName("ApplyAutoRoom");
	}
	
	/// <summary>
	/// Chooses the cancel message by the type passed in, not by the current tab.
	/// </summary>
	public void RequestCancelMatch(LobbyRoomType roomType)
	{
		if (roomType == LobbyRoomType.NormalRoom)
		{
			GameMsg_C2S_CancelMatch sendMsg = new GameMsg_C2S_CancelMatch();
			NetworkMgr.SendMsg(sendMsg);
		}
		else if (roomType == LobbyRoomType.LanternRoom)
		{
			GameMsg_C2S_CancelLanternMatch sendMsg = new GameMsg_C2S_CancelLanternMatch();
			NetworkMgr.SendMsg(sendMsg);
		}
	}
	
	public void OnModeChecked(SongMode songMode)
	{
		m_BModeReady = true;
		m_CurSongMode = songMode;
		ReloadPage();
		// Passes the tip key from GetModeTips; an unlisted mode passes null.
		UIUtils.LabelShow(m_ModeLabel, GetModeTips(songMode));
	}
	
	/// <summary>
	/// Sets the zone filter and shows the zone name as given, then reloads.
	/// </summary>
	public void OnSeachRoomByZoneID(byte zoneID, string zoneName)
	{
		m_nLanternZoneID = zoneID;
		m_ModeLabel.text = zoneName;
		ReloadPage();
	}

	/// <summary>
	/// Found rooms go through the normal entry path, using the current tab and spectator setting.
	/// </summary>
	public void OnFindRoomById(uint roomId)
	{
		RequestTryEnterRoom(roomId);
	}
	
	/// <summary>
	/// Picks the normal or lantern entry message by the current tab; any other type sends nothing.
	/// </summary>
	public void RequestTryEnterRoom(uint roomId)
	{
		if (m_LobbyRoomType == LobbyRoomType.NormalRoom)
		{
			GameMsg_C2S_TryEnterRoom sendMsg = new GameMsg_C2S_TryEnterRoom();
			sendMsg.m_nRoomID = roomId;
			sendMsg.m_bAudience = m_BSpectator;
			sendMsg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
			NetworkMgr.SendMsg(sendMsg);
		}
		else if (m_LobbyRoomType == LobbyRoomType.LanternRoom)
		{
			GameMsg_C2S_TryEnterLanternRoom sendMsg = new GameMsg_C2S_TryEnterLanternRoom();
			sendMsg.m_nRoomID = roomId;
			sendMsg.m_bAudience = m_BSpectator;
			sendMsg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
			NetworkMgr.SendMsg(sendMsg);
		}
	}
	
	/// <summary>
	/// Clears the pending unit whatever unit is passed in.
	/// </summary>
	public void DestorySearch(LobbyUI_DRoomUnit roomUnit)
	{
		m_RequestRoomUnit = null;
	}

	/// <summary>
	/// The unit stored last receives the next reply, whichever request produced it.
	/// </summary>
	public void RequestSearch(LobbyUI_DRoomUnit roomUnit)
	{
		m_RequestRoomUnit = roomUnit;
		StartCoroutine(RequestServerRoom(roomUnit.RoomPage));
	}
	
	/// <summary>
	/// Waits a frame at a time until both ready flags are true, then marks searching as started.
	/// The page is cast to byte for normal lists and to ushort for lantern lists.
	/// </summary>
	IEnumerator RequestServerRoom(int nPage)
	{
		while (!m_BModeReady || !m_BStateReady)
		{
			yield return null;
		}
		m_BSearchReady = true;
		
		if (m_LobbyRoomType == LobbyRoomType.NormalRoom)
		{
			GameMsg_C2S_GetRoomList sendMsg = new GameMsg_C2S_GetRoomList();
			sendMsg.m_bAll = !m_BInWaiting;
			sendMsg.m_nMode = (byte)m_CurSongMode;
			sendMsg.m_bOnlySuper = m_CheckSuperToogle.isChecked;
			sendMsg.m_nPage = (byte)nPage;
			NetworkMgr.SendMsg(sendMsg);
		}
		else if (m_LobbyRoomType == LobbyRoomType.LanternRoom)
		{
			GameMsg_C2S_GetLanternRoomList sendMsg = new GameMsg_C2S_GetLanternRoomList();
			sendMsg.m_bAll = !m_BInWaiting;
			sendMsg.m_nZoneID = m_nLanternZoneID;
			sendMsg.m_nPage = (ushort)nPage;
			NetworkMgr.SendMsg(sendMsg);
		}
	}
	
	/// <summary>
	/// Acts only after the first search. It drops the pending unit so a late reply is ignored, then
	/// rebuilds the list, which issues fresh searches.
	/// </summary>
	private void ReloadPage()
	{
		if (m_RoomList != null && m_BSearchReady)
		{
			m_RequestRoomUnit = null;
			m_RoomList.ReinitList(m_PageCount);
		}
	}
	
	/// <summary>
	/// Runs each stage to completion, one frame per step. It marks the player as in a match, shows
	/// the loading screen, stops music, and hides the player. It then destroys all UI, creates the
	/// room players, stops downloads, loads the match from stageInfo, and removes the loading UI.
	/// </summary>
	public IEnumerator LobbyToMatch(byte[] stageInfo)
	{
		RoomData.HasInMatch = true;
		var itor = LoadingStageMgr.Instance.ShowLoadingStage();
		while (itor.MoveNext())
		{
			yield return null;
		}

		MediaPlayerMgr.StopMusic();
        HidePlayer();
		itor = UIMgr.DestoryAllUIAsync();
		while (itor.MoveNext())
		{
			yield return null;
		}

		itor = RoomData.CreateAllRoomPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }
		WWWDownLoader.StopAll();
		itor = UIMgr.LoadMatch(stageInfo);
		while (itor.MoveNext())
		{
			yield return null;
		}

		LoadingStageMgr.Instance.OnDestroyUI();
	}
	
	private void ClickWorldBtn()
	{
		UIMgr.CloseUI(this);
	}
	
	private void ClickMallBtn()
	{
		UIMgr.ShowUISync(UIFlag.ui_mall, null, UIID);
	}

	/// <summary>
	/// Makes the next tab check before the first search call ReinitList instead of ShowList.
	/// </summary>
	public void ResetRoomList()
	{
		m_RoomList.HasInit = false;
	}

	#region 聊天
	private void ShowScreenChatWindow()
	{
		if (chatUI_HSCtrl != null)
		{
			chatUI_HSCtrl.Init();
		}
	}
	#endregion
	
	private bool SkipNewGuide()
	{
		return IsLanternGuide();
	}
	
	/// <summary>
	/// True only on the lantern tab while the lantern guide is running.
	/// </summary>
	private bool IsLanternGuide()
	{
		return m_LobbyRoomType == LobbyRoomType.LanternRoom && PrideLor.Client.Logic.Lantern.LanternData.IsLanternGuiding();
	}

	/// <summary>
	/// Called from Awake. The star show entry appears only when its function switch is on, and the
	/// badge starts from StarShowData.HasTips.
	/// </summary>
	private void InitStarShow()
	{
		if (m_GoStarShow != null)
		{
			if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.StarShow))
			{
				m_GoStarShow.gameObject.SetActive(true);
				ShowStarShowTips(StarShowData.HasTips);
			}
			else
			{
				m_GoStarShow.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Also the StarShowData change callback registered in _InitWnd.
	/// </summary>
	private void ShowStarShowTips(bool isShowTips)
	{
		if (m_GoStarShowTips != null)
		{
			m_GoStarShowTips.SetActive(isShowTips);
		}
	}
	
	/// <summary>
	/// Maps each song mode to a tip key for the mode label; any value not listed returns null.
	/// </summary>
	private string GetModeTips(SongMode songMode)
	{
		switch (songMode)
		{
		case SongMode.None:
			return "All_AllMode";
		case SongMode.Taiko:
			return "All_TaikoMode";
		case SongMode.Tradition:
			return "All_TraditionMode";
		case SongMode.Osu:
			return "All_OsuMode";
		case SongMode.Audition:
			return "All_AuditionMode";
		case SongMode.Rhythm:
			return "All_OsuMode";
		case SongMode.BasicMax:
			return "All_OsuMode";
		case SongMode.SuperTaiko:
			return "All_SuperTaiko";
		case SongMode.SuperTradition:
			return "All_SuperTradition";
		case SongMode.SuperOsu:
			return "All_SuperOsuMode";
		case SongMode.SuperAudition:
			return "All_SuperAudition";
		case SongMode.HeartBeat:
			return "All_HeartBeatMode";
		default:
			return null;
		}
	}
}

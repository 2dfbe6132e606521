/*
 * Runs the dance-group BigMama room window. On each show or refresh it attaches the shared message
 * box, photo capture, fly text and chat to this window. It then shows either the guide layout or
 * the room layout, depending on DanceGroupBigMamaData.CheckNeedGuid. Button visibility and click
 * results are read from static fields of DanceGroupBigMamaData (activity state, beater type,
 * reward state), and server messages trigger the handlers that refresh the announce panel and
 * buttons. A reward won by an NPC is claimed by first playing that NPC's story, whose end callback
 * sends the reward request.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Common.Messengers;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.DanceGroup;

public class DanceGroup_BigMamaRoomWnd : UIMenuWnd
{
	#region define

	// Guide
	[SerializeField]
	DanceGroup_BigMamaGuideCtrl m_GuideCtrl;

	// Announce
	[SerializeField]
	DanceGroup_BigMamaAnnounce m_AnnounceCtrl;

	// Story
	[SerializeField]
	DanceGroup_BigMamaStoryCtrl m_StoryCtrl;

	// Button
	[SerializeField]
	UIImageButton m_BtnHelp;

	[SerializeField]
	UIImageButton m_BtnFight;

	[SerializeField]
	UIImageButton m_BtnReward;

	[SerializeField]
	GameObject m_GoRewardEffect;

	// Guide need hide
	[SerializeField]
	GameObject m_GoGuideNeedHide;

	// Currentline
	[SerializeField]
	UILabel m_LabelCurrentLine;

	// Flystate Ctrl
	[SerializeField]
	Glob_FlyStateControl m_FlyStateCtrl;

	// comeralist
	[SerializeField]
	Camera[] m_UICameras;

	[SerializeField]
	Transform m_TransMsgBoxDock;

	[SerializeField]
	Transform m_TransPhotoDock;

	[SerializeField]
	CreatePrefab m_PersonBoardControl;
	[SerializeField]
	CreatePrefab m_PerfabHSChatwindow;
	[SerializeField]
	CreatePrefab m_PrefabRule;
	[SerializeField]
	CreatePrefabJoystick m_PrefabJoystick;

	/// <summary>
	/// Built at runtime by CreatePrefab from the template fields above; each use in this class
	/// null-checks them first.
	/// </summary>
	ChatUI_HSCtrl m_ChatCtrl = null;
	Glob_RuleCtrl m_RuleCtrl;
	PersonalBoard_MainControl m_PersonBoardCtrl = null;
	/// <summary>
	/// Taken from the personal board, so it exists only if the board was created; loaded by
	/// LoadPersonBoard and released in OnHideWnd.
	/// </summary>
	BusinessCardMain m_BusinessCardCtrl;

	#endregion

	#region 重载

	public override UIFlag UIID
	{
		get { return UIFlag.ui_dancegroupbigmama; }
	}

	public Glob_RuleCtrl RuleCtrl
	{
		get { return m_RuleCtrl; }
	}

	#region private funciton

	private
	void CreatePrefab(){
		m_PersonBoardCtrl = m_PersonBoardControl.CreateItemPrefab<PersonalBoard_MainControl>();
		if (m_PersonBoardCtrl != null) {
			m_PersonBoardCtrl.SetBelongUI(this);
			m_BusinessCardCtrl = m_PersonBoardCtrl.BusinessCardCtrl;
		}
		m_ChatCtrl = m_PerfabHSChatwindow.CreateItemPrefab<ChatUI_HSCtrl>();
		if(m_ChatCtrl!=null){
			m_ChatCtrl.SetBelongUI(true,EChatWindowState.SmallChat,this.UIID);
		}
		m_RuleCtrl = m_PrefabRule.CreateItemPrefab<Glob_RuleCtrl>();
		if(m_PrefabJoystick!=null)
		{
			// IsNew comes from the scene's camera-detection setting for SceneMove.BigMama and is
			// assigned before CreateItemPrefab runs.
			m_PrefabJoystick.IsNew = InstanceBase<SceneData>.Instance.IsOpenCameraDetection(SceneMove.BigMama);
			m_PrefabJoystick.CreateItemPrefab();
		}
	}

	#endregion

	public override void OnShowWnd(WndData wndData)
	{
		// The prefabs must exist before _InitWnd, which initialises the chat controller and fills
		// the rule controller they produce.
		CreatePrefab();
		_InitWnd ();//Init Wnd
	}

	public override void OnHideWnd()
	{
		// Undoes what _InitWnd attached to this window's docks and drops any story models still
		// loaded.
		MsgBoxUI_BoxCtrl.DettachMsgBox();
		
		PhotoCaptureControl.DettachPhotoCapture();
		
		m_StoryCtrl.ClearStory();

		if (m_BusinessCardCtrl != null) {
			m_BusinessCardCtrl.Release ();
		}
	}

	public override void OnRefreshWnd()
	{
		_InitWnd();
		base.OnRefreshWnd ();
	}

	private
	void _InitWnd(){
		// Runs on both OnShowWnd and OnRefreshWnd.
		MsgBoxUI_BoxCtrl.AttachMsgBox(m_TransMsgBoxDock);
		
		// 点播照相获取接口
		PhotoCaptureControl.AttachPhotoCapture(m_TransPhotoDock, false
		                                       , OnStartPhotoCallback
		                                       , OnEndPhotoCallback
		                                       , ShareUIFlag.None
		                                       );

		// 飞字
		if(m_FlyStateCtrl != null)
		{
			m_FlyStateCtrl.AttachFlyState();
		}
		
		// 聊天框
		if(m_ChatCtrl != null)
		{
			m_ChatCtrl.Init();
		}

		SetHelp ();

		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		if(mainPlayer != null && mainPlayer.RoleAttr != null)
		{
			m_LabelCurrentLine.text = mainPlayer.RoleAttr.CurLineName;
		}
		else
		{
			Debug.Log("Show Big Mama Room Error: Main Player is null");
		}

		// When a guide is needed, the room controls stay hidden until FinishGuide calls
		// InitRoomInfo.
		bool needGuide = DanceGroupBigMamaData.CheckNeedGuid();
		if(needGuide)
		{
			InitGuideInfo();
		}
		else
		{
			InitRoomInfo();
		}

		StartCoroutine(LoadPersonBoard());
	}

	IEnumerator LoadPersonBoard()
	{
		// Steps the card's loader by hand, forwarding each yielded value, so ReadyShow is set only
		// after loading ends; without a card controller it is set at once.
		if (m_BusinessCardCtrl != null) {
			IEnumerator itor = m_BusinessCardCtrl.Load ();
			while (itor.MoveNext ()) {
				yield return itor.Current;
			}
		}
		ReadyShow = true;
	}

	/// <summary>
	/// Leaves the guide layout for the normal room layout.
	/// </summary>
	public void FinishGuide()
	{
		m_GuideCtrl.ClearGuide();
		InitRoomInfo();
	}

	// Message Listener
	void Start()
	{
		// Handlers are registered here in Start, not on each show.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestGetBigMamaRewardRes, OnGetBigMamaReward);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncBigMamaStageInfo, OnGetBigMamaStageInfo);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeBigMamaState, OnGetBigMamaState);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickedOutDanceGroup, OnGetBeKickOut);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExitDanceGroupResult, OnLeaveDanceGroup);
	}

	void OnGetBigMamaReward(GameMsgBase msg)
	{
		GameMsg_S2C_RequestGetBigMamaRewardRes gameMsg = msg as GameMsg_S2C_RequestGetBigMamaRewardRes;
		if(gameMsg != null)
		{
			// Only a Normal result refreshes the buttons; any other error type leaves them
			// unchanged.
			if(gameMsg.m_nErrorType == (byte)GetBigMamaRewardError.Normal)
			{
				SetButtonState();
			}
		}
	}

	void OnGetBigMamaStageInfo(GameMsgBase msg)
	{
		SetAnnounce();
		SetButtonState();
	}

	void OnGetBigMamaState(GameMsgBase msg)
	{
		// A state notice carries no data used here; it only triggers a stage-info request, whose
		// reply arrives as MSG_S2C_SyncBigMamaStageInfo and is handled by OnGetBigMamaStageInfo.
		GameMsg_C2S_RequestBigMamaStageInfo sendMsg = new GameMsg_C2S_RequestBigMamaStageInfo();
		NetworkMgr.SendMsg(sendMsg);
	}

	void OnStartPhotoCallback()
	{
		// Every UI camera and the board camera are switched off while a photo is taken;
		// OnEndPhotoCallback switches the same set back on.
		ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);

		for(int i=0;i<m_UICameras.Length;i++){
			m_UICameras[i].enabled = false;
		}

		if(m_PersonBoardCtrl!=null){
			m_PersonBoardCtrl.SetCamera(false);
		}
	}
	
	void OnEndPhotoCallback()
	{
		ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);

		for(int i=0;i<m_UICameras.Length;i++){
			m_UICameras[i].enabled = true;
		}

		if(m_PersonBoardCtrl!=null){
			m_PersonBoardCtrl.SetCamera(true);
		}
	}
	
	/// <summary>
	/// Guide layout: everything but the guide controller is hidden, including the buttons that
	/// SetButtonState would otherwise show.
	/// </summary>
	void InitGuideInfo()
	{
		m_AnnounceCtrl.gameObject.SetActive(false);
		m_StoryCtrl.gameObject.SetActive(false);
		m_BtnHelp.gameObject.SetActive(false);
		m_BtnFight.gameObject.SetActive(false);
		m_BtnReward.gameObject.SetActive(false);
		m_GoGuideNeedHide.SetActive(false);
		m_GuideCtrl.gameObject.SetActive(true);
		m_GuideCtrl.InitGuide();
	}

	void InitRoomInfo()
	{
		m_GuideCtrl.gameObject.SetActive(false);
		// Clears any leftover story before the room controls are shown.
		m_StoryCtrl.ClearStory();
		m_StoryCtrl.gameObject.SetActive(false);
		m_GoGuideNeedHide.SetActive(true);
		m_AnnounceCtrl.gameObject.SetActive(true);
		m_BtnHelp.gameObject.SetActive(true);
		if(null != m_ChatCtrl){
			m_ChatCtrl.Init();
		}
		SetAnnounce();
		SetButtonState();
	}

	void SetHelp()
	{
		if (m_RuleCtrl != null)
		{
			string strRule = DanceGroupBigMamaData.m_strRule;
			m_RuleCtrl.SetRule(strRule);
			m_RuleCtrl.SetOnHide(OnHideRule);
		}
	}

	void OnHideRule()
	{
		// While the guide is running, closing the rules lets the guide continue through this
		// broadcast.
		if (DanceGroupBigMamaData.m_bInGuide)
		{
			Messenger.Broadcast("BIGMAMA_GUIDE_SHOWHELP");
		}
	}

	void SetAnnounce()
	{
		m_AnnounceCtrl.SetAnnounce();
	}

	void SetButtonState()
	{
		// Example: NotOpen shows Fight disabled and hides Reward; InProgress shows Fight enabled
		// and Reward disabled; any other state value leaves the buttons as they were.
		if (DanceGroupBigMamaData.m_nCurActivityState == (byte)BigMamaState.NotOpen)
		{
			m_BtnReward.gameObject.SetActive(false);
			m_BtnFight.gameObject.SetActive(true);
			m_BtnFight.isEnabled = false;
		}
		else if (DanceGroupBigMamaData.m_nCurActivityState == (byte)BigMamaState.InProgress)
		{
			m_BtnReward.gameObject.SetActive(true);
			m_BtnReward.isEnabled = false;
			m_GoRewardEffect.SetActive(false);
			m_BtnFight.gameObject.SetActive(true);
			m_BtnFight.isEnabled = true; 
		}
		else if (DanceGroupBigMamaData.m_nCurActivityState == (byte)BigMamaState.Success)
		{
			m_BtnReward.gameObject.SetActive(true);
			// Reward is clickable only with HasReward, but the effect also needs a
			// DanceGroupMember beater; an NPC beater with HasReward gets an enabled button without
			// the effect.
			m_BtnReward.isEnabled = (DanceGroupBigMamaData.m_nRewardState == (byte)BigMamaRewardState.HasReward);
			if (DanceGroupBigMamaData.m_nBeaterType == (byte)BigMamaBeaterType.DanceGroupMember)
			{
				m_GoRewardEffect.SetActive(DanceGroupBigMamaData.m_nRewardState == (byte)BigMamaRewardState.HasReward);
			}
			else
			{
				m_GoRewardEffect.SetActive(false);
			}
			m_BtnFight.gameObject.SetActive(true);
			m_BtnFight.isEnabled = true;
		}
	}

	void OnClickHelpBtn()
	{
		if (m_RuleCtrl != null)
		{
			m_RuleCtrl.gameObject.SetActive(true);
		}
	}

	void OnClickRewardBtn()
	{
		// Only acts in the Success state. A member beater claims the reward directly, while an NPC
		// beater only gets a tip naming the NPC to visit.
		if (DanceGroupBigMamaData.m_nCurActivityState == (byte)BigMamaState.Success)
		{
			// 击倒伯伯阶段
			if (DanceGroupBigMamaData.m_nBeaterType == (byte)BigMamaBeaterType.DanceGroupMember)
			{
				RequestGetReward();
			}
			else
			{
				// Stays empty for any beater type other than the two NPCs.
				string npcName = string.Empty;
				if (DanceGroupBigMamaData.m_nBeaterType == (byte)BigMamaBeaterType.NpcXiaoLian)
				{
					npcName = SystemTips.GetTipsContent("BigMama_XiaoLian");
				}
				else if (DanceGroupBigMamaData.m_nBeaterType == (byte)BigMamaBeaterType.NpcXiaoRuan)
				{
					npcName = SystemTips.GetTipsContent("BigMama_XiaoRuan");
				}
				string content = SystemTips.GetTipsContent("BigMama_GoToNpc", string.Empty, npcName);
				TipsBoxMgr.ShowOKTipsBox(content, null);
			}
		}
	}

	void RequestGetReward()
	{
		GameMsg_C2S_RequestGetBigMamaReward gmsg = new GameMsg_C2S_RequestGetBigMamaReward();
		NetworkMgr.SendMsg(gmsg);
	}

	void OnClickFightBtn()
	{
		// NotOpen does nothing here. InProgress starts a fight, and Success explains or claims the
		// reward depending on who beat it.
		if (DanceGroupBigMamaData.m_nCurActivityState == (byte)BigMamaState.InProgress)
		{
			// 发起战斗
			RequestFight();
		}
		else if (DanceGroupBigMamaData.m_nCurActivityState == (byte)BigMamaState.Success)
		{
			if (DanceGroupBigMamaData.m_nBeaterType == (byte)BigMamaBeaterType.DanceGroupMember)
			{
				string content = string.Empty;
				if (DanceGroupBigMamaData.m_nRewardState == (byte)BigMamaRewardState.HasReward)
				{
					content = SystemTips.GetTipsContent("BigMama_GoToReward", string.Empty, DanceGroupBigMamaData.m_strRoleName);
				}
				else if (DanceGroupBigMamaData.m_nRewardState == (byte)BigMamaRewardState.AlreadyGet)
				{
					content = SystemTips.GetTipsContent("BigMama_Success", string.Empty, DanceGroupBigMamaData.m_strRoleName);
				}
				TipsBoxMgr.ShowOKTipsBox(content, null);
			}
			else
			{
				// npc
				// 取得奖励 如果领取不了,给出提示
				if (DanceGroupBigMamaData.m_nRewardState == (byte)BigMamaRewardState.HasReward)
				{
					// Maps the beater type to story NPC ID 1 or 2; the story's end callback then
					// sends the reward request.
					byte npcId = 0;
					if (DanceGroupBigMamaData.m_nBeaterType == (byte)BigMamaBeaterType.NpcXiaoLian)
					{
						npcId = 1;
					}
					else if (DanceGroupBigMamaData.m_nBeaterType == (byte)BigMamaBeaterType.NpcXiaoRuan)
					{
						npcId = 2;
					}
					BigMamaStoryData storyData = DanceGroupMgr.GetStoryByNpcID(npcId);
					if (storyData != null)
					{
						// Hidden for the story and restored in FinishStoryCallBack.
						m_GoGuideNeedHide.SetActive(false);
						m_StoryCtrl.gameObject.SetActive(true);
						m_StoryCtrl.InitStory(storyData, FinishStoryCallBack);
					}
				}
				else if (DanceGroupBigMamaData.m_nRewardState == (byte)BigMamaRewardState.AlreadyGet)
				{
					string content = SystemTips.GetTipsContent("BigMama_AlreadyGetReward");
					TipsBoxMgr.ShowOKTipsBox(content, null);
				}
			}
		}
	}

	void RequestFight()
	{
		GameMsg_C2S_RequestFightBigMama gmsg = new GameMsg_C2S_RequestFightBigMama();
		gmsg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
		NetworkMgr.SendMsg(gmsg);
	}

	void FinishStoryCallBack()
	{
		// The reward request goes out before ClearStory, and ClearStory also drops m_CallBack,
		// which is this method.
		m_GoGuideNeedHide.SetActive(true);
		// 先发领取奖励消息
		RequestGetReward();
		m_StoryCtrl.ClearStory();
		m_StoryCtrl.gameObject.SetActive(false);
	}

	void OnGetBeKickOut(GameMsgBase msg)
	{
		// The group name fills the second argument slot of the tip.
		string[] tipsArgs = new string[2];
		tipsArgs[1] = MyDanceGroupData.m_MyGroupInfo.m_strGroupName;
		string content = SystemTips.GetTipsContent("DanceGroup_BeKickOut",tipsArgs);
		TipsBoxMgr.ShowOKTipsBox(content, DoQuitBigMamaRoomNormal);
	}

	void OnLeaveDanceGroup(GameMsgBase msg)
	{
		GameMsg_S2C_ExitDanceGroupResult gmsg = msg as GameMsg_S2C_ExitDanceGroupResult;
		if(gmsg != null){
			if(gmsg.m_nResult == (byte)ExitDanceGroupResult.Success){
				string content = SystemTips.GetTipsContent("DanceGroup_QuitAlready");
				TipsBoxMgr.ShowOKTipsBox(content, DoQuitBigMamaRoomNormal);
			}
		}
	}

	void OnClickBackBtn()
	{
		// 退出
		string content = SystemTips.GetTipsContent("BigMama_QuitRoom");
		// Only the Yes choice quits; No leaves the room open.
		TipsBoxMgr.ShowYesNoTipsBox(content, DoQuitBigMamaRoomShowDanceGroup, null);
	}

	void DoQuitBigMamaRoomShowDanceGroup()
	{
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		if (mainPlayer != null)
		{
			// Only this path removes the main player before quitting, and only this path passes
			// true to QuitBigMamaRoom.
			CommonLogicData.UnityLogic.RemoveChild(mainPlayer);
		}
		MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupBigMamaData.QuitBigMamaRoom(UIFlag.ui_world, true));
	}

	void DoQuitBigMamaRoomNormal()
	{
		// Run on the shared MainCoroutine host rather than this window, so the quit coroutine does
		// not stop when this window is hidden.
		MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupBigMamaData.QuitBigMamaRoom(UIFlag.ui_world, false));
	}
	#endregion
}

/*
 * Drives the lantern room screen. It switches lantern-only and other widgets on or off, fills
 * labels from the shared RoomData and LanternData state, and keeps them current as server messages
 * arrive. Start registers one handler per server message type, and most handlers re-read RoomData
 * rather than the message, using the payload only for error codes or a seat. Two pop-ups, the
 * ten-times board and the player list, are scaled in and out with iTween. Paired show and tween
 * flags stop a click from starting a second animation before the completion callback clears the
 * tween flag.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Data.Scene;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.SystemSetting;
using System.Collections;
using UnityEngine;
using static PrideLor.Client.Data.StaticData;

public class LanternRoom_WndControl : NetMonoBehaviour
{
	[SerializeField]
	private RoomUI_Control m_RoomCtrl;

	[SerializeField]
	private RoomUI_StartAreaControl m_StartArea;

	[SerializeField]
	private RoomUI_RoomInfomationSet m_RoomInfoSet;

	[SerializeField]
	private GameObject m_TenTimePanel;

	[SerializeField]
	private LanternRoom_TenTimeInfo m_TenTimeInfo;

	[SerializeField]
	private LanternRoom_PlayerList m_PlayerList;

	[SerializeField]
	private RoomMenuGrid m_LaternMenu;

	[SerializeField]
	private Transform m_PlayerListBtn;

	[SerializeField]
	private Transform m_PlayerListDstBtn;

	[SerializeField]
	private GameObject m_PlayerListPanel;

	[SerializeField]
	private Transform m_PlayerListBtnSrcParent;

	[SerializeField]
	private Transform m_PlayerListBtnDstParent;

	[SerializeField]
	private UILabel m_LineName;

	[SerializeField]
	private UILabel m_LabelRoomID;

	[SerializeField]
	private UILabel m_LabelRoomName;

	[SerializeField]
	private UILabel m_LabelTargetScore;

	[SerializeField]
	private UILabel m_LabelSong;

	[SerializeField]
	private UILabel m_LabelMode;

	[SerializeField]
	private UILabel m_LabelLevel;

	[SerializeField]
	private UILabel m_LabelStage;

	[SerializeField]
	private UISprite m_SpriteLock;

	[SerializeField]
	private UISprite m_SpriteBack;

	[SerializeField]
	private UIImageButton m_BtnChangeInfo;

	[SerializeField]
	private UIImageButton m_BtnSwitchRoom;

	[SerializeField]
	private UIImageButton m_BtnSingle;

	[SerializeField]
	private UIImageButton m_BtnTenTime;

	[SerializeField]
	private UIImageButton m_BtnMall;

	[SerializeField]
	private UIImageButton m_BtnBuyVit;

	/// <summary>
	/// Objects shown only in lantern mode. ShowLanternRoom skips null entries here and in
	/// m_GoArrayOthers.
	/// </summary>
	[SerializeField]
	private GameObject[] m_GoArrayLantern;

	/// <summary>
	/// Objects hidden while the room is in lantern mode. Leaving lantern mode does not turn them
	/// back on.
	/// </summary>
	[SerializeField]
	private GameObject[] m_GoArrayOthers;

	[SerializeField]
	private LanternGuideMgr m_LanternGuideMgr;

	/// <summary>
	/// Scale given to m_SpriteBack when the local player is host. m_VecNoneHostBackScale is used
	/// otherwise. Both default to Vector3.one unless set in the inspector.
	/// </summary>
	[SerializeField]
	private Vector3 m_VecHostBackScale = Vector3.one;

	[SerializeField]
	private Vector3 m_VecNoneHostBackScale = Vector3.one;

	/// <summary>
	/// True while the ten-times board is shown or growing. It turns false as soon as hiding starts,
	/// so FinishTweenTenTimeBoard can tell which direction just ended.
	/// </summary>
	private bool m_bShowTenTimeBoard;

	/// <summary>
	/// Set from the start of a ten-times scale tween until FinishTweenTenTimeBoard runs.
	/// OnClickTenTimeBtn ignores clicks while it is set.
	/// </summary>
	private bool m_bTweenTenTimeBoard;

	/// <summary>
	/// True from the start of ShowPlayerList until HidePlayerList begins. RefreshPlayerTab and
	/// OnChangePlayerStateSuc only touch the list while it is true.
	/// </summary>
	private bool m_bShowPlayerList;

	/// <summary>
	/// Set while the player list is tweening. It is cleared by ShowFinish or HideFinish, and
	/// OnClickPlayerList ignores toggles until then.
	/// </summary>
	private bool m_bTweenPlayerList;

	/// <summary>
	/// Captured from m_PlayerListBtn.localPosition in InitPlayerInfo each time lantern mode is
	/// shown.
	/// </summary>
	private Vector3 m_PlayerListBtnSrcPos = Vector3.zero;

	/// <summary>
	/// Filled by ShowFinish with the source button's world position in m_PlayerListBtnDstParent's
	/// local space, with z forced to 0.
	/// </summary>
	private Vector3 m_PlayerListBtnDstPos = Vector3.zero;

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	/// <summary>
	/// In lantern mode it turns on every non-null lantern object and turns off the others. It then
	/// resets both pop-ups to hidden and fills every label from RoomData. In any other mode it only
	/// turns off the lantern objects.
	/// </summary>
	public void ShowLanternRoom(bool isLantern)
	{
		GameObject go = null;
		if (null != this.m_PlayerListPanel)
		{
			this.m_PlayerListPanel.SetActive(false);
		}
		this.RefreshPlayerTab();
		int i;
		if (isLantern)
		{
			for (i = 0; i < this.m_GoArrayLantern.Length; i++)
			{
				go = this.m_GoArrayLantern[i];
				if (null != go)
				{
					go.SetActive(true);
				}
			}
			for (i = 0; i < this.m_GoArrayOthers.Length; i++)
			{
				go = this.m_GoArrayOthers[i];
				if (null != go)
				{
					go.SetActive(false);
				}
			}
			// Set each time the room is shown in lantern mode. OnClickSingleBtn clears it before
			// requesting base info.
			LanternData.m_IsChooseMainPlot = true;
			// The two Init calls use m_TenTimeInfo, m_TenTimePanel, m_PlayerList and
			// m_PlayerListBtn without null checks, so those inspector fields must be assigned.
			this.InitTenTimeInfo();
			this.InitPlayerInfo();
			this.SetRoomInfo();
			this.SetHostInfo();
			this.SetLanternTarget();
			this.SetLanternStage();
			// Falls back to a LanternGuideMgr on the same GameObject when the inspector field is
			// empty.
			if (null == this.m_LanternGuideMgr)
			{
				this.m_LanternGuideMgr = base.GetComponent<LanternGuideMgr>();
			}
			if (null != this.m_LanternGuideMgr && isLantern)
			{
				this.m_LanternGuideMgr.ShowCurrentGuide();
			}
		}
		else
		{
			for (i = 0; i < this.m_GoArrayLantern.Length; i++)
			{
				go = this.m_GoArrayLantern[i];
				if (null != go)
				{
					go.SetActive(false);
				}
			}
		}
	}

	public void ClearLanternRoom()
	{
	}

	/// <summary>
	/// Each hide starts a scale-down tween, so a board disappears when its tween ends, not at once.
	/// </summary>
	public void HideOutUI()
	{
		if (this.m_bShowTenTimeBoard)
		{
			this.HideTenTimeBoard();
		}
		if (this.m_bShowPlayerList)
		{
			this.HidePlayerList();
		}
	}

	public void ShowTenTimeTrade()
	{
		UIMgr.ShowUISync(UIFlag.ui_lantern_buytentime, null);
	}

	/// <summary>
	/// The server answers with RequestBuyTenTimesSuc or RequestBuyTenTimesFail, handled by
	/// OnBuyTenTimesSuc and OnBuyTenTimesFail.
	/// </summary>
	public void RequestBuyTenTime()
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_RequestBuyTenTimes());
	}

	/// <summary>
	/// Nothing changes locally here. Button sprites and the board update only when
	/// OnChangeLanternTenTime receives the success message.
	/// </summary>
	public void ChangeTenTimeState(bool isOpen)
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_ChangeLanternTenTimesState
		{
			m_bOpenTenTime = isOpen
		});
	}

	/// <summary>
	/// Applies only in a lantern room. It disables the start area and six buttons, and nothing in
	/// this class turns them back on.
	/// </summary>
	public void ForbidRoomBtn()
	{
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			this.m_StartArea.ForbidBtn();
			this.m_BtnChangeInfo.isEnabled = false;
			this.m_BtnSwitchRoom.isEnabled = false;
			this.m_BtnSingle.isEnabled = false;
			this.m_BtnTenTime.isEnabled = false;
			this.m_BtnMall.isEnabled = false;
			this.m_BtnBuyVit.isEnabled = false;
		}
	}

	/// <summary>
	/// Both EnterLanternPlayer and QuitLanternMany map to OnLanternPlayerChange. A single quit goes
	/// to OnLanternPlayerQuite, which can also show a new-host tip.
	/// </summary>
	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateLanternRoomSuc, new NetMsgProcessor(this.OnCreateLanternRoomSuc));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitLanternRoomFail, new NetMsgProcessor(this.OnQuitLanternRoomFail));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterLanternPlayer, new NetMsgProcessor(this.OnLanternPlayerChange));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitLanternPlayer, new NetMsgProcessor(this.OnLanternPlayerQuite));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitLanternMany, new NetMsgProcessor(this.OnLanternPlayerChange));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternStageInfoSuc, new NetMsgProcessor(this.OnChangeLanternStage));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternStageInfoFail, new NetMsgProcessor(this.OnChangeLanternStageFail));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternTenTimesStateSuc, new NetMsgProcessor(this.OnChangeLanternTenTime));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternTenTimesStateFail, new NetMsgProcessor(this.OnChangeLanternTenTimeFail));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestBuyTenTimesSuc, new NetMsgProcessor(this.OnBuyTenTimesSuc));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestBuyTenTimesFail, new NetMsgProcessor(this.OnBuyTenTimesFail));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeTenTimesFreeChance, new NetMsgProcessor(this.OnTenTimesReset));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateLanternTargetScore, new NetMsgProcessor(this.OnUpdateLanternTargetScore));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLanternRoomPlayerInfoRes, new NetMsgProcessor(this.OnGetLanternRoomPlayerInfo));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchToNormalRoomResult, new NetMsgProcessor(this.OnGetSwitchToNormalRoomResult));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PromoteRoomHostSuc, new NetMsgProcessor(this.OnSetHostSuc));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc, new NetMsgProcessor(this.OnChangePlayerTypeSuc));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc, new NetMsgProcessor(this.OnChangePlayerStateSuc));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CrystalRecover, new NetMsgProcessor(this.OnCrystalRecover));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomInfoSuc, new NetMsgProcessor(this.OnChangeRoomInfoSuc));
	}

	private void OnCreateLanternRoomSuc(GameMsgBase msg)
	{
		// Reads the RoomScene component on the current scene behaviour and, when there is one,
		// detaches its light.
		RoomScene roomScene = CSceneBehaviour.Current.GetComponent<RoomScene>();
		if (null != roomScene)
		{
			roomScene.DettachLight();
		}
	}

	private void OnQuitLanternRoomFail(GameMsgBase msg)
	{
		GameMsg_S2C_QuitLanternRoomFail gameMsg_S2C_QuitLanternRoomFail = msg as GameMsg_S2C_QuitLanternRoomFail;
		if (gameMsg_S2C_QuitLanternRoomFail != null)
		{
			// The tip key is a prefix plus the numeric error, so m_nErrorType 3 looks up
			// "QuitLanternRoomFail_3". The other failure handlers build their keys the same way.
			string tipsContent = SystemTips.GetTipsContent("QuitLanternRoomFail_" + gameMsg_S2C_QuitLanternRoomFail.m_nErrorType.ToString());
			TipsBoxMgr.ShowOKTipsBox(tipsContent, null);
		}
	}

	private void OnLanternPlayerQuite(GameMsgBase msg)
	{
		GameMsg_S2C_QuitLanternPlayer gameMsg_S2C_QuitLanternPlayer = msg as GameMsg_S2C_QuitLanternPlayer;
		if (gameMsg_S2C_QuitLanternPlayer != null)
		{
			// The "Room_BeHost" tip shows only when the message's host type and position match the
			// local player's seat and RoomData already marks that player as host.
			if ((gameMsg_S2C_QuitLanternPlayer.m_nHostRoomType == (int)RoomData.Me.RoleType && gameMsg_S2C_QuitLanternPlayer.m_nHostRoomPos == RoomData.Me.RolePos && RoomData.Me.IsHost))
			{
				string tipsContent = SystemTips.GetTipsContent("Room_BeHost");
				TipsBoxMgr.ShowOKTipsBox(tipsContent, null);
			}
			this.SetHostInfo();
			RoomData.UpdatePlayerState();
			this.RefreshPlayerTab();
			if (null != this.m_PlayerList)
			{
				this.m_PlayerList.RefreshPlayerCount();
			}
		}
	}

	private void OnLanternPlayerChange(GameMsgBase msg)
	{
		this.SetHostInfo();
		RoomData.UpdatePlayerState();
		this.RefreshPlayerTab();
		if (null != this.m_PlayerList)
		{
			this.m_PlayerList.RefreshPlayerCount();
		}
	}

	/// <summary>
	/// After the target and stage labels are refreshed, CheckPackageRes may ask this player to
	/// download resources for the new song or scene.
	/// </summary>
	private void OnChangeLanternStage(GameMsgBase msg)
	{
		this.SetLanternTarget();
		this.SetLanternStage();
		this.CheckPackageRes();
	}

	private void OnChangeLanternStageFail(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeLanternStageInfoFail gameMsg_S2C_ChangeLanternStageInfoFail = msg as GameMsg_S2C_ChangeLanternStageInfoFail;
		// Error type 11 shows no tip. Any other value builds a key such as
		// "ChangeLanternStageFail_4".
		if (gameMsg_S2C_ChangeLanternStageInfoFail != null && gameMsg_S2C_ChangeLanternStageInfoFail.m_nErrorType != 11)
		{
			string tipsContent = SystemTips.GetTipsContent("ChangeLanternStageFail_" + gameMsg_S2C_ChangeLanternStageInfoFail.m_nErrorType.ToString());
			TipsBoxMgr.ShowOKTipsBox(tipsContent, null);
		}
	}

	private void OnChangeLanternTenTime(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeLanternTenTimesStateSuc gameMsg_S2C_ChangeLanternTenTimesStateSuc = msg as GameMsg_S2C_ChangeLanternTenTimesStateSuc;
		if (gameMsg_S2C_ChangeLanternTenTimesStateSuc != null)
		{
			// Only turning ten-times on shows a tip. The button sprites refresh in both
			// directions, and an open board also refreshes its state.
			if (gameMsg_S2C_ChangeLanternTenTimesStateSuc.m_bOpenTenTime)
			{
				string tipsContent = SystemTips.GetTipsContent("LanternTenTimeOpen");
				TipsBoxMgr.ShowOKTipsBox(tipsContent, null);
			}
			this.SetTenTimeInfo();
			if (this.m_bShowTenTimeBoard)
			{
				this.m_TenTimeInfo.SetTenTimeState();
			}
		}
	}

	private void OnChangeLanternTenTimeFail(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeLanternTenTimesStateFail gameMsg_S2C_ChangeLanternTenTimesStateFail = msg as GameMsg_S2C_ChangeLanternTenTimesStateFail;
		if (gameMsg_S2C_ChangeLanternTenTimesStateFail != null)
		{
			string tipsContent = SystemTips.GetTipsContent("ChangeLanternTenTimeFail_" + gameMsg_S2C_ChangeLanternTenTimesStateFail.m_nErrorType.ToString());
			TipsBoxMgr.ShowOKTipsBox(tipsContent, null);
		}
	}

	private void OnBuyTenTimesSuc(GameMsgBase msg)
	{
		string tipsContent = SystemTips.GetTipsContent("ChangeLanternTenTimeSuc");
		TipsBoxMgr.ShowOKTipsBox(tipsContent, null);
		// A closed board is not touched. ShowTenTimeBoard reloads its data through SetTenTimeInfo
		// the next time it opens.
		if (this.m_bShowTenTimeBoard)
		{
			this.m_TenTimeInfo.SetTenTimeCount();
		}
	}

	private void OnBuyTenTimesFail(GameMsgBase msg)
	{
		GameMsg_S2C_RequestBuyTenTimesFail gameMsg_S2C_RequestBuyTenTimesFail = msg as GameMsg_S2C_RequestBuyTenTimesFail;
		if (gameMsg_S2C_RequestBuyTenTimesFail != null)
		{
			string tipsContent = SystemTips.GetTipsContent("BuyLanternTenTimeFail_" + gameMsg_S2C_RequestBuyTenTimesFail.m_nErrorType.ToString());
			TipsBoxMgr.ShowOKTipsBox(tipsContent, null);
		}
	}

	private void OnTenTimesReset(GameMsgBase msg)
	{
		if (this.m_bShowTenTimeBoard)
		{
			this.m_TenTimeInfo.SetTenTimeCount();
		}
	}

	private void OnUpdateLanternTargetScore(GameMsgBase msg)
	{
		this.SetLanternTarget();
	}

	/// <summary>
	/// This is the reply to the request sent by OnClickPlayerList. The list opens only if it is not
	/// already shown, so a second reply does not restart the tween.
	/// </summary>
	private void OnGetLanternRoomPlayerInfo(GameMsgBase msg)
	{
		if (!this.m_bShowPlayerList)
		{
			this.ShowPlayerList();
		}
	}

	private void OnGetSwitchToNormalRoomResult(GameMsgBase msg)
	{
		GameMsg_S2C_SwitchToNormalRoomResult gameMsg_S2C_SwitchToNormalRoomResult = msg as GameMsg_S2C_SwitchToNormalRoomResult;
		if (gameMsg_S2C_SwitchToNormalRoomResult != null)
		{
			// Every result message that arrives shows a tip keyed by its code, for example
			// "SwitchToNormalRoomFail_2".
			string tipsContent = SystemTips.GetTipsContent("SwitchToNormalRoomFail_" + gameMsg_S2C_SwitchToNormalRoomResult.m_nErrorCode.ToString());
			TipsBoxMgr.ShowOKTipsBox(tipsContent, null);
		}
	}

	private void OnSetHostSuc(GameMsgBase msg)
	{
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			this.SetHostInfo();
			this.RefreshPlayerTab();
		}
	}

	private void OnChangePlayerTypeSuc(GameMsgBase msg)
	{
		this.m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
	}

	private void OnChangePlayerStateSuc(GameMsgBase msg)
	{
		// The start area is rebuilt from RoomData. While the list is open, the seat in the message
		// also gets its ready mark updated.
		this.m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
		if (this.m_bShowPlayerList)
		{
			GameMsg_S2C_ChangeRoleRoomStateSuc gameMsg_S2C_ChangeRoleRoomStateSuc = msg as GameMsg_S2C_ChangeRoleRoomStateSuc;
			if (gameMsg_S2C_ChangeRoleRoomStateSuc != null && null != this.m_PlayerList)
			{
				this.m_PlayerList.SetReadyState(gameMsg_S2C_ChangeRoleRoomStateSuc.m_nRoleRoomPos, gameMsg_S2C_ChangeRoleRoomStateSuc.m_nRoleRoomType);
			}
		}
	}

	private void OnCrystalRecover(GameMsgBase msg)
	{
	}

	private void OnChangeRoomInfoSuc(GameMsgBase msg)
	{
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			this.SetRoomInfo();
		}
	}

	/// <summary>
	/// Room ID is padded to at least three digits: 7 becomes "007" and 1234 stays "1234". The lock
	/// sprite follows HasPwd. Outside a lantern room it logs an error and leaves the labels as they
	/// are, the same guard used by the other Set methods.
	/// </summary>
	private void SetRoomInfo()
	{
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			this.m_LabelRoomID.text = RoomData.RoomID.ToString("D3");
			this.m_LabelRoomName.text = RoomData.RoomName;
			this.m_SpriteLock.gameObject.SetActive(RoomData.HasPwd);
			PlayerBase mainPlayer = CommonLogicData.MainPlayer;
			if (null != mainPlayer && null != this.m_LineName)
			{
				this.m_LineName.text = mainPlayer.RoleAttr.CurLineName;
			}
		}
		else
		{
			Debug.LogError("This is NOT a Lantern Room !");
		}
	}

	private void SetHostInfo()
	{
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			// Only the host sees the change-info, switch-room and single buttons. The menu grid is
			// rebuilt after their visibility changes.
			this.m_BtnChangeInfo.gameObject.SetActive(RoomData.IsHost);
			this.m_BtnSwitchRoom.gameObject.SetActive(RoomData.IsHost);
			this.m_BtnSingle.gameObject.SetActive(RoomData.IsHost);
			if (this.m_LaternMenu != null)
			{
				this.m_LaternMenu.OnMenuInit();
				this.m_LaternMenu.ReInstallPos();
			}
			if (RoomData.IsHost)
			{
				this.m_SpriteBack.transform.localScale = this.m_VecHostBackScale;
			}
			else
			{
				this.m_SpriteBack.transform.localScale = this.m_VecNoneHostBackScale;
			}
			this.m_StartArea.SetStartArea(RoomData.IsHost, RoomData.Me.RoleType, RoomData.Me.RoleState);
		}
		else
		{
			Debug.LogError("This is NOT a Lantern Room !");
		}
	}

	/// <summary>
	/// Resets the list flags without tweening and shrinks the list to 0.001 in x and y, the size
	/// ShowPlayerList grows it from.
	/// </summary>
	private void InitPlayerInfo()
	{
		this.m_bShowPlayerList = false;
		this.m_bTweenPlayerList = false;
		this.m_PlayerListBtnSrcPos = this.m_PlayerListBtn.localPosition;
		if (null != this.m_PlayerListPanel)
		{
			UIUtils.SetActive(this.m_PlayerListDstBtn, false);
			this.m_PlayerListPanel.SetActive(false);
		}
		this.m_PlayerList.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
	}

	private void SetLanternTarget()
	{
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			this.m_LabelTargetScore.text = RoomData.TargetScore.ToString();
		}
		else
		{
			Debug.LogError("This is NOT a Lantern Room !");
		}
	}

	private void SetLanternStage()
	{
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			this.m_LabelSong.text = RoomData.ChoosedSongName;
			string modeName = string.Empty;
			// SongMode.None shows the random-mode tip. Any other mode is cast to a byte model ID,
			// and an unknown ID leaves the label empty.
			if (RoomData.ChoosedSongMode == SongMode.None)
			{
				modeName = SystemTips.GetTipsContent("Room_ModeRandom");
			}
			else
			{
				CModelInfo modelByID = ModelDataMgr.GetModelByID((byte)RoomData.ChoosedSongMode);
				if (null != modelByID)
				{
					modeName = modelByID.m_strModelName;
				}
			}
			this.m_LabelMode.text = modeName;
			string levelName = string.Empty;
			// Only Easy, Normal and Hard have names. Any other level leaves the label empty.
			if (RoomData.ChoosedSongLevel == SongLevel.Easy)
			{
				levelName = SystemTips.GetTipsContent("Room_LevelEasy");
			}
			else if (RoomData.ChoosedSongLevel == SongLevel.Normal)
			{
				levelName = SystemTips.GetTipsContent("Room_LevelNormal");
			}
			else if (RoomData.ChoosedSongLevel == SongLevel.Hard)
			{
				levelName = SystemTips.GetTipsContent("Room_LevelHard");
			}
			this.m_LabelLevel.text = levelName;
			LanternInstanceZoneBriefInfo zoneBriefInfoByIndex = LanternData.GetZoneBriefInfoByIndex(RoomData.CurZoneID);
			// The stage line needs both zone info for CurZoneID and a nonzero CurStageID.
			// Otherwise it shows the unknown tip and logs an error.
			if (null != zoneBriefInfoByIndex && 0 != RoomData.CurStageID)
			{
				// Worked values: stage ID 37 gives 37 % 18 = 1, and 36 gives 0, which is turned
				// into 18. So the label runs from 1 to 18 and never shows 0.
				byte stageNo = (byte)(RoomData.CurStageID % 18);
				if (stageNo == 0)
				{
					stageNo = 18;
				}
				this.m_LabelStage.text = SystemTips.GetTipsContent("LanternRoomStage", new string[]
				{
					string.Empty,
					zoneBriefInfoByIndex.m_ZoneName,
					stageNo.ToString()
				});
			}
			else
			{
				this.m_LabelStage.text = SystemTips.GetTipsContent("All_Unknow");
				Debug.LogError("Can NOT get Lantern Stage Info !");
			}
		}
		else
		{
			Debug.LogError("This is NOT a Lantern Room !");
		}
	}

	/// <summary>
	/// One sprite name is written to the target and all four button states, so the button looks the
	/// same however it is pressed. Which name is used depends only on RoomData.IsTenTimes.
	/// </summary>
	private void SetTenTimeInfo()
	{
		if (RoomData.RoomType == CreateRoomType.Lantern)
		{
			string tenTimeSprite = string.Empty;
			if (RoomData.IsTenTimes)
			{
				tenTimeSprite = "dt_slz";
			}
			else
			{
				tenTimeSprite = "dt_slz_a";
			}
			this.m_BtnTenTime.target.spriteName = tenTimeSprite;
			this.m_BtnTenTime.normalSprite = tenTimeSprite;
			this.m_BtnTenTime.hoverSprite = tenTimeSprite;
			this.m_BtnTenTime.pressedSprite = tenTimeSprite;
			this.m_BtnTenTime.disabledSprite = tenTimeSprite;
		}
		else
		{
			Debug.LogError("This is NOT a Lantern Room !");
		}
	}

	/// <summary>
	/// Refreshes the button sprite, closes the board without a tween, and refreshes the player
	/// count. m_PlayerList must already be assigned.
	/// </summary>
	private void InitTenTimeInfo()
	{
		this.SetTenTimeInfo();
		this.m_bShowTenTimeBoard = false;
		this.m_bTweenTenTimeBoard = false;
		this.m_TenTimeInfo.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
		this.m_TenTimePanel.SetActive(false);
		this.m_PlayerList.RefreshPlayerCount();
	}

	private void OnClickSwitchToNormal()
	{
		string tipsContent = SystemTips.GetTipsContent("LanternSwitchToNormalRoom");
		// DoSwitchToNormal runs only if the player picks yes. The server's answer arrives in
		// OnGetSwitchToNormalRoomResult.
		TipsBoxMgr.ShowYesNoTipsBox(tipsContent, new CallBKNoData(this.DoSwitchToNormal), null);
	}

	private void DoSwitchToNormal()
	{
		NetworkMgr.SendMsg(new GameMsg_C2S_SwitchToNormalRoom
		{
			m_PhoneOS = (byte)CommonValue.PhoneOS
		});
	}

	private void OnClickResetBtn()
	{
		this.m_RoomInfoSet.gameObject.SetActive(true);
		this.m_RoomInfoSet.PrepareReset();
	}

	private void OnClickLanternMallBtn()
	{
		// Passes m_RoomCtrl.UIID as the third argument.
		UIMgr.ShowUISync(UIFlag.ui_lanternshop, null, this.m_RoomCtrl.UIID);
	}

	private void OnClickBuyVitBtn()
	{
		UIMgr.ShowUISync(UIFlag.ui_lanterncrystaltrade, null);
	}

	private void OnClickSingleBtn()
	{
		// Single play needs no audience and exactly one dancer. For example, one dancer with one
		// audience member gets "LanternRoomHasOthers".
		if (RoomData.AudienceCount() == 0 && RoomData.DancerCount() == 1)
		{
			GlobalFunc.SendUmengEventName("mofa_sd_build_in");
			// The New package type is always offered the full download first. The function switch
			// is checked only for other package types.
			if (CommonValue.s_PackageType == Package_Type.New)
			{
				this.ShowDownWholeTips();
			}
			else if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicLamp))
			{
				// The world opens closed, on no plot (the room's layout chose the main plot).
				LanternData.m_IsChooseMainPlot = false;
				NetworkMgr.SendMsg(new GameMsg_C2S_RequestLanternBaseInfo
				{
					m_nPhoneOS = (byte)CommonValue.PhoneOS
				});
				MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_RequestSceneLanternList);
			}
			else
			{
				string tipsContent = SystemTips.GetTipsContent("LanternNotOpen");
				TipsBoxMgr.ShowOKTipsBox(tipsContent, null);
			}
		}
		else
		{
			string tipsContent2 = SystemTips.GetTipsContent("LanternRoomHasOthers");
			TipsBoxMgr.ShowOKTipsBox(tipsContent2, null);
		}
	}

	private void ShowDownWholeTips()
	{
		// Choosing yes calls PAutoUpdateLogic.DownloadPackage. The empty first entry and the
		// package size are passed as the tip's arguments.
		TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[]
		{
			string.Empty,
			CommonValue.PackageSize
		}), new CallBKNoData(PAutoUpdateLogic.DownloadPackage), null);
	}

	private void OnClickLanternStageBtn()
	{
		UIMgr.ShowUISync(UIFlag.ui_lantern_multi_choose, null);
	}

	/// <summary>
	/// Clicks during a tween do nothing. Opening the board first hides an open player list, so at
	/// most one pop-up is shown.
	/// </summary>
	private void OnClickTenTimeBtn()
	{
		if (!this.m_bTweenTenTimeBoard)
		{
			if (this.m_bShowTenTimeBoard)
			{
				this.HideTenTimeBoard();
			}
			else
			{
				if (this.m_bShowPlayerList)
				{
					this.HidePlayerList();
				}
				this.ShowTenTimeBoard();
			}
		}
	}

	/// <summary>
	/// The panel is turned on before the tween, and the scale is reset to 0.001 so each opening
	/// grows from the same size. The board's data is reloaded, then it scales to 1 over 0.6 seconds
	/// with an overshooting ease.
	/// </summary>
	private void ShowTenTimeBoard()
	{
		this.m_bShowTenTimeBoard = true;
		this.m_bTweenTenTimeBoard = true;
		if (null != this.m_TenTimePanel)
		{
			this.m_TenTimePanel.SetActive(true);
		}
		this.m_TenTimeInfo.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
		this.m_TenTimeInfo.SetTenTimeInfo();
		// iTween reads these keys. When the tween ends it calls the oncomplete method by name on
		// the oncompletetarget object, so FinishTweenTenTimeBoard must keep its name and stay on
		// this GameObject.
		Hashtable hashtable = new Hashtable();
		hashtable["time"] = 0.6f;
		hashtable["easetype"] = iTween.EaseType.easeOutBack;
		hashtable["x"] = 1f;
		hashtable["y"] = 1f;
		hashtable["oncomplete"] = "FinishTweenTenTimeBoard";
		hashtable["oncompletetarget"] = base.gameObject;
		iTween.ScaleTo(this.m_TenTimeInfo.gameObject, hashtable);
	}

	/// <summary>
	/// Shrinks the board to 0.001 over 0.2 seconds. The panel stays active until
	/// FinishTweenTenTimeBoard sees the show flag is false.
	/// </summary>
	private void HideTenTimeBoard()
	{
		this.m_bShowTenTimeBoard = false;
		this.m_bTweenTenTimeBoard = true;
		Hashtable hashtable = new Hashtable();
		hashtable["time"] = 0.2f;
		hashtable["easetype"] = iTween.EaseType.linear;
		hashtable["x"] = 0.001f;
		hashtable["y"] = 0.001f;
		hashtable["oncomplete"] = "FinishTweenTenTimeBoard";
		hashtable["oncompletetarget"] = base.gameObject;
		iTween.ScaleTo(this.m_TenTimeInfo.gameObject, hashtable);
	}

	private void OnBoardToShow()
	{
		this.HidePlayerList();
	}

	/// <summary>
	/// Called at the end of both tweens. The panel is turned off only after a hide, so after a show
	/// it stays visible.
	/// </summary>
	private void FinishTweenTenTimeBoard()
	{
		this.m_bTweenTenTimeBoard = false;
		if (!this.m_bShowTenTimeBoard && null != this.m_TenTimePanel)
		{
			this.m_TenTimePanel.SetActive(false);
		}
	}

	/// <summary>
	/// The main menu resets on every click, even during a tween. Opening does not show the list at
	/// once: it sends a request, and OnGetLanternRoomPlayerInfo opens the list when the reply
	/// comes. No tween flag is set before the reply, so two quick clicks send two requests, but
	/// only the first reply opens the list.
	/// </summary>
	private void OnClickPlayerList()
	{
		if (this.m_RoomCtrl != null)
		{
			this.m_RoomCtrl.ResetMainMenu();
		}
		if (!this.m_bTweenPlayerList)
		{
			if (this.m_bShowPlayerList)
			{
				this.HidePlayerList();
			}
			else
			{
				if (this.m_bShowTenTimeBoard)
				{
					this.HideTenTimeBoard();
				}
				GameMsg_C2S_GetLanternRoomPlayerInfo msg = new GameMsg_C2S_GetLanternRoomPlayerInfo();
				NetworkMgr.SendMsg(msg);
			}
		}
	}

	/// <summary>
	/// Turns the panel on and grows the list from 0.001 to 1 over 0.2 seconds. ShowFinish is called
	/// by name when the tween ends.
	/// </summary>
	private void ShowPlayerList()
	{
		if (null != this.m_PlayerListPanel)
		{
			this.m_PlayerListPanel.SetActive(true);
		}
		this.m_bTweenPlayerList = true;
		this.m_bShowPlayerList = true;
		this.m_PlayerList.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
		Hashtable hashtable = new Hashtable();
		hashtable["time"] = 0.2f;
		hashtable["easetype"] = iTween.EaseType.easeOutCirc;
		hashtable["x"] = 1f;
		hashtable["y"] = 1f;
		hashtable["oncomplete"] = "ShowFinish";
		hashtable["oncompletetarget"] = base.gameObject;
		iTween.ScaleTo(this.m_PlayerList.gameObject, hashtable);
	}

	private void HidePlayerList()
	{
		this.m_bShowPlayerList = false;
		// The tween flag is set only when the list is active in the hierarchy. When the list is
		// inactive, the flag stays false so clicks are not held back waiting for HideFinish.
		this.m_bTweenPlayerList = this.m_PlayerList.gameObject.activeInHierarchy;
		Hashtable hashtable = new Hashtable();
		hashtable["time"] = 0.2f;
		hashtable["easetype"] = iTween.EaseType.linear;
		hashtable["x"] = 0.001f;
		hashtable["y"] = 0.001f;
		hashtable["oncomplete"] = "HideFinish";
		hashtable["oncompletetarget"] = base.gameObject;
		iTween.ScaleTo(this.m_PlayerList.gameObject, hashtable);
	}

	/// <summary>
	/// Hides the original button and puts m_PlayerListDstBtn at the same world spot, converted into
	/// the destination parent's local space. That spot is read before this method changes any
	/// position.
	/// </summary>
	private void ShowFinish()
	{
		this.RefreshPlayerTab();
		this.m_bTweenPlayerList = false;
		this.m_PlayerListBtn.gameObject.SetActive(false);
		this.m_PlayerListBtnDstPos = this.m_PlayerListBtnDstParent.InverseTransformPoint(this.m_PlayerListBtn.position);
		this.m_PlayerListBtnDstPos.z = 0f;
		if (null != this.m_PlayerListDstBtn)
		{
			this.m_PlayerListDstBtn.localPosition = this.m_PlayerListBtnDstPos;
			this.m_PlayerListDstBtn.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Reverses ShowFinish: it hides the moved button, shows the original, and turns the panel off.
	/// </summary>
	private void HideFinish()
	{
		this.m_bTweenPlayerList = false;
		UIUtils.SetActive(this.m_PlayerListDstBtn, false);
		this.m_PlayerListBtn.gameObject.SetActive(true);
		if (null != this.m_PlayerListPanel)
		{
			this.m_PlayerListPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Only the New package type can return true. It does so when the chosen song exists and is not
	/// marked m_bIsNew, or the chosen scene exists and is not marked m_bIsFresher; either one is
	/// enough. A song or scene that is not found does not count.
	/// </summary>
	public bool CheckPackageRes()
	{
		bool result = false;
		if (CommonValue.s_PackageType == Package_Type.New)
		{
			CMusicInfo musicByID = CMusicInfoManager.MusicDataMgr.GetMusicByID((ushort)RoomData.ChoosedSongID);
			if (musicByID != null && !musicByID.m_bIsNew)
			{
				result = true;
			}
			CSceneInfo sceneByID = SceneDataMgr.GetSceneByID((byte)RoomData.ChoosedScene);
			if (sceneByID != null && !sceneByID.m_bIsFresher)
			{
				result = true;
			}
			if (result)
			{
				// A ready player who is not host has the ready state cancelled before the download
				// prompt appears.
				if (RoomData.Me != null && !RoomData.Me.IsHost && RoomData.Me.RoleState == RoleRoomState.Ready)
				{
					this.m_StartArea.RequestCancelState();
				}
				TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("LanternUpdateResourceTips", new string[]
				{
					string.Empty,
					CommonValue.PackageSize
				}), new CallBKNoData(this.OnDownPackageCallBk), null);
			}
		}
		return result;
	}

	private void OnDownPackageCallBk()
	{
		PAutoUpdateLogic.DownloadPackage();
	}

	public void SetOnOff(int pos, byte roleType, byte state)
	{
		// Forwards straight to m_PlayerList.SetOffOn, which must be assigned.
		this.m_PlayerList.SetOffOn(pos, roleType, state);
	}

	public void RefreshPlayerTab()
	{
		// The tab is refreshed only while the list is shown. Otherwise the call does nothing.
		if (this.m_bShowPlayerList && null != this.m_PlayerList)
		{
			this.m_PlayerList.ShowPlayerTab();
		}
	}
}

/*
 * Handles the main client's connection, account and player-state server messages, and the
 * Esc-to-quit flow. A disconnect tears down UI and player data through OnDisconnOK and then waits
 * for the scene switch to finish before logging in again. Role creation does the same teardown,
 * rebuilds account data and sends a batch of initial data requests. Currency, recharge, mall,
 * level-up and dance-group handlers cast the incoming message to their own type and write into the
 * shared static data stores. The ThirdPlatformFlag.s_bSwitchPlayer and
 * CommonLogicData.ApplicationPause flags decide whether a disconnect asks the player first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Logic.LevelUp;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.MiShu;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Visitor;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Charge;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Guide;
using PrideLor.Client.Network.HeartBeat;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.MiShu;
using PrideLor.Client.Network.MonthCard;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.SignIn;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Visitor;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Network.BusinessCard;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.LuckyToFlip;
using PrideLor.Client.Logic.Loading;

public partial class MainLogic : NetMonoBehaviour
{

	public static void OnPressEsc()
	{
		// The yes/no quit box is shown only after the logout message's callback runs, not at once.
		PCommonLogic.SendLoginOutMessage(new PCallback(MainLogic.LoginoutCallback));
	}

	private static void LoginoutCallback()
	{
		string tipsContent = SystemTips.GetTipsContent("All_EscPressed");
		// Only the Yes choice has a handler; No passes null, so the box just closes and the game
		// keeps running.
		GameExitControl.ShowYesNoBox(tipsContent, new Callback(MainLogic.OnEscYes), null);
	}

	private static void OnEscYes()
	{
		// Every platform case except the one that calls into the Android activity falls through to
		// Application.Quit below; some cases send a logout message first and one sends nothing.
		if (PCommonLogic.PlatformID == Platform_Type.UCWeb)
		{
			PCommonLogic.SendLoginOutMessage(new PCallback(MainLogic.LoginoutCallback));
		}
		else if (PCommonLogic.PlatformID == Platform_Type.I4399)
		{
			PCommonLogic.SendLoginOutMessage(new PCallback(MainLogic.LoginoutCallback));
		}
		else if (PCommonLogic.PlatformID == Platform_Type.ALIBABA)
		{
			PCommonLogic.SendLoginOutMessage(new PCallback(MainLogic.LoginoutCallback));
			// Uses Unity's standard UnityPlayer bridge to get the current Android activity and
			// call its Java "existGame" method.
			using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					androidJavaObject.Call("existGame", new object[0]);
				}
			}
			// Returns before Application.Quit, so on this platform the activity call is the only
			// exit step taken here.
			return;
		}
		else if (PCommonLogic.PlatformID == Platform_Type.YYGAME)
		{
		}
		else if (PCommonLogic.PlatformID == Platform_Type.SY37)
		{
			PCommonLogic.SendLoginOutMessage(new PCallback(MainLogic.LoginoutCallback));
		}
		Application.Quit();
	}

	private void OnDisconnect(GameMsgBase msg)
	{
		// Stops music, guide, waiting state and dynamic fonts before any prompt appears, so
		// nothing from the lost session stays active behind the box.
		MediaPlayerMgr.StopMusic();
		ProcGuideControl.HideGuide();
		DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
		MsgWaitMgr.StopWaiting();
		UIFont.ClearDynamicFontImmediate();
		// A disconnect that happens while the app is paused resets at once with no prompt, and it
		// clears the pause flag so the next disconnect prompts again.
		if (CommonLogicData.ApplicationPause)
		{
			CommonLogicData.ApplicationPause = false;
			OnDisconnOK();
		}
		else
		{
			// The switch-player flag is set by MessageLogoutListener, so a logout the player asked
			// for skips the "disconnected" box.
			if (ThirdPlatformFlag.s_bSwitchPlayer)
			{
				OnDisconnOK();
				return;
			}
			string tipsContent = SystemTips.GetTipsContent("All_Disconnect");
			// The reset runs only when the player confirms the box.
			GameExitControl.ShowYesBox(tipsContent, new Callback(this.OnDisconnOK));
		}
	}

	private void OnConnected(GameMsgBase msg)
	{
		GAMEMSG_SYSTEM_connect gAMEMSG_SYSTEM_connect = msg as GAMEMSG_SYSTEM_connect;
		if (gAMEMSG_SYSTEM_connect != null)
		{
			if (!gAMEMSG_SYSTEM_connect.m_bSucceed)
			{
				string tipsContent = SystemTips.GetTipsContent("All_ConnectFail");
				// A failed connect shows a box with no callback, so no reconnect or reset follows
				// from here.
				GameExitControl.ShowYesBox(tipsContent, null);
			}
			else
			{
				// Login is sent only after a successful connect.
				NetworkMgr.SendLoginMessage();
			}
		}
	}

	private void OnDisconnOK()
	{
		UIMgr.DestoryAllUI();
		QuestData.ClearQuestStaticBinData();
		DestroyExtraData();
		DestroyMainPlayerData();
		ChatData.ClearAdminCache();
		// ReconnectLogin is deferred until the current scene switch ends, so the login does not
		// start while the scene is still changing.
		SwitchingControl.AttachWaitEnd(new SwitchingControl.WaitSwitchingEnd(ReconnectLogin));
	}

	private void OnMessageLogout(string rt)
	{
		// The logout request waits for any scene switch in progress to finish first.
		SwitchingControl.AttachWaitEnd(new SwitchingControl.WaitSwitchingEnd(MessageLogoutListener));
	}

	private void MessageLogoutListener()
	{
		// Set before sending, so the disconnect that answers this logout goes straight to
		// OnDisconnOK without a prompt.
		ThirdPlatformFlag.s_bSwitchPlayer = true;
		GameMsg_C2S_PlayerLogout gameMsg_C2S_PlayerLogout = new GameMsg_C2S_PlayerLogout();
		gameMsg_C2S_PlayerLogout.AccountId = ThirdData.m_AccountId;
		NetworkMgr.SendMsg(gameMsg_C2S_PlayerLogout);
	}

	private void OnCreateRole(GameMsgBase msg)
	{
		Debug.Log("CreateRoleSuc step 1: receive server message.");
		// The old session's UI and player data are cleared before the new role's data is synced,
		// so nothing left over mixes with it.
		UIMgr.DestoryAllUI();
		DestroyExtraData();
		DestroyMainPlayerData();
		UIFont.ClearDynamicFontImmediate();
		GameMsg_S2C_CreateRoleSuc gameMsg_S2C_CreateRoleSuc = msg as GameMsg_S2C_CreateRoleSuc;
		if (gameMsg_S2C_CreateRoleSuc != null)
		{
			_SyncExtraData(gameMsg_S2C_CreateRoleSuc);
			// The payment string is split on '_': "123_45" gives account "123" and server "45".
			// With fewer than two parts the old ThirdData values stay, and any parts after the
			// second are ignored.
			string[] paymentParts = gameMsg_S2C_CreateRoleSuc.m_strPayment.Split(new char[]
			{
				'_'
			});
			if (paymentParts.Length >= 2)
			{
				ThirdData.m_AccountId = paymentParts[0];
				ThirdData.m_ServerId = paymentParts[1];
			}
			this.SaveLastServer(ThirdData.m_LastServerId);
			MainCoroutine.mainCoroutine.StartCoroutine(_EnterTheWorld(gameMsg_S2C_CreateRoleSuc));
		}
		// Runs even when the cast fails, so the initial requests and item files do not depend on
		// the message type.
		this.SendInitDataMsg();
		// The file path carries the account id, for example ConfDir + "NewItem_123" for account
		// "123". This is why the split above must come first.
		ItemBagData.mItemBagNewItem.Load(CommonValue.ConfDir + "NewItem_" + ThirdData.m_AccountId);
		ChildData.mItemBagNewItem.Load(CommonValue.ConfDir + "NewItem_Child_" + ThirdData.m_AccountId);
	}

	private void SendInitDataMsg()
	{
		// Guest sign info is also requested when a visitor reward is still pending, and the user
		// type sent is always VisitorUser.
		if (ThirdData.CurUserType == UserType.VisitorUser || VisitorRewardData.NeedShowReward)
		{
			GameMsg_C2S_GuestSignInfo gameMsg_C2S_GuestSignInfo = new GameMsg_C2S_GuestSignInfo();
			gameMsg_C2S_GuestSignInfo.m_UserType = (byte)UserType.VisitorUser;
			NetworkMgr.SendMsg(gameMsg_C2S_GuestSignInfo);
		}
		NetworkMgr.SendMsg(new GameMsg_C2S_GetCheckInfo());
		NetworkMgr.SendMsg(new GameMsg_C2S_GetAllActivitiesInfo());
		NetworkMgr.SendMsg(new GameMsg_C2S_SendFresherQuest());
		NetworkMgr.SendMsg(new GameMsg_C2S_RequestMonthCard());
		NetworkMgr.SendMsg(new GameMsg_C2S_GetCDKeyInfo());
		NetworkMgr.SendMsg(new GameMsg_C2S_GetBindActivationInfo());
		NetworkMgr.SendMsg(new GameMsg_C2S_GetLongActingRechargeInfo());
		NetworkMgr.SendMsg(new GameMsg_C2S_ExperienceCardInfo());
		NetworkMgr.SendMsg(new GameMsg_C2S_GroupDanceChatHistory());
		MsgSender.SendMsg<GameMsg_C2S_GetLuckyCard>(null, new GameMsgType[0]);
		MsgSender.SendMsg<GameMsg_C2S_SendFlipCardConfig>(null, new GameMsgType[0]);
		MsgSender.SendMsg<GameMsg_C2S_CallInfoReq>(null, new GameMsgType[0]);
		MsgSender.SendMsg<GameMsg_C2S_RequireBuinessCardInfo>(null, new GameMsgType[0]);
		if (ThirdData.CurUserType == UserType.VisitorUser)
		{
			NetworkMgr.SendMsg(new GameMsg_C2S_TouristRewardInfo());
		}
		// This is the only MsgSender call here whose type array lists a message type,
		// MSG_S2C_GetHomeInfoRes. The others pass an empty array.
		MsgSender.SendMsg<GameMsg_C2S_GetHomeInfo>(null, new GameMsgType[]
		{
			GameMsgType.MSG_S2C_GetHomeInfoRes
		});
	}

	private void SaveLastServer(int serverId)
	{
		PlayerSetting.LastServerID = serverId;
	}

	private void OnRequireRole(GameMsgBase bMsg)
	{
		// Hides the loading screen and marks the visitor flow as being in role creation before the
		// server's loading ad is stored.
		LoadingMgr.ShowLoading(false);
		VisitorRewardData.IsInCreatRole = true;
		GameMsg_S2C_RequireCreateRole gameMsg_S2C_RequireCreateRole = bMsg as GameMsg_S2C_RequireCreateRole;
		if (gameMsg_S2C_RequireCreateRole != null)
		{
			SystemManager.SysMgr.m_LoadingAD = gameMsg_S2C_RequireCreateRole.m_LoadingAD;
		}
	}

	private void OnRefreshPt(GameMsgBase msg)
	{
		// A null message returns at once. A message of another type is ignored by the cast check
		// below.
		if (msg == null)
		{
			return;
		}
		GameMsg_S2C_RefreshPt gameMsg_S2C_RefreshPt = msg as GameMsg_S2C_RefreshPt;
		if (gameMsg_S2C_RefreshPt != null)
		{
			PlayerBase mainPlayer = CommonLogicData.MainPlayer;
			if (mainPlayer != null)
			{
				PlayerAttr roleAttr = mainPlayer.RoleAttr;
				if (roleAttr != null)
				{
					// PtTotal is taken from the message's m_nMCoinCount field, not from a total of
					// Pt.
					roleAttr.Pt = gameMsg_S2C_RefreshPt.nPt;
					roleAttr.PtTotal = gameMsg_S2C_RefreshPt.m_nMCoinCount;
				}
			}
			else
			{
				// Only a missing main player is logged; a missing RoleAttr is skipped without a
				// log.
				Debug.LogError("MainLogic OnRefreshPt, NewPlayer can not be null.");
			}
		}
	}

	private void OnRefreshPtBind(GameMsgBase bMsg)
	{
		GameMsg_S2C_RefreshPtBind gameMsg_S2C_RefreshPtBind = bMsg as GameMsg_S2C_RefreshPtBind;
		if (gameMsg_S2C_RefreshPtBind != null)
		{
			PlayerBase mainPlayer = CommonLogicData.MainPlayer;
			if (mainPlayer != null)
			{
				PlayerAttr roleAttr = mainPlayer.RoleAttr;
				if (roleAttr != null)
				{
					roleAttr.PtBind = gameMsg_S2C_RefreshPtBind.nPtBind;
				}
				else
				{
					// Unlike the other refresh handlers, this one also logs a missing RoleAttr.
					Debug.LogError("Refresh bind MB failed. PlayerAttr can not be null.");
				}
			}
			else
			{
				Debug.LogError("MainLogic OnRefreshPtBind, PlayerBase can not be null.");
			}
		}
	}

	private void OnRefreshMoney(GameMsgBase msg)
	{
		if (msg == null)
		{
			return;
		}
		GameMsg_S2C_RefreshMoney gameMsg_S2C_RefreshMoney = msg as GameMsg_S2C_RefreshMoney;
		if (gameMsg_S2C_RefreshMoney != null)
		{
			PlayerBase mainPlayer = CommonLogicData.MainPlayer;
			if (mainPlayer != null)
			{
				PlayerAttr roleAttr = mainPlayer.RoleAttr;
				if (roleAttr != null)
				{
					// A missing RoleAttr is skipped without a log; only a missing main player is
					// logged.
					roleAttr.Money = gameMsg_S2C_RefreshMoney.nMoney;
				}
			}
			else
			{
				Debug.LogError("MainLogic OnRefreshMoney, PlayerBase can not be null.");
			}
		}
	}

	private void OnRefreshChange(GameMsgBase msg)
	{
		if (msg == null)
		{
			return;
		}
		GameMsg_S2C_RefreshChange gameMsg_S2C_RefreshChange = msg as GameMsg_S2C_RefreshChange;
		if (gameMsg_S2C_RefreshChange != null)
		{
			PlayerBase mainPlayer = CommonLogicData.MainPlayer;
			if (mainPlayer != null)
			{
				PlayerAttr roleAttr = mainPlayer.RoleAttr;
				if (roleAttr != null)
				{
					roleAttr.Change = gameMsg_S2C_RefreshChange.nChange;
				}
			}
			else
			{
				Debug.LogError("MainLogic OnRefreshChange, NewPlayer can not be null.");
			}
		}
	}

	public void OnPlayerDownLoadProgress(GameMsgBase msg)
	{
		GameMsg_S2C_PlayerDownloading gameMsg_S2C_PlayerDownloading = msg as GameMsg_S2C_PlayerDownloading;
		if (gameMsg_S2C_PlayerDownloading != null)
		{
			// Progress is recorded per role id, and the check that follows uses all recorded
			// players.
			RoomData.SetPlayerDownLoadProgress(gameMsg_S2C_PlayerDownloading.m_nRoleID, gameMsg_S2C_PlayerDownloading.m_nProgress);
			// Moving on to the match starts only when every player has finished downloading and
			// the room has not already entered a match.
			if (RoomData.CheckIsAllDownLoadFinish() && !RoomData.HasInMatch)
			{
				if (RoomData.RoomType == CreateRoomType.Lantern && RoomData.IsTenTimes)
				{
					// A ten-times lantern match uses a free count first and a paid count only when
					// no free one is left. With free 1 and paid 3, it ends at free 0 and paid 3.
					if (LanternData.m_nFreeTenTimeCount > 0)
					{
						LanternData.m_nFreeTenTimeCount--;
					}
					else if (LanternData.m_nTenTimeCount > 0)
					{
						LanternData.m_nTenTimeCount--;
					}
				}
				LoadingMgr.RequestProgressMsg(5);
				// The stage byte stored in RoomData is passed to the coroutine that moves the room
				// into the match.
				MainCoroutine.mainCoroutine.StartCoroutine(RoomToMatch(RoomData.byteStage));
			}
		}
	}

	private void OnHeartBeatRequest(GameMsgBase msg)
	{
		// Each heartbeat request is answered at once, with no state kept.
		NetworkMgr.SendMsg(new GameMsg_HeartBeatResponse());
	}

	private void OnGetOtherPlayerInfo(GameMsgBase msg)
	{
		if (MainLogic.m_OnGetInfoCardCb != null)
		{
			// The info-card callback is one-shot: it is cleared after running so a later reply
			// does not call it again.
			MainLogic.m_OnGetInfoCardCb.Invoke();
			MainLogic.m_OnGetInfoCardCb = null;
		}
		GlobalFunc.GetOtherPlayerInfo(msg);
	}

	private void OnGetSignInVipReissue(GameMsgBase msg)
	{
		MsgBoxData.AddMsg(MsgBoxInfoType.OkAndCancel, UIFlag.ui_mail, null, MsgBoxConst.Function_MailVipReissue);
	}

	private void OnGetReChargeAwardFinished(GameMsgBase msg)
	{
		GameMSG_S2C_SendRechargeRewardFinished gameMSG_S2C_SendRechargeRewardFinished = msg as GameMSG_S2C_SendRechargeRewardFinished;
		if (gameMSG_S2C_SendRechargeRewardFinished != null)
		{
			RewardWndParam rewardWndParam = new RewardWndParam();
			rewardWndParam.m_type = RewardWndType.RechargeRebate;
			rewardWndParam.SetReward(gameMSG_S2C_SendRechargeRewardFinished.m_RewardList);
			// The trailing true argument is passed only for this rebate box, not for the other
			// reward boxes here.
			MsgBoxData.AddMsg(MsgBoxInfoType.OkAndCancel, UIFlag.ui_reward, rewardWndParam, rewardWndParam.m_str, true);
		}
	}

	private void OnGetReChargeInfo(GameMsgBase msg)
	{
		GameMsg_S2C_GetLongActingRechargeInfo gameMsg_S2C_GetLongActingRechargeInfo = msg as GameMsg_S2C_GetLongActingRechargeInfo;
		if (gameMsg_S2C_GetLongActingRechargeInfo != null)
		{
			ReChargeCumulationData.SetReChargeInfo(gameMsg_S2C_GetLongActingRechargeInfo);
		}
	}

	private void OnGetReChargeUser(GameMsgBase msg)
	{
		GameMsg_S2C_GetLongActingRechargeBroadcast gameMsg_S2C_GetLongActingRechargeBroadcast = msg as GameMsg_S2C_GetLongActingRechargeBroadcast;
		if (gameMsg_S2C_GetLongActingRechargeBroadcast != null)
		{
			ReChargeCumulationData.SetReChargeUsers(gameMsg_S2C_GetLongActingRechargeBroadcast);
		}
	}

	private void OnGetReChargeAwardSuc(GameMsgBase msg)
	{
		ReChargeCumulationData.AddLevel();
	}

	private void OnGetGoodsResult(GameMsgBase msg)
	{
		GameMsg_S2C_MallGoodsInfo gameMsg_S2C_MallGoodsInfo = msg as GameMsg_S2C_MallGoodsInfo;
		// Goods of type 0 are the mall's, those of the child type (EMallItemType.Child) the child
		// shop's; any other type is ignored.
		if (gameMsg_S2C_MallGoodsInfo != null && gameMsg_S2C_MallGoodsInfo.nGoodType < 6 && gameMsg_S2C_MallGoodsInfo.nGoodType == 0)
		{
			MallGoodsData.Load(gameMsg_S2C_MallGoodsInfo.aGoodMap);
		}
		else if (gameMsg_S2C_MallGoodsInfo != null && gameMsg_S2C_MallGoodsInfo.nGoodType == (byte)EMallItemType.Child)
		{
			ChildShopData.Load(gameMsg_S2C_MallGoodsInfo.aGoodMap);
		}
	}

	private void OnGetAllGoodsResult(GameMsgBase msg)
	{
		GameMsg_S2C_AllMallGoodsInfo gameMsg_S2C_AllMallGoodsInfo = msg as GameMsg_S2C_AllMallGoodsInfo;
		if (gameMsg_S2C_AllMallGoodsInfo != null)
		{
			MallGoodsData.LoadPart(gameMsg_S2C_AllMallGoodsInfo);
		}
	}

	private void OnFinishFirstRecharge(GameMsgBase msg)
	{
		GameMsg_S2C_FinishedFirstPayment gameMsg_S2C_FinishedFirstPayment = msg as GameMsg_S2C_FinishedFirstPayment;
		if (gameMsg_S2C_FinishedFirstPayment != null)
		{
			RewardWndParam rewardWndParam = new RewardWndParam();
			rewardWndParam.m_type = RewardWndType.FirstRecharge;
			// Gold coin goes first, then the reward items, then bind currency; the signed amounts
			// are cast to uint.
			rewardWndParam.AddMoney(Money_Type.GoldCoin, (uint)gameMsg_S2C_FinishedFirstPayment.m_Money);
			rewardWndParam.SetReward(gameMsg_S2C_FinishedFirstPayment.m_listRewards);
			rewardWndParam.AddMoney(Money_Type.MBbind, (uint)gameMsg_S2C_FinishedFirstPayment.m_Mcoin);
			MsgBoxData.AddMsg(MsgBoxInfoType.OK, UIFlag.ui_reward, rewardWndParam, rewardWndParam.m_str);
			PlayerBase mainPlayer = CommonLogicData.MainPlayer;
			if (mainPlayer != null)
			{
				// Marks first recharge done locally so the state matches the server without a
				// further request.
				mainPlayer.RoleAttr.HasFirstReCharge = true;
			}
			else
			{
				Debug.LogError("MainLogic OnFinishFirstRecharge, NewPlayer can not be null.");
			}
		}
	}

	private void OnEnterMallRemaind(GameMsgBase msg)
	{
		GameMsg_S2C_EnterMallRes gameMsg_S2C_EnterMallRes = msg as GameMsg_S2C_EnterMallRes;
		if (gameMsg_S2C_EnterMallRes != null)
		{
			MallGoodsData.m_strMallHelpContent = gameMsg_S2C_EnterMallRes.m_strMallTip;
			MallGoodsData.m_strMallHelpTitle = gameMsg_S2C_EnterMallRes.m_strMallTipTitle;
		}
	}

	private void OnGetHourlyBasisReward(GameMsgBase msg)
	{
		GameMsg_S2C_InTimeOnlineReward gameMsg_S2C_InTimeOnlineReward = msg as GameMsg_S2C_InTimeOnlineReward;
		if (gameMsg_S2C_InTimeOnlineReward != null)
		{
			RewardWndParam rewardWndParam = new RewardWndParam();
			rewardWndParam.m_type = RewardWndType.HourlyBasis;
			// Builds the reward time as zero-padded hours and minutes: hour 9 and minute 5 give
			// "09:05".
			rewardWndParam.m_str = gameMsg_S2C_InTimeOnlineReward.m_nRewardHour.ToString("D2") + ":" + gameMsg_S2C_InTimeOnlineReward.m_nRewardMinute.ToString("D2");
			rewardWndParam.AddMoney(Money_Type.GoldCoin, (uint)gameMsg_S2C_InTimeOnlineReward.m_nRewardMoney);
			rewardWndParam.SetReward(gameMsg_S2C_InTimeOnlineReward.m_RewardItemList);
			MsgBoxData.AddMsg(MsgBoxInfoType.OK, UIFlag.ui_reward, rewardWndParam, rewardWndParam.m_str);
		}
	}

	private void OnGetLevelUpReward(GameMsgBase msg)
	{
		StageScene stageScene = null;
		// The level-up window is skipped when there is no current scene, when the scene has a
		// StageScene, or while in a match.
		if (CSceneBehaviour.Current != null)
		{
			stageScene = CSceneBehaviour.Current.gameObject.GetComponent<StageScene>();
			if (stageScene != null)
			{
				Debug.Log("In Dance Scene ,Dont Show UI_RewardLevelUp - 1");
				return;
			}
		}
		else
		{
			Debug.Log("In Dance Scene ,Dont Show UI_RewardLevelUp - 2");
			return;
		}
		if (RoomData.HasInMatch)
		{
			Debug.Log("In Dance Scene ,Dont Show UI_RewardLevelUp - 3");
			return;
		}
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		if (mainPlayer == null)
		{
			Debug.LogError("MainLogic OnGetLevelUpReward, NewPlayer can not be null.");
			return;
		}
		GameMsg_S2C_LevelUpRewardInfo gameMsg_S2C_LevelUpRewardInfo = msg as GameMsg_S2C_LevelUpRewardInfo;
		if (gameMsg_S2C_LevelUpRewardInfo != null)
		{
			// The window is shown only if some reward amount or list is non-empty or a function
			// unlock id is set; a level-up with none of these just updates the level.
			if (!(gameMsg_S2C_LevelUpRewardInfo.m_nCurMoney == 0 && gameMsg_S2C_LevelUpRewardInfo.m_nCurBindMCoin == 0 && gameMsg_S2C_LevelUpRewardInfo.m_CurRewardList.Count == 0 && gameMsg_S2C_LevelUpRewardInfo.m_nCurVIPMoney == 0 && gameMsg_S2C_LevelUpRewardInfo.m_nCurVIPBindMCoin == 0 && gameMsg_S2C_LevelUpRewardInfo.m_CurVIPRewardList.Count == 0 && mainPlayer.RoleAttr.FunUnLockID == 0))
			{
				if (!NewGuideData.m_GuideStepComplete && NewGuideData.m_NewGuideStep == NewGuideStep.SelectCloths)
				{
					// The scene change after the select-clothes step is flagged only while that
					// guide step is still incomplete.
					NewGuideData.m_NeedChangeScence = true;
				}
				LevUpRewardParam levUpRewardParam = new LevUpRewardParam();
				levUpRewardParam.m_ThisLev = gameMsg_S2C_LevelUpRewardInfo.m_nCurLevel;
				levUpRewardParam.m_ThisLevMoney = gameMsg_S2C_LevelUpRewardInfo.m_nCurMoney;
				levUpRewardParam.m_ThisLevBindMCoin = gameMsg_S2C_LevelUpRewardInfo.m_nCurBindMCoin;
				levUpRewardParam.m_ThisLevReward = gameMsg_S2C_LevelUpRewardInfo.m_CurRewardList;
				levUpRewardParam.m_ThisLevVIPMoney = gameMsg_S2C_LevelUpRewardInfo.m_nCurVIPMoney;
				levUpRewardParam.m_ThisLevVIPBindMCoin = gameMsg_S2C_LevelUpRewardInfo.m_nCurVIPBindMCoin;
				levUpRewardParam.m_ThisLevVIPReward = gameMsg_S2C_LevelUpRewardInfo.m_CurVIPRewardList;
				if (NewGuideData.m_NewGuideStep == NewGuideStep.SelectCloths)
				{
					// The hide callback is added for the select-clothes step whether or not the
					// step is complete, so closing the window goes back to the world scene.
					levUpRewardParam.m_OnHideReward = new Callback(this.OnChangeScence);
				}
				LevelUpRewardData.m_RewardData = levUpRewardParam;
				// The reward data is stored even while the level-up effect plays, so the window
				// can be opened later with the latest level's data.
				if (!LevelUpRewardData.m_IsLevUpEffectPlaying)
				{
					UIMgr.ShowUISync(UIFlag.ui_rewardlevup, null);
				}
			}
			// Runs for every valid level-up message, whether or not a window was shown.
			PUserLogic.OnLevelUp(gameMsg_S2C_LevelUpRewardInfo.m_nCurLevel);
		}
	}

	private void OnChangeScence()
	{
		NoviceTeachData.DestroyData();
		// Novice teaching data is destroyed before the switch, so the world scene starts without
		// it.
		SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, new BackToWorldData()));
	}

	private void OnSimulateBoxItem(GameMsgBase msg)
	{
		GameMsg_S2C_SimulateBoxItem gameMsg_S2C_SimulateBoxItem = msg as GameMsg_S2C_SimulateBoxItem;
		if (gameMsg_S2C_SimulateBoxItem != null)
		{
			string text = string.Empty;
			int count = gameMsg_S2C_SimulateBoxItem.m_ItemList.Count;
			for (int i = 0; i < count; i++)
			{
				RewardItemElem rewardItemElem = gameMsg_S2C_SimulateBoxItem.m_ItemList[i];
				// Each entry is formatted as "(id,count,matune)*times" plus two spaces. Item 100,
				// count 2, matune 0, times 3 gives "(100,2,0)*3  ". m_ItemCount is read with the
				// same index as m_ItemList.
				text += string.Concat(new string[]
				{
					"(",
					rewardItemElem.m_nItemID.ToString(),
					",",
					rewardItemElem.m_nCount.ToString(),
					",",
					rewardItemElem.m_nMatune.ToString(),
					")*",
					gameMsg_S2C_SimulateBoxItem.m_ItemCount[i].ToString(),
					"  "
				});
			}
			TipsBoxMgr.ShowOKTipsBox(text, null);
		}
	}

	private void GetMyDanceGroup(GameMsgBase msg)
	{
		GameMsg_S2C_SendDanceGroupInfo gameMsg_S2C_SendDanceGroupInfo = msg as GameMsg_S2C_SendDanceGroupInfo;
		if (gameMsg_S2C_SendDanceGroupInfo != null)
		{
			// Group info is applied before members and applicants, which are added one by one into
			// MyDanceGroupData.
			MyDanceGroupData.UpdateGroupAllInfo(gameMsg_S2C_SendDanceGroupInfo.m_GroupInfo);
			List<DanceGroupMember> danceGroupMemberList = gameMsg_S2C_SendDanceGroupInfo.m_DanceGroupMemberList;
			int memberCount = danceGroupMemberList.Count;
			for (int i = 0; i < memberCount; i++)
			{
				MyDanceGroupData.UpdateMemberInfo(danceGroupMemberList[i]);
			}
			List<ApplyMemberInfo> applyMemberList = gameMsg_S2C_SendDanceGroupInfo.m_ApplyMemberList;
			int applyCount = applyMemberList.Count;
			for (int j = 0; j < applyCount; j++)
			{
				MyDanceGroupData.UpdateApplyInfo(applyMemberList[j]);
			}
			// The chat hint is posted for any position other than 4. Only the second tips
			// parameter is set, to the group name.
			if (MyDanceGroupData.m_MyPosition != 4)
			{
				string[] param = new string[2];
				param[1] = MyDanceGroupData.m_MyGroupInfo.m_strGroupName;
				string tipsContent = SystemTips.GetTipsContent("DanceGroup_EnterGroup", param);
				ChatData.AddChatHint(ChatChannel.DanceGroup, tipsContent);
			}
			// A direct cast: a main player that is not a NewPlayer throws here, while null goes on
			// to the log below.
			NewPlayer newPlayer = (NewPlayer)CommonLogicData.MainPlayer;
			if (newPlayer != null)
			{
				if (newPlayer.RoleTitle != null)
				{
					// The title shows the group name, position, badge and effect; badge and effect
					// are narrowed to byte.
					newPlayer.RoleTitle.SetDanceGroup(MyDanceGroupData.m_MyGroupInfo.m_strGroupName, MyDanceGroupData.m_MyPosition, (byte)MyDanceGroupData.m_MyGroupInfo.m_nBadge, (byte)MyDanceGroupData.m_MyGroupInfo.m_nEffect);
				}
				else
				{
					Debug.LogError("MainLogic GetMyDanceGroup, RoleTitle can not be null.");
				}
			}
			else
			{
				Debug.LogError("MainLogic GetMyDanceGroup, NewPlayer can not be null.");
			}
		}
	}
}

/*
 * Clears client-side caches when the player returns to role selection or loses the connection, and
 * handles server messages about rooms, rewards, VIP status, item data and amusement rooms. Most
 * handlers cast the incoming GameMsgBase to one concrete message type and do nothing when the cast
 * yields null. A handler then queues a window through MsgBoxData, shows a tips box, or hands the
 * payload to static data classes such as AmusementData and RoomData. Longer actions, such as
 * quitting a room or opening the first lobby window, run as coroutines that step an inner
 * IEnumerator once per frame. After account binding, ShowBindUserReward can chain into
 * EnterOpenCallBack, which starts FirstEnterOpenUI on the shared MainCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activeness;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Experience;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.HeadBorder;
using PrideLor.Client.Logic.Intimacy;
using PrideLor.Client.Logic.Invitee;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.MiShu;
using PrideLor.Client.Logic.Mail;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Signin;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Title;
using PrideLor.Client.Logic.Visitor;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.ClothDecompose;
using PrideLor.Client.Logic.BusinessCard;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Logic.RedPacket;
using PrideLor.Client.Logic.StarMentor;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.WeddingRing;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.Puzzle;
using PrideLor.Client.Logic.CoolDownData;
using PrideLor.Client.Logic.Share;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Rank;
using PrideLor.Client.Logic.Pose;
using PrideLor.Client.Logic.WeddingBlessCard;
using PrideLor.Client.Logic.AntiAddictionTip;
using PrideLor.Client.Logic.LuckyToFlip;
using PrideLor.Client.Logic.OldUserLegalize;
using PrideLor.Client.Logic.VIP;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Network.SystemSetting;

using Network = PrideLor.Client.Network;
using UIdata = PrideLor.Client.Logic.VIP;



public partial class MainLogic : NetMonoBehaviour
{
	/// <summary>
	/// 返回选人界面时需要删除的数据
	/// </summary>
	public static void DestroyMainPlayerData()
	{
		// Each call resets state held by another data class for the current role. A new per-role
		// store has to be cleared here too, or values from the previous role could still be
		// present after another role is chosen.
		NewGuideData.ClearNewGuideStep();
		RoomData.DestroyRoom();
		FriendData.ClearFriendCache();
		ChatData.ClearChatCache();
		MailData.ClearMailCache();
		QuestData.ClearQuestCache();
		SigninData.ClearSigninCache();
		ReChargeCumulationData.ClearReChargeCache();
		ExtraExpData.ClearExtraExpCache();
		UIFresherRewardHasOpened.clear();
		MsgBoxData.ClearMsgBoxCache();
		MyDanceGroupData.ClearDanceGroupCache();
		CoupleData.ClearCoupleCache();
		MyWeddingRoomData.DestroyRoom();
		FestivalData.ClearFestivalDataCache();
		PuzzleData.ClearPuzzleCache();
		AmusementData.DestroyRoom();
		ClothGroupData.ClearClothGroupCache();
		FresherQuestData.ClearFresherQuestData();
		ChargeData.ClearChargeCache();
		LanternData.ClearLanternData();
		CoolDownData.ClearData();
		WorldCameraControl.ClearCache();
		ShareData.DestroyData();
		MallSpecialData.ClearMallSpecialData();
		RankingData.ClearDatas();
		GameSettingData.ClearFeedbackCache();
		NoviceTeachData.DestroyData();
		FriendRecommendData.ClearFriendRecommendData();
		ActivenessData.ClearActivenessAllCache();
		MedalData.ClearAllMedalData();
		ObjectPositionData.ClearPositionData();
		ExperienceData.ClearData();
		DanceGroupCeremonyData.DestroyWholeRoom();
		DanceGroupShopData.ClearData();
		HandbookData.DestroyData();
        CommonLogicData.DestroyCommonData();
        DanceGroupBigMamaData.DestroyWholeRoom();
		RoleData.ClearCache();
        DanceGroupFairyData.ClearAllData();
		SceneSwitchData.CleatSwitch();
        CatWalkData.ReleaseCatWalkData();
        CatWalkMgr.ReleaseRuleData();
        CatWalkBattleData.ReleaseCatWalkBattleData();
        CatWalkRankData.ReleaseRankData();
        CatWalkRewardData.ReleaseRewardInfo();
        StarShowData.ClearAllData();
        PoseData.ClearData();
        PlayerManager.DestroyPlayersData();
        // The cat-walk backstage and stage tempo state live in InstanceBase singletons rather than
        // static classes, so they are released through their Instance accessor.
        InstanceBase<CatWalkBackStageData>.Instance.Release();
        InstanceBase<CatWalkStageTempoModeManage>.Instance.ReleaseCatWalkStageInfo();
        BlessCardData.ClearBlessCardData();
		StarShowSignInfoData.ClearData();
		StarShowSignInfoData.ClearGuideData();
		IntimacyData.ClearIntimacyData();
		ReChargeRebateMgr.ReleaseRuleData();
        AntiAddictionData.ClearData();
        OldUserLegalizeData.ClearData();
        WeddingRingData.ClearData();
        LWStarData.ClearData();
        LWStarPromoteData.ClearData();
        TitleData.ClearData();
        FriendCircleData.CleatData();
        LuckyToFlipData.ClearData();
		HeadBorderData.ClearData();
        GlobUIPhotoManager.ClearData();
        RedPacketData.ClearData();
        ClothDecomposeData.ClearData();
        BusinessCardData.ClearData();
        ChildData.ClearData();
        StarMentorData.ClearData();
    }
    /// <summary>
    /// 断开链接清空数据
    /// </summary>
	public static void DestroyExtraData()
	{
		// DestroyMainPlayerData does not touch the music board, media, system settings, mall
		// recommendation or VIP stores. They therefore survive a return to role selection and are
		// reset here instead.
		CMusicInfoManager.MusicDataMgr.DestoryBoard();
		MediaPlayerData.DestroyMediaData();
		SystemManager.SysMgr.DestroySysData();
		CMallCommendData.DestroyData();
        VIPData.Instance.DestroyData();
	}

	/// <summary>
	/// Expects a RoomQuitInfo. Any other object, or null, makes the coroutine end at once without
	/// quitting.
	/// </summary>
	public IEnumerator QuitFromRoom( object obj )
	{
		RoomQuitInfo res = obj as RoomQuitInfo;
		if ( null != res )
		{
			if ( null != RoomUI_Control.roomcontrol )
			{
				// The per-player download progress bars are removed before RoomData.QuitRoom
				// starts, and only when the room UI control exists.
				RoomUI_Control.roomcontrol.DestoryAllPlayerDownLoadProgressBar();
			}

			// The quit type and destination arrive as raw numbers and are cast to RoomQuitType and
			// RoomQuitTo before being passed on.
			IEnumerator itor = RoomData.QuitRoom( ( RoomQuitType )res.m_nQuitType, (RoomQuitTo)res.m_nQuitTo, res.m_nRoleIDKicked, true );
			// The inner iterator is advanced by hand with one yield return null per step, so it
			// moves one step per frame. Anything it yields, such as a wait object, is discarded
			// rather than waited on.
			while ( itor.MoveNext() )
			{
				yield return null;
			}
		}
	}

	/// <summary>
	/// 由大厅切换到乐舞秀快入界面
	/// </summary>
	public static void SwitchToCatWalkAmusement()
	{
		// Asks the server for the player's own dance group, tagging ROOM as the place the request
		// came from.
		Network.DanceGroup.GameMsg_C2S_RequestMyDanceGroup request = new Network.DanceGroup.GameMsg_C2S_RequestMyDanceGroup();
		request.m_ClickPlace = (byte)Network.DanceGroup.MyDanceGroupEnterPlaceType.ROOM;
		Network.NetworkMgr.SendMsg(request);

		// 等回应再切换
		MsgWaitMgr.StartWaiting(Network.GameMsgType.C2S_RequestMyDanceGroup);
	}
	#region //账号绑定完成消息
	/// <summary>
	/// Records the bound account type and flags the visitor reward for display. The tourist reward
	/// request is sent only when the player is not creating a role and the guide condition below
	/// holds.
	/// </summary>
	public static void OnMessageBindUser(string userType)
	{
		ThirdData.SetUserType(userType);
		VisitorRewardData.NeedShowReward = true;
		bool isInActivity = false;
		// The condition is false only when the guide is unfinished and its current step is
		// SelectCloths. Examples: guide complete gives true; unfinished at SelectCloths gives
		// false; unfinished at any other step gives true.
		if (NewGuideData.m_GuideStepComplete || (!NewGuideData.m_GuideStepComplete && NewGuideData.m_NewGuideStep != NewGuideStep.SelectCloths))
		{
			isInActivity = true;
		}

		if (!VisitorRewardData.IsInCreatRole && isInActivity)
		{
			VisitorLogic.RequsetTouristReward();
		}
	}
	#endregion


	#region //登入之后，更新
	/// <summary>
	/// Runs on MainCoroutine.mainCoroutine because a static method has no MonoBehaviour instance of
	/// its own to start a coroutine from.
	/// </summary>
	public static void EnterOpenCallBack()
	{
		MainCoroutine.mainCoroutine.StartCoroutine(FirstEnterOpenUI());
	}


	/// <summary>
	/// 第一次进入大厅，显示界面。
	/// </summary>
	/// <returns></returns>
	public static IEnumerator FirstEnterOpenUI()
	{
		//在登入显示界面的时候，需要做下根据顺序弹出界面。
		//第一步，判断是否出突发新手任务界面，如果突发新手任务界面，则需要出这个界面
		//第二步，判断是否需要出签到界面
		UIFlag gotoFlag = UIFlag.ui_activity;
		// Only one window is chosen, in priority order: the new-protect case opens ui_mishu,
		// otherwise a pending sign-in opens ui_signin, otherwise ui_activity opens.
		// QuestData.CanJump is set only in the first case.
		if (PushFuncData.IsNewProtect)
		{
			QuestData.CanJump = true;
			gotoFlag = UIFlag.ui_mishu;
		}
		else if (SigninData.NeedToSign())
		{
			gotoFlag = UIFlag.ui_signin;
		}

		IEnumerator iter = UIMgr.ShowUIAsync(gotoFlag);
		// Uses the same once-per-frame stepping as QuitFromRoom, so values yielded by ShowUIAsync
		// are not waited on.
		while (iter.MoveNext())
		{
			yield return null;
		}
	}

	/// <summary>
	/// A ResultType of 0 shows the bound reward. Any other value builds an error tip key from the
	/// number; for example, 3 gives "VistiorTips_RewardError_3". In both branches NeedCallBack
	/// decides whether EnterOpenCallBack is handed over as the callback.
	/// </summary>
	public void ShowBindUserReward()
	{
		if (VisitorRewardData.ResultType == 0)
		{
			if (VisitorRewardData.NeedCallBack)
			{
				VisitorRewardData.ShowBindReward(EnterOpenCallBack);
			}
			else
			{
				VisitorRewardData.ShowBindReward(null);
			}
		}
		else
		{
			string showString = SystemTips.GetTipsContent("VistiorTips_RewardError_" + VisitorRewardData.ResultType.ToString());
			if (VisitorRewardData.NeedCallBack)
			{
				TipsBoxControl.ShowOKTipsBox(showString, EnterOpenCallBack);
			}
			else
			{
				TipsBoxControl.ShowOKTipsBox(showString);
			}
		}
		// The visitor tips window is hidden in every branch, after the reward or error box has
		// been requested.
		UIMgr.HideUI(UIFlag.ui_vistiortips);
	}
	#endregion //登入之后，更新结束

	#region 开启宝箱与包裹
	/// <summary>
	/// 处理宝箱开启结果回应.
	/// </summary>
	void OnOpenBoxResult(Network.GameMsgBase msg)
	{
		// With a count above 1 the window gets the multiple-open type and a summary text. With a
		// count of 1 or less, m_str is not assigned here and AddMsg receives whatever value
		// RewardWndParam already holds.
		Network.Item.GameMSG_S2C_OpenBoxResult openBoxResult = msg as Network.Item.GameMSG_S2C_OpenBoxResult;
		if (null != openBoxResult)
		{
			RewardWndParam rewardWndParam = new RewardWndParam();
			if (openBoxResult.m_Count > 1)
			{
				rewardWndParam.m_type = RewardWndType.OpenMutipleBox;

				//用道具名替换
				PrideLor.Client.Data.Item.CItemInfo item = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(openBoxResult.m_typeID);
				// Falls back to a single space when the item id is not found in ItemDataMgr, so
				// the summary still builds.
				string itemName = " ";
				if (null != item)
				{
					itemName = item.m_strName;
				}
				// For example, opening 5 boxes passes "5" and the item name after string.Empty to
				// the "MutipleItemUse_UseSuc" tip.
				rewardWndParam.m_str = SystemTips.GetTipsContent("MutipleItemUse_UseSuc", string.Empty, openBoxResult.m_Count.ToString(), itemName);
			}
			else
			{
				rewardWndParam.m_type = RewardWndType.OpenBox;
			}

			rewardWndParam.m_PlayAni = true;

			rewardWndParam.SetReward(openBoxResult.m_ItemList);
			// The reward window is queued through MsgBoxData as a RewardBringUp entry instead of
			// being shown directly.
			MsgBoxData.AddMsg(MsgBoxInfoType.RewardBringUp, UIFlag.ui_reward, rewardWndParam, rewardWndParam.m_str);
		}
	}

	/// <summary>
	/// 处理开包裹结果回应.
	/// </summary>
	void OnOpenPackageResult(Network.GameMsgBase msg)
	{
		// Mirrors OnOpenBoxResult, but a package can also grant gold coins and bound currency,
		// which are added before the item list.
		Network.Item.GameMSG_S2C_OpenPackageResult openPackageResult = msg as Network.Item.GameMSG_S2C_OpenPackageResult;
		if (null != openPackageResult)
		{
			RewardWndParam rewardWndParam = new RewardWndParam();
			if (openPackageResult.m_Count > 1)
			{
				rewardWndParam.m_type = RewardWndType.OpenMutiplePackage;
				//用道具名替换
				PrideLor.Client.Data.Item.CItemInfo item = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(openPackageResult.m_typeID);
				string itemName = " ";
				if (null != item)
				{
					itemName = item.m_strName;
				}
				rewardWndParam.m_str = SystemTips.GetTipsContent("MutipleItemUse_UseSuc", string.Empty, openPackageResult.m_Count.ToString(), itemName);
			}
			else
			{
				rewardWndParam.m_type = RewardWndType.OpenPackage;
			}

			rewardWndParam.m_PlayAni = true;

			rewardWndParam.AddMoney(Money_Type.GoldCoin, (uint)openPackageResult.m_Money);
			rewardWndParam.AddMoney(Money_Type.MBbind, (uint)openPackageResult.m_BindMCoin);

			rewardWndParam.SetReward(openPackageResult.m_ItemList);
			MsgBoxData.AddMsg(MsgBoxInfoType.RewardBringUp, UIFlag.ui_reward, rewardWndParam, rewardWndParam.m_str);
		}
	}
	#endregion

	#region 沙漏等级消息处理
	/// <summary>
	/// 沙漏等级消息
	/// </summary>
	void OnEqualizeResult(Network.GameMsgBase msg)
	{
		// The exchange list is pushed into RewardData first. The equalize window opens only when
		// the reward window is neither cached nor showing; otherwise this handler just pushes the
		// data.
		Network.Item.GameMSG_S2C_EqualizeResult equalizeResult = msg as Network.Item.GameMSG_S2C_EqualizeResult;
		if (null != equalizeResult)
		{
            if (null != equalizeResult.m_ExchangeItemList)
            {
                RewardData.PushEqualizeInfo(equalizeResult.m_ExchangeItemList);
                if (!UIMgr.IsUICaching(UIFlag.ui_reward) && !UIMgr.IsUIShowing(UIFlag.ui_reward))
                {
                    UIMgr.ShowUISync(UIFlag.ui_rewardequalize);
                }
            }
            else
            {
                // A null list is logged and nothing is pushed or shown.
                Debug.LogError("MainLogic OnEqualizeResult, res.m_ExchangeItemList can not be null.");
            }//if
		}
	}
	#endregion

	#region VIP额外奖励
	/// <summary>
	/// 额外奖励结果回应.
	/// </summary>
	void OnGetVipExtraReward(Network.GameMsgBase msg)
	{
		// An error type of 0 opens the VIP reward window with its box count set to BoxNumMax. Any
		// other value shows an error tip instead.
		Network.Activity.GameMsg_S2C_RequestVipExtraRewardRes res = msg as Network.Activity.GameMsg_S2C_RequestVipExtraRewardRes;
		if (null != res)
		{
			if (res.m_nErrorType == 0)
			{
				string title = SystemTips.GetTipsContent("RewardWithVip_Title");
				string vipText = SystemTips.GetTipsContent("RewardWithVip_BecomeVip");
				const byte BoxNumMax = 4;
				RewardWithVipWndParam wndParam = new RewardWithVipWndParam(title, vipText, BoxNumMax);
				wndParam.SetReward(res.m_ListStudioReward);
				UIMgr.ShowUISync(UIFlag.ui_rewardwithvip, wndParam);
			}
			else
			{
				// Two keys are combined. For example, reward type 2 and error 5 put the
				// "VipReward_Type_2" text into the "VipReward_Error_5" tip.
				string eventType = SystemTips.GetTipsContent("VipReward_Type_" + res.m_nVipRewardType.ToString());
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("VipReward_Error_" + res.m_nErrorType.ToString(), string.Empty, eventType));
			}
		}
	}

	/// <summary>
	/// Copies VIPData's validity flag and level onto the main player, refreshes its VIP icon and
	/// animation, then updates the room entry for the player's own role id. A missing main player
	/// is only logged.
	/// </summary>
	private void RefreshMainPlayerVIP()
	{
		PlayerBase _me = CommonLogicData.MainPlayer;
		if (_me != null)
		{
			// The attributes are written before the icon and animation refresh calls, so those
			// calls run after the new values are set.
			_me.SetRoleAttrVIPInfo(VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);

			_me.RefreshVIPIcon();
			_me.RefreshVIPAnimation();

			RoomData.RefreshVIPInfo(_me.RoleAttr.RoleID, VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);
		}
		else
		{
			Debug.LogError("MainLogic RefreshMainPlayerVIP, NewPlayer can not be null.");
		}
	}
	#endregion

	#region 领取好友祝福奖励
	/// <summary>
	/// 领取好友祝福奖励.
	/// </summary>
	void OnGetBlessFriendReward(Network.GameMsgBase msg)
	{
		// Grants gold coins plus an item list, queued under the "Festival_BlessTitle" tip text
		// instead of a reward-window string.
		Network.Activity.GameMsg_S2C_BlessFriendSuc GetBlessFriendRewardResult = msg as Network.Activity.GameMsg_S2C_BlessFriendSuc;
		if (null != GetBlessFriendRewardResult)
		{
			RewardWndParam rewardWndParam = new RewardWndParam();
			rewardWndParam.m_type = RewardWndType.BlessReward;

			rewardWndParam.AddMoney(Money_Type.GoldCoin, (uint)GetBlessFriendRewardResult.m_RewardMoney);
			rewardWndParam.SetReward(GetBlessFriendRewardResult.m_RewardList);
			MsgBoxData.AddMsg(MsgBoxInfoType.RewardBringUp, UIFlag.ui_reward, rewardWndParam, SystemTips.GetTipsContent("Festival_BlessTitle"));
		}
	}
	#endregion

	#region 改变物品穿戴状态
	void OnChangeEquipItemFail(Network.GameMsgBase msg)
	{
		Network.Item.GameMSG_S2C_ChangeEquipItemFail res = msg as Network.Item.GameMSG_S2C_ChangeEquipItemFail;
		if (null != res)
		{
			// The failure code selects the tip key directly; for example, error 7 looks up
			// "ItemError_7".
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ItemError_" + res.m_nError.ToString()));
		}
	}
	#endregion

	#region 服务器广播玩家的VIP信息，便于同大厅或房间内的玩家进入游戏时，同步显示信息
	void OnNotifyRoleVIPInfoChanged(Network.GameMsgBase msg)
	{
		Network.VIP.GameMSG_S2C_NotifyRoleVIPInfoChanged notify = msg as Network.VIP.GameMSG_S2C_NotifyRoleVIPInfoChanged;
		if (null != notify)
		{
			// The broadcast can concern any role, not only the local player, so it is applied
			// through RoomData by role id.
			RoomData.RefreshVIPInfo(notify.m_nRoleID, notify.m_bIsVIP, notify.m_nVIPLevel);
		}
	}
	#endregion

	#region 放在这里的主要是为了不破坏同步
	/// <summary>
	/// 接收下载的道具表数据
	/// </summary>
	/// <param name="msg"></param>
	void OnRevItemStaticData(Network.GameMsgBase msg)
	{
		// The buffer is handed to a new local CItemInfoDataLoader, which is not kept after
		// AddDataFromBuffer returns.
		Network.Item.GameMsg_S2C_SynExtendItemBinData res = msg as Network.Item.GameMsg_S2C_SynExtendItemBinData;
		if (null != res)
		{
            CItemInfoDataLoader loader = new CItemInfoDataLoader();
            loader.AddDataFromBuffer(res.m_szExtendItemBinData);
		}
	}
	#endregion

	void OnEnterAmusementRoomNormal(Network.GameMsgBase msg)
	{
		// FriendFollowQuitCheck runs before the scene switch is attempted with the new room info.
		PrideLor.Client.Network.Amusement.GameMsg_S2C_RequestCreateAmusementRoomSuc res = msg as PrideLor.Client.Network.Amusement.GameMsg_S2C_RequestCreateAmusementRoomSuc;
		if (res != null)
		{
			FriendFollowQuitCheck();

			SceneSwitchMgr.TrySwitch(new AmusementRoomSceneSwitch(res.m_RoomInfo));
		}
	}

	void OnEnterAmusementRoomCatWalk(Network.GameMsgBase msg)
	{
		// The group-amusement payload is converted into an AmusementRoomInfo and stored in
		// AmusementData. The dance group request is then sent, so the scene switch waits for that
		// reply.
		PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_EnterRoomSuc res = msg as PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_EnterRoomSuc;
		if (res != null)
		{
			//把乐舞秀反序列化回来
			AmusementData.SerializeAmusementRoom(PrideLor.Client.Network.Amusement.AmusementRoomInfo.CreateAmusementRoomInfo(res.m_wholeInfo));
			SwitchToCatWalkAmusement();
		}
	}

	void OnQuitAmusementRoomNormal(Network.GameMsgBase msg)
	{
		PrideLor.Client.Network.Amusement.GameMsg_S2C_QuitAmusementRoomSuc res = msg as PrideLor.Client.Network.Amusement.GameMsg_S2C_QuitAmusementRoomSuc;
		if (res != null)
		{
			// The quit routine is passed as a method group together with the quit info, so
			// SceneSwitchMgr decides when it runs.
			SceneSwitchMgr.TrySwitch(AmusementData.QuitNormalAmusementRoom, res.m_QuitInfo);
		}
	}

	void OnQuitAmusementRoomCatWalk(Network.GameMsgBase msg)
	{
        // HasRoom is cleared before the cast, so it is cleared even when the message is not the
        // expected type.
        InstanceBase<CatWalkBackStageData>.Instance.HasRoom = false;
		PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_QuitRoomSuc res = msg as PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_QuitRoomSuc;
		if (res != null)
		{
			SceneSwitchMgr.TrySwitch(AmusementData.QuitCatWalkAmusementRoom, res.m_QuitInfo);
		}
	}

	void OnPlayerEnterAmusementNormal(Network.GameMsgBase msg)
	{
		PrideLor.Client.Network.Amusement.GameMsg_S2C_EnterAmusementPlayer res = msg as PrideLor.Client.Network.Amusement.GameMsg_S2C_EnterAmusementPlayer;
		if (res != null)
		{
			// Normal and cat-walk player entries both go to AmusementData.EnterAmusementPlayer,
			// run as a coroutine on the shared MainCoroutine.
			MainCoroutine.mainCoroutine.StartCoroutine(AmusementData.EnterAmusementPlayer(res.m_PlayerInfo));
		}
	}

	void OnPlayerEnterAmusementCatWalk(Network.GameMsgBase msg)
	{
		PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_EnterPlayer res = msg as PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_EnterPlayer;
		if (res != null)
		{
			MainCoroutine.mainCoroutine.StartCoroutine(AmusementData.EnterAmusementPlayer(res.m_playerInfo));
		}
	}

	void OnPlayerQuitAmusementCatWalk(Network.GameMsgBase msg)
	{
        PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_QuitPlayer res = msg as PrideLor.Client.Network.CatWalk.GameMsg_S2C_GroupAmuse_QuitPlayer;
        if (res != null)
        {
			// A cat-walk quit only removes the player. The normal quit handler below also clears
			// item use state and may promote a host.
			AmusementData.QuitAmusementPlayer(res.m_nQuitRoleID);
		}
	}

	void OnPlayerQuitAmusement(Network.GameMsgBase msg)
	{
		PrideLor.Client.Network.Amusement.GameMsg_S2C_QuitAmusementPlayer res = msg as PrideLor.Client.Network.Amusement.GameMsg_S2C_QuitAmusementPlayer;
		if (res != null)
		{
			// The leaving player's item use state is removed before the player itself is removed.
			AmusementData.RemoveItemUseState(res.m_QuitPlayerId);
			AmusementData.QuitAmusementPlayer(res.m_QuitPlayerId);
			// A new host id of 0 means no promotion; any other id becomes host along with the room
			// password.
			if (res.m_NewHostId != 0)
			{
				AmusementData.PromoteNewHost(res.m_NewHostId, res.m_Passward);
			}
		}
	}

	void OnChangeAmusementInfo(Network.GameMsgBase msg)
	{
		PrideLor.Client.Network.Amusement.GameMsg_S2C_ChangeAmusementRoomInfoSuc res = msg as PrideLor.Client.Network.Amusement.GameMsg_S2C_ChangeAmusementRoomInfoSuc;
		if (res != null)
		{
			AmusementData.ChangeAmusementRoomInfo(res.m_NewName, res.m_NewPwd, res.m_HasPwd);
		}
	}

	void OnChangeAmusementHost(Network.GameMsgBase msg)
	{
		PrideLor.Client.Network.Amusement.GameMsg_S2C_ChangeAmusementRoomHostSuc res = msg as PrideLor.Client.Network.Amusement.GameMsg_S2C_ChangeAmusementRoomHostSuc;
		if (res != null)
		{
			// The old host is dismissed before the new one is promoted, so the room never has two
			// hosts flagged at once within this handler.
			AmusementData.DismissOldHost(res.m_OldHostID);
			AmusementData.PromoteNewHost(res.m_NewHostID, res.m_RoomPwd);
		}
	}

	void OnBeInvitedAmusement(Network.GameMsgBase msg)
	{
		PrideLor.Client.Network.Amusement.GameMsg_S2C_AmusementInviteNotice res = msg as PrideLor.Client.Network.Amusement.GameMsg_S2C_AmusementInviteNotice;
		if (res != null)
		{
			// Invites from a blacklisted inviter are declined automatically with m_bAccept false
			// and the room id, and no window is shown. All other invites are queued as an invite
			// window carrying the inviter's VIP data.
			bool isInBlackList = FriendData.IsInBlackList(res.m_nInviterId);
			if (isInBlackList)
			{
				PrideLor.Client.Network.Amusement.GameMsg_C2S_AmusementInviteResponse request = new PrideLor.Client.Network.Amusement.GameMsg_C2S_AmusementInviteResponse();
				request.m_bAccept = false;
				request.m_nRoomID = res.m_nRoomID;
				PrideLor.Client.Network.NetworkMgr.SendMsg(request);
			}
			else
			{
				AmusementInviteData msgBoxData = new AmusementInviteData();
				msgBoxData.m_RoomID = res.m_nRoomID;
				msgBoxData.m_RoomName = res.m_strRoomName;
				msgBoxData.m_RoleID = res.m_nInviterId;
				msgBoxData.m_RoleName = res.m_strInviterName;
				msgBoxData.m_IsVIP = res.m_bIsVIP;
				msgBoxData.m_VIPLevel = res.m_nVIPLevel;
				MsgBoxData.AddMsg(MsgBoxInfoType.RewardBringUp, UIFlag.ui_amusementinvite, msgBoxData, res.m_strInviterName);
			}
		}
	}

	void OnResponseInvitFail(Network.GameMsgBase msg)
	{
		PrideLor.Client.Network.Amusement.GameMsg_S2C_AmusementInviteResponseFail res = msg as PrideLor.Client.Network.Amusement.GameMsg_S2C_AmusementInviteResponseFail;
		if (res != null)
		{
			// The server's error string is used directly as the tip key.
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_strError));
		}
	}
}

/*
 * Shows the result of a finished lantern stage and handles what the player does next, reading all
 * stage data from the static LanternData. On show, InitStageEndInfo drives the result FSM and sets
 * which buttons are visible from the win flag and host role. It also fills the local player's
 * labels and the target list. Close, Next and a successful skip each rebuild m_Param and switch
 * back to the lantern zone scene. Replay checks crystals and ten-times counts before sending an
 * enter request. Server replies reach the handlers registered in Start, and the invite panel calls
 * back into the replay path.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.FashionValue;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;
using static PrideLor.Client.Data.StaticData;

public class LanternStageScoreUI_Control : UIWnd
{
	/// <summary>
	/// PlayMaker FSM that plays the result. If it is unassigned, the win/lose button setup is
	/// skipped as well, not just the animation.
	/// </summary>
	[SerializeField]
	private PlayMakerFSM m_ResFsm;
	
	[SerializeField]
	private UIImageButton m_BtnReplay;
	
	[SerializeField]
	private UIImageButton m_BtnNext;

	[SerializeField]
	private UIImageButton m_BtnSkip;
	
	[SerializeField]
	private UILabel m_MyName;
	
	[SerializeField]
	private UILabel m_MyScore;
	
	[SerializeField]
	private UILabel m_MyExp;
	
	[SerializeField]
	private UILabel m_FriendAssist;
	
	[SerializeField]
	private UILabel m_StageTarget;
	
	[SerializeField]
	private FunctionGuideDock m_LanternGuideQuitScore;
	
	[SerializeField]
	private GameObject m_FashionAddition;

	/// <summary>
	/// Hidden each time the window shows; opened only by OnClickInviteFriend.
	/// </summary>
	[SerializeField]
	private LanternStage_InviteFriend m_InviteFriend;

	/// <summary>
	/// Rebuilt from scratch by each handler that leaves for the zone, and only used to build that
	/// scene switch.
	/// </summary>
	private LanternZoneWndParam m_Param;

	/// <summary>
	/// Star threshold passed to FriendData.GetStarFriendList when the invite panel opens.
	/// </summary>
	[SerializeField]
	private int m_NeedStar = 1;

	public override UIFlag UIID
	{
		get
		{
			return UIFlag.ui_lanternstagescore;
		}
	}
	
	/// <summary>
	/// The result data is filled in before the base show runs. The guide bubble appears only at the
	/// SingleClose guide step.
	/// </summary>
	public override void OnShowWnd(WndData wndData)
	{
		InitStageEndInfo();
		UIUtils.SetActive<LanternStage_InviteFriend>(m_InviteFriend, false);
		if(LanternData.CurentGuideSmallStep == LanternGuideSmallStep.SingleClose && m_LanternGuideQuitScore != null)
		{
			m_LanternGuideQuitScore.ShowGuide(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(LanternData.LANTERNGUIDEPREFIX + LanternData.CurentGuideSmallStep), false);
		}
		base.OnShowWnd(wndData);
	}
	
	public override void OnHideWnd()
	{
		base.OnHideWnd();
	}
	
	/// <summary>
	/// Handlers are registered once, when the component starts, not on each show.
	/// </summary>
	void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BuyStageSuc, OnSkipStageSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BuyStageFail, OnSkipStageFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterStageFail, OnEnterStageFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestBuyTenTimesSuc, OnBuyTenTimesSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteStarFriend, OnInviteStarFriendRes);
	}
	
	/// <summary>
	/// On a win, Replay and Next are shown; on a loss, Replay and Skip. The host check runs
	/// afterwards, so a non-host ends up with all three hidden whatever the result.
	/// </summary>
	private void InitStageEndInfo()
	{
		if(m_ResFsm != null)
		{
			FsmInt count = m_ResFsm.FsmVariables.GetFsmInt("StarCount");
			count.Value = LanternData.m_Star;//星星数量
			
			if (LanternData.m_IsSuc) 
			{
				m_ResFsm.SendEvent("Win");
				m_BtnReplay.gameObject.SetActive(true);
				m_BtnNext.gameObject.SetActive(true);
				m_BtnSkip.gameObject.SetActive(false);
			}
			else 
			{
				m_ResFsm.SendEvent("Lose");
				m_BtnReplay.gameObject.SetActive(true);
				m_BtnNext.gameObject.SetActive(false);
				m_BtnSkip.gameObject.SetActive(true);
			}
		}
		
		//客机隐藏按钮
		if(!RoomData.IsHost)
		{
			m_BtnReplay.gameObject.SetActive(false);
			m_BtnNext.gameObject.SetActive(false);
			m_BtnSkip.gameObject.SetActive(false);
		}

		m_FashionAddition.SetActive(FashionValueData.HaveFashionAddition);

		var playerInfo = LanternData.m_PlayerScore;
		int nPeerCountMax = playerInfo.Count;
		// Only the entry with m_Pos 0 fills the labels. If several match, the last one wins; if
		// none match, the labels keep their old text. Experience comes from LanternData.m_Exp, not
		// from the entry.
		for (int i = 0; i < nPeerCountMax; ++i)
		{
			LanternStageEndInfo _info = playerInfo[i];
			if(_info != null)
			{
				if (_info.m_Pos == 0)
				{
					m_MyName.text = _info.m_Name;
					m_MyScore.text = _info.m_Score.ToString();
					m_MyExp.text = LanternData.m_Exp.ToString();
					
					UIUtils.LabelShow(m_FriendAssist, _info.m_AssistScore.ToString());
				}
			}
			else
			{
				Debug.LogError("LanternStageScoreUI_Control InitStageEndInfo failed.LanternStageEndInfom can not be null.");
			}
		}

		// Each target becomes one NGUI-coloured line, with a different colour tag for achieved and
		// missed scores. For example, a missed target with 300 of 500 gives the description, then
		// "   -   [FF5F15]300[-][FFD61D]/500[-]" and a newline.
		StringBuilder stageTarget = new StringBuilder();
		var targetInfo = LanternData.m_TargetInfo;
		int nTargetCount = targetInfo.Count;
		for (int i = 0; i < nTargetCount; ++i)
		{
			LanternTargetInfo _info = targetInfo[i];
			if (_info != null)
			{
				stageTarget.Append(_info.m_TargetDes);
				stageTarget.Append("   -   ");
				if(_info.m_IsAchieve)
				{
					stageTarget.Append("[35FF78]");
				}
				else
				{
					stageTarget.Append("[FF5F15]");
				}

				stageTarget.Append(_info.m_ScoreAchieve);
				stageTarget.Append("[-][FFD61D]/");
				stageTarget.Append(_info.m_ScoreRequest);
				stageTarget.Append("[-]\n");
			}
			else
			{
				Debug.LogError("LanternStageScoreUI_Control InitStageEndInfo failed.LanternTargetInfo can not be null.");
			}
		}
		m_StageTarget.text = stageTarget.ToString();
	}
	
	/// <summary>
	/// The reward window opens only if there is at least one item, piece or some money. Money is
	/// cast to uint, and pieces are boxed into the extra-data list.
	/// </summary>
	private void FinishShowStar()
	{
		if (LanternData.m_RewardList.Count > 0 || LanternData.m_PieceRewardList.Count > 0 || LanternData.m_Money > 0)
		{
			var ui_param = new RewardWndParam();
            ui_param.m_type = RewardWndType.LanternEndStageReward;
			ui_param.AddMoney(Money_Type.GoldCoin, (uint)LanternData.m_Money);
			ui_param.SetReward(LanternData.m_RewardList);

			var extraData = new List<object>();
			for (int i = 0; i < LanternData.m_PieceRewardList.Count; i++)
			{
				extraData.Add(LanternData.m_PieceRewardList[i]);
			}
			ui_param.m_ExtraDataList = extraData;
			UIMgr.ShowUISync (UIFlag.ui_reward, ui_param);
		}
	}
	
	/// <summary>
	/// The guide advances for everyone, but only the host builds the zone parameter and leaves the
	/// scene.
	/// </summary>
	void OnClickCloseBtn()
	{
		if(LanternData.CurentGuideSmallStep == LanternGuideSmallStep.SingleClose)
		{
			LanternData.Go2NextGuide();
		}
		//进入地表场景
		if(RoomData.IsHost)
		{
			m_Param = new LanternZoneWndParam();
			if(LanternData.m_IsSuc)
			{
				m_Param.m_EnterZoneType = (byte)LanternEnterZoneType.StageWin;
			}
			else
			{
				m_Param.m_EnterZoneType = (byte)LanternEnterZoneType.StageLose;
			}
			m_Param.m_StarCount = LanternData.m_Star;
			m_Param.m_CurStage = LanternData.m_ChoosedStage;
			// The newly activated stage becomes the next stage only on a win when
			// CheckLanternStageByIndex accepts it; otherwise the current stage is kept.
			if(LanternData.m_IsSuc && LanternData.CheckLanternStageByIndex(LanternData.m_NewActivedStage))
			{
				m_Param.m_NextStage = LanternData.m_NewActivedStage;
			}
			else
			{
				m_Param.m_NextStage = LanternData.m_ChoosedStage;
			}
			m_Param.m_AutoStart = false;
            SceneSwitchMgr.TrySwitch(new BackToLanternZoneSceneSwitch(m_Param, LanternData.m_IsSuc));
		}
	}
	
	/// <summary>
	/// Always treated as a win. For example, with chosen stage 3 and new stage 4 valid, the next
	/// stage is 4 with auto-start on; if 4 is not valid, it stays at 3 with no auto-start.
	/// </summary>
	void OnClickNextBtn()
	{
		m_Param = new LanternZoneWndParam();
		m_Param.m_EnterZoneType = (byte)LanternEnterZoneType.StageWin;
		m_Param.m_StarCount = LanternData.m_Star;
		m_Param.m_CurStage = LanternData.m_ChoosedStage;
		if(LanternData.CheckLanternStageByIndex(LanternData.m_NewActivedStage))
		{
			m_Param.m_NextStage = LanternData.m_NewActivedStage;
			m_Param.m_AutoStart = true;
		}
		else
		{
			m_Param.m_NextStage = LanternData.m_ChoosedStage;
			m_Param.m_AutoStart = false;
		}
        SceneSwitchMgr.TrySwitch(new BackToLanternZoneSceneSwitch(m_Param, true));
	}
	
	void OnClickReplayBtn()
	{
		//再来一次
		if (LanternData.m_CurStageInfo != null)
		{
			// In ten-times mode the crystal cost is multiplied by 10, so a need of 5 requires 50
			// crystals.
			ushort count = (ushort)LanternData.m_CurStageInfo.m_CrystalNeed;

			if (LanternData.IsTenTimes)
			{
				count *= 10;
			}

			if (LanternData.m_CurCrystalCount >= count)
			{
				// In ten-times mode with no free and no paid ten-time counts left, the purchase
				// window opens instead of sending a request.
				if (LanternData.IsTenTimes && LanternData.m_nFreeTenTimeCount <= 0 && LanternData.m_nTenTimeCount <= 0)
				{
					UIMgr.ShowUISync (UIFlag.ui_lantern_buytentime, null);
				}
				else
				{
					RequestEnterStage();
				}
			}
			else
			{
				// When crystals are short, the Buy choice opens the crystal trade window through
				// BuyCrystal.
				string msg = SystemTips.GetTipsContent("LanternCrystal_NotEnough", count);
				TipsBoxMgr.ShowYesNoTipsBox(msg, SystemTips.GetTipsContent("All_Buy"),BuyCrystal, null);	
			}
		}
	}
	void OnClickInviteFriend()
	{
		if(m_InviteFriend != null)
		{
			m_InviteFriend.gameObject.SetActive(true);
			var showList = FriendData.GetStarFriendList(m_NeedStar);
			m_InviteFriend.Show(this, showList);
		}
	}

	/// <summary>
	/// The zone index stays at its default when there is no current zone. The spinner waits for
	/// either an enter success or an enter failure reply.
	/// </summary>
	private void RequestEnterStage()
	{
		var msg = new GameMsg_C2S_RequestEnterStage();
		msg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
		if (LanternData.m_CurZoneInfo != null)
			msg.m_ZoneIndex = LanternData.m_CurZoneInfo.m_ZoneIndex;
		
		msg.m_StageIndex = LanternData.m_ChoosedStage;

		msg.m_IsTenTime = LanternData.IsTenTimes;

		NetworkMgr.SendMsg(msg);
		//转菊花
		MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_EnterStageSuc, GameMsgType.MSG_S2C_EnterStageFail });
	}

	void OnClickSkipBtn()
	{
		if (LanternData.m_CurStageInfo != null)
		{
			// The item name stays empty if the skip item ID is not found, and the confirmation
			// still shows.
			string itemName = string.Empty;
			var item = ItemDataMgr.GetByID(LanternData.m_CurStageInfo.m_SkipItemID);
			if (item != null)
			{
				itemName = item.m_strName;
			}

			string skipStageConfirm = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("LanternStage_SkipStage" , string.Empty, LanternData.m_CurStageInfo.m_SkipItemNeed.ToString(), itemName);
			TipsBoxMgr.ShowYesNoTipsBox(skipStageConfirm, BuyStage);
		}
	}

	/// <summary>
	/// Runs after the skip confirmation. The stage index comes from m_CurStageInfo, whereas
	/// RequestEnterStage uses m_ChoosedStage.
	/// </summary>
	private void BuyStage()
	{
		if (LanternData.m_CurStageInfo != null)
		{
			if (ItemExistChecking(LanternData.m_CurStageInfo.m_SkipItemID))
			{
				var msg = new GameMsg_C2S_RequestSkipStage();
				msg.m_IsMainStage = LanternData.m_IsChooseMainPlot;

				if (LanternData.m_CurZoneInfo != null)
					msg.m_ZoneIndex = LanternData.m_CurZoneInfo.m_ZoneIndex;

				if (LanternData.m_CurStageInfo != null)
					msg.m_StageIndex = LanternData.m_CurStageInfo.m_StageIndex;

				NetworkMgr.SendMsg(msg);
			}
			else
			{
				string itemName = string.Empty;
				var item = ItemDataMgr.GetByID(LanternData.m_CurStageInfo.m_SkipItemID);
				if (item != null)
				{
					itemName = item.m_strName;
				}
				string skipItemNotEnought = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("LanternStage_BuySkipStage", string.Empty, itemName);
				// The skip item ID is passed as the box's state object and reaches OnGotoMallCart
				// boxed.
				TipsBoxMgr.ShowYesNoTipsBox(skipItemNotEnought, PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, LanternData.m_CurStageInfo.m_SkipItemID);	
			}
		}
	}

	/// <summary>
	/// Returns false when there is no main player, no RoleItem, or no item of this type.
	/// </summary>
	private bool ItemExistChecking(uint id)
	{
		bool exist = false;
		var player = CommonLogicData.MainPlayer;
		if (player != null)
		{
			var roleItem = player.RoleItem;
			if (roleItem != null )
			{
				var item = roleItem.GetItemByType(id);
				if (item != null)
				{
					exist = true;
				}
			}
		}
		return exist;
	}
	
	private void OnGotoMallCart(object idObj)
	{
		// Unboxing requires a boxed uint; any other type throws InvalidCastException.
		var id = (uint)idObj;
		CartControl.CallMallCart(CartControl.CartType.LanternStage,new List<uint>{id});
	}
	
	private void BuyCrystal(object ob)
	{
		UIMgr.ShowUISync(UIFlag.ui_lanterncrystaltrade, null);
	}

	#region MsgProcess
	/// <summary>
	/// Leaves for the zone like Next does, but never auto-starts the next stage.
	/// </summary>
	private void OnSkipStageSuc(GameMsgBase msg)
	{
		m_Param = new LanternZoneWndParam();
		m_Param.m_EnterZoneType = (byte)LanternEnterZoneType.StageWin;
		m_Param.m_StarCount = LanternData.m_Star;
		m_Param.m_CurStage = LanternData.m_ChoosedStage;

		if(LanternData.CheckLanternStageByIndex(LanternData.m_NewActivedStage))
		{
			m_Param.m_NextStage = LanternData.m_NewActivedStage;
		}
		else
		{
			m_Param.m_NextStage = LanternData.m_ChoosedStage;
		}
		m_Param.m_AutoStart = false;
        SceneSwitchMgr.TrySwitch(new BackToLanternZoneSceneSwitch(m_Param, true));
	}
	private void OnSkipStageFail(GameMsgBase msg)
	{
		// Messages of any other type are ignored. The error string is used as a tips key.
		var enterFail = msg as GameMsg_S2C_SkipStageFail;
		if(enterFail != null)
		{
			var content = SystemTips.GetTipsContent(enterFail.m_strError);
			TipsBoxMgr.ShowOKTipsBox(content);
		}
	}
	private void OnEnterStageFail(GameMsgBase msg)
	{
		var enterFail = msg as GameMsg_S2C_EnterStageFail;
		// Insufficient-diamond failures (error 11) get no OK box from this handler.
		if(enterFail != null && enterFail.m_ErrorType != 11)
		{
			var content = SystemTips.GetTipsContent(enterFail.m_strError);
			TipsBoxMgr.ShowOKTipsBox(content);
		}
	}

	private void OnBuyTenTimesSuc(GameMsgBase msg)
	{
		var content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ChangeLanternTenTimeSuc");
		TipsBoxMgr.ShowOKTipsBox(content);
	}

	#endregion

	/// <summary>
	/// On success the full replay checks run again. Any other error shows the tips text keyed by
	/// the enum's name.
	/// </summary>
	private void OnInviteStarFriendRes(GameMsgBase msg)
	{
		var res = msg as GameMsg_S2C_InviteStarFriend;
		if(res != null)
		{
			if(res.m_Error == InviteStarError.FriendInviteStar_Ok)
			{
				//继续游戏
				OnClickReplayBtn();
			}
			else
			{
				var content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(res.m_Error.ToString());
				TipsBoxControl.ShowOKTipsBox(content);
			}
		}
	}
	/// <summary>
	/// Called by the invite panel when the invite is skipped, and goes through the same replay
	/// path.
	/// </summary>
	public void OnInviteConfirm()
	{
		OnClickReplayBtn();
	}
}

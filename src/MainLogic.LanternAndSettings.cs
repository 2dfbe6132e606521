/*
 * Applies server replies to client-side state for nearby friends, first-payment rewards, buffs,
 * the lantern mode (star and dust rewards, crystals, zones, stages, rooms, invites, ranks and
 * story), item cooldowns, player settings and the login result. Most handlers check the concrete
 * message type, then copy its fields into static data holders such as LanternData, RoomData,
 * ChargeData and PlayerSetting, or hand a parameter object to MsgBoxData, UIMgr or SceneSwitchMgr.
 * LanternData.m_TempParam is left by other code and consumed by the two story handlers, and
 * m_IsChooseMainPlot decides whether best zone and stage are tracked. Entering a stage prepares
 * the room before LanternToMatch runs its fixed sequence of loading steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.Mail;
using PrideLor.Client.Network.Achieve;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Mail;
using PrideLor.Client.Logic.Login;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.LevelUp;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Tips;

using PrideLor.Client.Data.Setting;


using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Logic.CoolDownData;
using PrideLor.Client.Logic.Rank;
using PrideLor.Client.Logic.PlayerBuff;

using PrideLor.Client.Logic.Lantern;
using CommonMsg = PrideLor.Client.Logic.MsgBox.MsgBoxConst;
using CommData = PrideLor.Client.Logic.CommonLogicData;

public partial class MainLogic : NetMonoBehaviour
{

    #region friend net msg

//获取附近玩家信息回应
    private void OnGetNearbyPlayers(GameMsgBase msg)
    {
        // Any other message type leaves the stored nearby list untouched; a matching one replaces
        // it with the message's list reference rather than merging entries.
        if(msg as PrideLor.Client.Network.Friend.GameMsg_S2C_NearbyPlayers != null)
        {
            FriendData.m_nearbyPlayerList = (msg as PrideLor.Client.Network.Friend.GameMsg_S2C_NearbyPlayers).m_NearbyPlayers;
        }
    }
#endregion

    /// <summary>
    /// Skipped when there is no main player, so the state change is dropped rather than kept for
    /// later.
    /// </summary>
    private void OnFirstPaymentStateChange(GameMsgBase bMsg)
    {
        if( bMsg as PrideLor.Client.Network.Charge.GameMsg_S2C_FirstPaymentStateChange != null )
        {
            PlayerBase player = CommData.MainPlayer;
            if(player != null)
            {
                // The flag is stored inverted: if the server reports the first-payment reward as
                // open (true), HasFirstReCharge becomes false, and the reverse.
                player.RoleAttr.HasFirstReCharge = !(bMsg as PrideLor.Client.Network.Charge.GameMsg_S2C_FirstPaymentStateChange).m_bFirstPaymentRewardsIsOpen;
            }
        }
    }

    private void OnGetFirstRechargeRewards(GameMsgBase bMsg)
    {
        if( bMsg as PrideLor.Client.Network.Charge.GameMsg_S2C_GetFirstPaymentRewardsRes != null )
        {
            // Rules are parsed first, so ChargeData holds the new rules before the reward list
            // changes.
            ChargeData.SerializeFirstChargeRewardRules((bMsg as PrideLor.Client.Network.Charge.GameMsg_S2C_GetFirstPaymentRewardsRes).m_RuleList);
            // Clear empties the list ChargeData currently holds, so any other holder of that same
            // list sees it emptied; the next line then points ChargeData at the message's own
            // list.
            ChargeData.FirstChargeRewardsList.Clear();
            ChargeData.FirstChargeRewardsList = (bMsg as PrideLor.Client.Network.Charge.GameMsg_S2C_GetFirstPaymentRewardsRes).m_listRewards;
        }
    }

    private void OnGetAllBuff(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Item.GameMsg_S2C_GetAllBuff)
        {
            // Passes the whole buff list from the server to PlayerBuffData to rebuild its buff
            // state.
            PlayerBuffData.SerializeBuffData((msg as PrideLor.Client.Network.Item.GameMsg_S2C_GetAllBuff).m_ListBuffData);
        }
    }

    private void OnUnApplyBuff(GameMsgBase msg)
    {
        if (msg is PrideLor.Client.Network.Item.GameMsg_S2C_UnApplyBuff)
        {
            PrideLor.Client.Network.Item.GameMsg_S2C_UnApplyBuff mMsg = msg as PrideLor.Client.Network.Item.GameMsg_S2C_UnApplyBuff;
            // A non-empty error string means the server refused, so the buff is kept locally; only
            // a null or empty error removes the gene id.
            if( string.IsNullOrEmpty(mMsg.m_strError))
            {
                PlayerBuffData.RemoveGeneId(mMsg.m_GeneId);
            }

        }
    }

#region starTreeOrDust
    void OnGetStarRewardSuc(GameMsgBase msg)
    {
		if (msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_GetStarRewardSuc)
		{
			PrideLor.Client.Network.Lantern.GameMsg_S2C_GetStarRewardSuc mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_GetStarRewardSuc;

            // The lantern data is updated with the reward index before the reward window is
            // queued, so it has changed by the time the window opens.
            LanternData.GetLanternStarRewardByIndex(mMsg.m_RewardIndex);
			
			RewardWndParam param = new RewardWndParam();
			param.m_type = RewardWndType.LanternStarRewardGained;
			param.m_PlayAni = true;
			// Gold is added as GoldCoin with a uint cast, because AddMoney takes an unsigned
			// amount; the item rewards from the message are set next.
			param.AddMoney(Money_Type.GoldCoin, (uint)mMsg.m_Money);
			param.SetReward(mMsg.m_RewardList);
			
			// Queued as a Call entry for ui_reward through MsgBoxData rather than opened directly
			// with UIMgr, with param.m_str as the text.
			MsgBoxData.AddMsg(MsgBoxInfoType.Call, UIFlag.ui_reward, param, param.m_str);
		}
    }
#endregion

#region lanternzone
	void OnRubLanternRewardSuc(GameMsgBase msg)
	{
		if (msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_RubLanternSuc)
		{
			PrideLor.Client.Network.Lantern.GameMsg_S2C_RubLanternSuc mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_RubLanternSuc;

            // The server sends the remaining total, so the count is overwritten rather than
            // reduced by a cost.
            LanternData.m_StarDustCount = mMsg.m_StarDustRemain;

            RewardWndParam param = new RewardWndParam();
            param.m_type = RewardWndType.LanternStarDustReward;
            param.m_PlayAni = true;
            param.AddMoney(Money_Type.GoldCoin, (uint)mMsg.m_Money);
            param.SetReward(mMsg.m_RewardList);

            MsgBoxData.AddMsg(MsgBoxInfoType.Call, UIFlag.ui_reward, param, param.m_str);
		}
	}
#endregion

#region lanternstage
	void OnBuyCrystalSuc(GameMsgBase msg)
	{
		if (msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_BuyCrystalSuc)
		{
			PrideLor.Client.Network.Lantern.GameMsg_S2C_BuyCrystalSuc mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_BuyCrystalSuc;

            // Both the crystal count and the VIP trade count are absolute values from the server,
            // not deltas.
            LanternData.m_CurCrystalCount = mMsg.m_CurCrystal;
            LanternData.m_CrystalTradeVipCurCount = mMsg.m_CrystalTradeVipCurCount;
		
            // The room copy is updated only while the local player has a room entry with lantern
            // info, so the room view shows the same crystal count as LanternData.
            if( RoomData.Me != null && RoomData.Me.m_LanternInfo != null )
            {
                RoomData.Me.m_LanternInfo.m_nCurCrystalCount = mMsg.m_CurCrystal;
            }
		}
	}

    void OnCrystalRecover(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_CrystalRecover )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_CrystalRecover mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_CrystalRecover;

            // Recovery also sends the countdown to the next crystal, which replaces the old timer
            // value.
            LanternData.m_CurCrystalCount = mMsg.m_CurCrystal;
            LanternData.m_CrystalCountdown = mMsg.m_Countdown;

            if (RoomData.Me != null && RoomData.Me.m_LanternInfo != null)
            {
                RoomData.Me.m_LanternInfo.m_nCurCrystalCount = mMsg.m_CurCrystal;
            }
        }
    }

    void OnGetInstanceZoneInfo(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_SendInstanceZoneInfo )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_SendInstanceZoneInfo mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_SendInstanceZoneInfo;

            // Stored even when null; in that case the stage walk below is skipped.
            LanternData.m_CurZoneInfo = mMsg.m_ZoneInfo;

            if( mMsg.m_ZoneInfo != null )
            {
                List<PrideLor.Client.Network.Lantern.LanternZoneStageBriefInfo> stageList = mMsg.m_ZoneInfo.m_StageList;

                // In list order, each activated stage overwrites the best stage, so the last
                // activated one wins. Example: stages 0 and 1 activated and 2 not gives a best
                // stage of 1, but only in main-plot mode when this zone is the player's best zone.
                for(int i = 0; i < stageList.Count; ++i)
                {
                    PrideLor.Client.Network.Lantern.LanternZoneStageBriefInfo stageInfo = stageList[i];

                    if(LanternData.m_IsChooseMainPlot &&
                        LanternData.m_MyBestZone == mMsg.m_ZoneInfo.m_ZoneIndex &&
                        stageInfo.m_IsActived)
                    {
                        LanternData.m_MyBestStage = stageInfo.m_StageIndex;
                    }
                }
            }
        }
    }

    void OnGetZoneStageInfo(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_SendZoneStageInfo )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_SendZoneStageInfo mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_SendZoneStageInfo;

            // The stage info is stored before RefreshTenEven runs, so the refresh reads the new
            // stage.
            LanternData.m_CurStageInfo = mMsg.m_StageInfo;
            LanternData.RefreshTenEven();
        }
    }

    void OnEnterStageSuc(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_EnterStageSuc )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_EnterStageSuc mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_EnterStageSuc;

            // In ten-times mode one free run is used first, then a paid one, and neither count
            // goes below zero. Example: free 1, paid 3 becomes free 0, paid 3; the next entry
            // makes it paid 2.
            if(LanternData.IsTenTimes)
            {
                if (LanternData.m_nFreeTenTimeCount > 0)
                {
                    LanternData.m_nFreeTenTimeCount--;
                }
                else if (LanternData.m_nTenTimeCount > 0)
                {
                    LanternData.m_nTenTimeCount--;
                }
            }

            LanternData.m_CurCrystalCount = mMsg.m_CurCrystalCount;
            LanternData.m_StarDustCount = mMsg.m_StarDustCount;
            // Single-stage entry passes false here, while OnApplyLanternMatch passes true after
            // serializing the room; the mode and level bytes are cast straight to the enums.
            RoomData.PrepareRoom(false, mMsg.m_RoomInfo.m_SceneID, mMsg.m_RoomInfo.m_SongID, (SongMode)(mMsg.m_RoomInfo.m_Mode),
                (SongLevel)(mMsg.m_RoomInfo.m_Level), mMsg.m_strCheckKey, mMsg.m_szStage, 0);

            if( mMsg.m_RoomInfo.m_bSingle )
            {
                // The guide moves to its next step only when the room is single-player.
                LanternData.Go2NextGuide();
            }

            // Started after PrepareRoom so that the loading sequence runs with the room data
            // already prepared.
            MainCoroutine.mainCoroutine.StartCoroutine(LanternToMatch(mMsg.m_szStage));
        }
    }

    void OnLanternStageEnd(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_LanternStageEnd )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_LanternStageEnd mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_LanternStageEnd;

            // LanternData parses the whole end-of-stage message itself.
            LanternData.SerializeStageEndData(mMsg);
        }
    }

    void OnGetLanternRequest(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_GetLanternRequest )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_GetLanternRequest mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_GetLanternRequest;
            
            // Invitations from a blacklisted inviter are dropped without any notice; all others
            // are queued.
            bool isInBlackList = FriendData.IsInBlackList(mMsg.m_InviterId);
            if (!isInBlackList)
            {
                LanternInviteData data = new LanternInviteData();
                data.m_ZoneName = mMsg.m_ZoneName;
                data.m_IsMainStage = mMsg.m_IsMainStage;
                data.m_ZoneIndex = mMsg.m_ZoneIndex;
                data.m_StageIndex = mMsg.m_StageIndex;
                data.m_FriendId = mMsg.m_InviterId;
                data.m_FriendName = mMsg.m_InviterName;
                data.m_IsVIP = mMsg.m_IsVIP;
                data.m_VIPLevel = mMsg.m_VIPLevel;

                // The invite goes through the message-box queue as a Call on ui_lanterninvite,
                // with the inviter's name as the text.
                MsgBoxData.AddMsg(MsgBoxInfoType.Call, UIFlag.ui_lanterninvite, data, mMsg.m_InviterName);
            }
            
        }
    }

    void OnAnswerLanternRequestFail(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_AnswerLanternRequestFail )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_AnswerLanternRequestFail mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_AnswerLanternRequestFail;

            // The error string is a key looked up through SystemTips to get the text shown in the
            // OK box.
            TipsBoxMgr.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(mMsg.m_strError));
        }
    }

    void OnRefreshMyLanternRank(GameMsgBase msg)
    {
         if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_RefreshMyLanternRank )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_RefreshMyLanternRank mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_RefreshMyLanternRank;

            // Rank, best zone and best stage are passed to LanternData together to apply.
            LanternData.RefreshMyLanternRank(mMsg.m_MyRank, mMsg.m_MyBestZone, mMsg.m_MyBestStage);
         }
    }

    void OnGetMyLanternRank(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestLanternRankListRes )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestLanternRankListRes mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestLanternRankListRes;

            // Unlike the refresh path, this reply also carries the display names of the best zone
            // and stage.
            LanternData.m_MyRank = mMsg.m_MyRank;
            LanternData.m_MyBestZone = mMsg.m_MyBestZone;
            LanternData.m_MyBestStage = mMsg.m_MyBestStage;

            LanternData.m_MyBestZoneName = mMsg.m_MyBestZoneName;
            LanternData.m_MyBestStageName = mMsg.m_MyBestStageName;
        }
    }

    void OnGetLanternStory(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestLanternStoryRes )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestLanternStoryRes mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestLanternStoryRes;

            // The NPC and line lists are stored for every story type; only a stage-end story opens
            // a window here.
            LanternData.m_StroyNpcList = mMsg.m_NpcList;
            LanternData.m_StroyLineList = mMsg.m_LineList;

            if (mMsg.m_StoryType == (byte)LanternStroyType.StageEnd)
            {
                LanternStroyWndParam storyParam = new LanternStroyWndParam();
                storyParam.m_StroyType = mMsg.m_StoryType;
                storyParam.m_ZoneID = mMsg.m_ZoneID;
                storyParam.m_StageID = mMsg.m_StageID;
                // The pending parameter left in m_TempParam goes with the story window and is
                // cleared afterwards, so a later story cannot use it again.
                storyParam.m_Param = LanternData.m_TempParam;

                UIMgr.ShowUISync(UIFlag.ui_lanternstory, storyParam);

                LanternData.m_TempParam = null;
            }
        }
    }

    void OnGetLanternStoryFail(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestLanternStoryFail )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestLanternStoryFail mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestLanternStoryFail;

            // If a stage-end story fails, the world window opens and then the zone window with the
            // pending parameter, in that order, and the parameter is cleared the same way as on
            // success.
            if(mMsg.m_StoryType == (byte)LanternStroyType.StageEnd)
            {
                UIMgr.ShowUISync(UIFlag.ui_lanternworld, null);
                UIMgr.ShowUISync(UIFlag.ui_lanternzone, LanternData.m_TempParam);

                LanternData.m_TempParam = null;
            }
        }
    }

    void OnGetLanternBaseInfo(GameMsgBase msg)
    {
        // send single match
        PrideLor.Client.Network.Lantern.GameMsg_C2S_EnterLanternSingleGame sendMsg = new PrideLor.Client.Network.Lantern.GameMsg_C2S_EnterLanternSingleGame();
        // The single-game request is sent and IsSingle is set before the type check, so this
        // happens for any message routed here, not only a valid base-info result.
        NetworkMgr.SendMsg(sendMsg);
        RoomData.IsSingle = true;

        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_GetLanternBaseInfoResult )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_GetLanternBaseInfoResult mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_GetLanternBaseInfoResult;

            // The lantern data is parsed before the scene switch, so the world scene opens with
            // fresh data.
            LanternData.SerializeLanternData(mMsg);
            // The world opens on the plot already chosen: an accepted invitation's; the lantern
            // room's single play chooses none.
            SceneSwitchMgr.TrySwitch(new LanternWorldSceneSwitch());
        }
    }

    void OnGetLanternNewVitNotice(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_GiveVitToFriendNotice )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_GiveVitToFriendNotice mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_GiveVitToFriendNotice;

            // A new friend info record is built from the notice and queued as a Tips entry for the
            // world window under the lantern-vitality function.
            PrideLor.Client.Network.Lantern.LanternVitFriendInfo vitFriendInfo = new PrideLor.Client.Network.Lantern.LanternVitFriendInfo();

            vitFriendInfo.m_nFriendRoleID = mMsg.m_nRoleId;
            vitFriendInfo.m_UserName = mMsg.m_RoleName;
            vitFriendInfo.m_nGetVitNum = mMsg.m_nGetVitNum;

            MsgBoxData.AddMsg(MsgBoxInfoType.Tips, UIFlag.ui_lanternworld, vitFriendInfo, CommonMsg.Function_LanternVit);
        }
    }

    void OnSkipStageSuc(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_SkipStageSuc )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_SkipStageSuc mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_SkipStageSuc;

            // The server sends the player's full star total, which overwrites the local count.
            LanternData.m_StarCount = mMsg.m_AllStar;

            LanternData.m_NewActivedStage = mMsg.m_NewActivedStage;

            // The stage lookups return null when the index is not in the loaded lists; that update
            // is then skipped and the rest still runs.
            PrideLor.Client.Network.Lantern.LanternZoneStageBriefInfo curStageInfo = LanternData.GetStageBriefInfoByIndex(LanternData.m_ChoosedStage);

            if( curStageInfo != null )
            {
                curStageInfo.m_StarGained = mMsg.m_CurStar;
            }

            PrideLor.Client.Network.Lantern.LanternZoneStageBriefInfo newActiveStageInfo = LanternData.GetStageBriefInfoByIndex(mMsg.m_NewActivedStage);

            if( newActiveStageInfo != null )
            {
                newActiveStageInfo.m_IsActived = true;
            }

            PrideLor.Client.Network.Lantern.LanternInstanceZoneBriefInfo newZoneInfo = LanternData.GetZoneBriefInfoByIndex(mMsg.m_NewActivedZone);

            if( newZoneInfo != null )
            {
                // In main-plot mode, the newly activated zone becomes both the best zone and the
                // chosen zone, with no comparison against the old best.
                newZoneInfo.m_HasActivated = true;

                if( LanternData.m_IsChooseMainPlot && newZoneInfo.m_HasActivated )
                {
                    LanternData.m_MyBestZone = newZoneInfo.m_ZoneIndex;
                    LanternData.m_ChoosedZone = newZoneInfo.m_ZoneIndex;
                }
            }

            // The best values are then raised only when the new index is larger. Example: best
            // stage 4 and new stage 6 gives 6; a new stage of 3 leaves 4.
            if(LanternData.m_IsChooseMainPlot)
           {
           	    if( mMsg.m_NewActivedZone > LanternData.m_MyBestZone )
           	    {
                   LanternData.m_MyBestZone = mMsg.m_NewActivedZone;
           	    }

                if( mMsg.m_NewActivedStage > LanternData.m_MyBestStage)
            	{
                    LanternData.m_MyBestStage = mMsg.m_NewActivedStage;
            	}
            }
        }
    }

    void OnGetMainStageList(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestMainStageListRes )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestMainStageListRes mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestMainStageListRes;

            LanternData.m_ListMainStagePicName = mMsg.m_MainPicNameList;
            // Main and themed list replies both write m_InstanceZoneList, so the reply that
            // arrives last sets the zone list; the picture-name lists are kept separate.
            LanternData.m_InstanceZoneList = mMsg.m_MainStageList;
        }
    }

    void OnGetThemedStageList(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestThemedStageListRes )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestThemedStageListRes mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_RequestThemedStageListRes;

            LanternData.m_ListThemedStagePicName = mMsg.m_ThemedPicNameList;
            // Overwrites the same zone list as the main-stage reply.
            LanternData.m_InstanceZoneList = mMsg.m_ThemedStageList;
        }
    }

    void OnRefreshFriendInviteInfo(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_RefreshFriendInviteInfo )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_RefreshFriendInviteInfo mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_RefreshFriendInviteInfo;

            // Passes the invite count and the friend ids the server now marks invalid to
            // LanternData.
            LanternData.RefreshFriendInviteInfo(mMsg.m_nInviteCount, mMsg.m_ListInvalidFriendID);
        }
    }

    void OnExchangePieceRewardSuc(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_ExchangePieceRewardSuc )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_ExchangePieceRewardSuc mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_ExchangePieceRewardSuc;

            // Resets the piece info for the exchanged reward index using the new piece count from
            // the server.
            LanternData.ResetLanternPieceInfoByIndex(mMsg.m_RewardIndex, mMsg.m_PieceCount);
        }
    }

    void OnCreateLanternRoomSuc(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_CreateLanternRoomSuc )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_CreateLanternRoomSuc mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_CreateLanternRoomSuc;

            // The chosen zone and stage follow the created room, even if the player had picked
            // others before.
            LanternData.m_ChoosedZone = mMsg.m_RoomInfo.m_nZoneID;
            LanternData.m_ChoosedStage = mMsg.m_RoomInfo.m_nStageID;

            // The guide advances only when it is waiting on the create-room confirmation step.
            if(LanternData.CurentGuideSmallStep == LanternGuideSmallStep.CreateRoomConfirm)
            {
                LanternData.Go2NextGuide();
            }

            // Runs the friend-follow quit check before the scene switches to the lantern room.
            FriendFollowQuitCheck();
            SceneSwitchMgr.TrySwitch(new RoomSceneSwitch(CreateRoomType.Lantern, mMsg.m_RoomInfo));
        }
    }

    void OnApplyLanternMatch(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_PrepareLanternMatch )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_PrepareLanternMatch mMsg =
                msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_PrepareLanternMatch;

            // The room is serialized before PrepareRoom, and the lobby's LobbyToMatch coroutine
            // runs the loading instead of LanternToMatch.
            RoomData.SerializeLanternRoom(mMsg.m_RoomInfo);
            RoomData.PrepareRoom(true, mMsg.m_nPlayScene, mMsg.m_nPlayMusic,
                (SongMode)(mMsg.m_nPlayMode), (SongLevel)(mMsg.m_nPlayLevel), mMsg.m_strCheckKey, mMsg.m_szStage, 0);

            MainCoroutine.mainCoroutine.StartCoroutine(LobbyUI_Ctrl.lobbycontrol.LobbyToMatch(mMsg.m_szStage));
        }
    }

    void OnQuitLanternRoom(GameMsgBase msg)
    {
        if( msg is PrideLor.Client.Network.Lantern.GameMsg_S2C_QuitLanternRoomSuc )
        {
            PrideLor.Client.Network.Lantern.GameMsg_S2C_QuitLanternRoomSuc mMsg = msg as PrideLor.Client.Network.Lantern.GameMsg_S2C_QuitLanternRoomSuc;

            // QuitFromRoom runs as the switch callback with the server's quit info as its
            // argument.
            SceneSwitchMgr.TrySwitch(new CallbackReturn<IEnumerator, object>(QuitFromRoom), mMsg.m_QuitInfo);
        }

        // 屏蔽神秘嘉宾进入房间推送 （Fix Bug）
        PlayerBase mainPlayer = CommData.MainPlayer;
        // This runs whatever the message type; when there is no main player it only logs an error.
        if (null != mainPlayer)
        {
            mainPlayer.UnloadVIPEnterRoomEffect();
        }
        else
        {
            Debug.LogError("MainLogic OnQuitLanternRoom, PlayerBase can not be null.");
        }
    }

    void OnQuitLanternPlayer(GameMsgBase msg)
    {
        // The message is ignored; outside a match a new, empty downloading message is passed to
        // OnPlayerDownLoadProgress.
        if( !RoomData.HasInMatch )
        {
            OnPlayerDownLoadProgress(new PrideLor.Client.Network.Room.GameMsg_S2C_PlayerDownloading());
        }
    }

    /// <summary>
    /// Each nested iterator is stepped by hand with MoveNext and one frame is yielded per step, so
    /// any values the nested iterators yield are dropped.
    /// </summary>
    IEnumerator LanternToMatch(byte[] stageInfo)
    {
        IEnumerator itor = null;

        MediaPlayerMgr.StopMusic();

        itor = LoadingStageMgr.Instance.ShowLoadingStage();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The match flags are set once the loading screen is up and before waiting on room
        // creation.
        RoomData.HasInMatch = true;
        RoomData.HasInEquip = false;

        // Waits frame by frame until room creation finishes; if IsCreatingRoom never clears, the
        // sequence stays here.
        while(RoomData.IsCreatingRoom)
        {
            yield return null;
        }

        // The UI is torn down, downloads are stopped and progress is requested before the match
        // loads; the loading stage UI is removed last, so it covers the whole transition.
        itor = UIMgr.DestoryAllUIAsync();
        while (itor.MoveNext())
        {
            yield return null;
        }

        WWWDownLoader.StopAll();

        LoadingMgr.RequestProgressMsg(10);

        itor = UIMgr.LoadMatch(stageInfo);
        while (itor.MoveNext())
        {
            yield return null;
        }

        LoadingStageMgr.Instance.OnDestroyUI();
    }
#endregion
#region CoolDown
	void OnGetCoolDown(GameMsgBase msg)
	{
		if (msg is PrideLor.Client.Network.Item.GameMsg_S2C_GetCoolDown)
		{
			PrideLor.Client.Network.Item.GameMsg_S2C_GetCoolDown coolDownMsg = msg as PrideLor.Client.Network.Item.GameMsg_S2C_GetCoolDown;
			// The full cooldown list rebuilds CoolDownData; the update handler below changes one
			// item's cooldown.
			CoolDownData.SerializeCoolDownData(coolDownMsg.m_ListCoolDownData);
		}
	}

	void OnUpdateCoolDown(GameMsgBase msg)
	{
		if (msg is PrideLor.Client.Network.Item.GameMsg_S2C_UpdateCoolDown)
		{
			PrideLor.Client.Network.Item.GameMsg_S2C_UpdateCoolDown coolDownMsg = msg as PrideLor.Client.Network.Item.GameMsg_S2C_UpdateCoolDown;
			CoolDownData.UpdateCoolDown(coolDownMsg.m_ItemCoolDown);
		}
	}
#endregion
#region PlayerSetting
    void OnGetPlayerSettingSuc(GameMsgBase msg)
    {
        if (msg is PrideLor.Client.Network.Player.GameMSG_S2C_SendPlayerSetting)
        {
            PrideLor.Client.Network.Player.GameMSG_S2C_SendPlayerSetting GetPlayerSettingMsg = msg as PrideLor.Client.Network.Player.GameMSG_S2C_SendPlayerSetting;

            // Clearing first makes the message the whole setting set, so any key not in it is
            // dropped; the copy loop then adds each entry into the empty dictionary.
            PlayerSetting.m_SomePlayerSetting.Clear();

            foreach (KeyValuePair<byte, int> item in GetPlayerSettingMsg.m_data.m_SomePlayerSetting)
            {
                byte key = item.Key;
                int value = item.Value;
                if (PlayerSetting.m_SomePlayerSetting.ContainsKey(key))
                {
                    PlayerSetting.m_SomePlayerSetting[key] = value;
                }
                else
                {
                    PlayerSetting.m_SomePlayerSetting.Add(key, value);
                }
            }

            PlayerSetting.FunctionIsNewDic.Clear();
            // The new empty dictionary is replaced at once, so funDic refers to the message's own
            // dictionary and its entries are copied into FunctionIsNewDic.
            Dictionary<byte, bool> funDic = new Dictionary<byte, bool>();
            funDic = GetPlayerSettingMsg.m_data.m_FunctionIsNew;

            foreach (byte key in funDic.Keys)
            {
                if (PlayerSetting.FunctionIsNewDic.ContainsKey(key))
                {
                    PlayerSetting.FunctionIsNewDic[key] = funDic[key];
                }
                else
                {
                    PlayerSetting.FunctionIsNewDic.Add(key, funDic[key]);
                }
            }
        }
    }

    void OnOptionSettingSuc(GameMsgBase msg)
    {
        if (msg is PrideLor.Client.Network.Player.GameMSG_S2C_OptionSettingSuc)
        {
            PrideLor.Client.Network.Player.GameMSG_S2C_OptionSettingSuc optionSettingMsg = msg as PrideLor.Client.Network.Player.GameMSG_S2C_OptionSettingSuc;
            
            // The option code is cast to GameSettingType, and each of the four known options is
            // mapped onto a different PlayerSettingType key.
            PrideLor.Client.Common.GameSettingType gameSettingType = (PrideLor.Client.Common.GameSettingType)optionSettingMsg.m_nOption;

            switch(gameSettingType)
            {
                case PrideLor.Client.Common.GameSettingType.AcceptInviteRoom:
                    // A setting is changed only if its key is already present from the full
                    // settings message; otherwise the new state is not stored, and unknown options
                    // are ignored.
                    if(PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)PlayerSettingType.ReceiveFromFriend))
                    {
                        PlayerSetting.m_SomePlayerSetting[(byte)PlayerSettingType.ReceiveFromFriend] = optionSettingMsg.m_bState;
                    }
                   break;
                case PrideLor.Client.Common.GameSettingType.LBS:
					if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)PlayerSettingType.ShowTransmit))
					{
						PlayerSetting.m_SomePlayerSetting[(byte)PlayerSettingType.ShowTransmit] = optionSettingMsg.m_bState;
					}
                   break;
                case PrideLor.Client.Common.GameSettingType.RefuseStrangerChat:
                    if(PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)PlayerSettingType.NoTempFriendChat))
                    {
                        PlayerSetting.m_SomePlayerSetting[(byte)PlayerSettingType.NoTempFriendChat] = optionSettingMsg.m_bState;
                    }
                    break;
                case PrideLor.Client.Common.GameSettingType.IntimateAsk:
                    if(PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)PlayerSettingType.PetLevelUp))
                    {
                        PlayerSetting.m_SomePlayerSetting[(byte)PlayerSettingType.PetLevelUp] = optionSettingMsg.m_bState;
                    }
                    break;

                default:
                    break;
            }
        }
    }
#endregion

#region RoleLoginRes
    void OnRoleLoginRes(GameMsgBase msg)
    {
        // The as-cast yields null for other message types, which are ignored; a result of 0 shows
        // the loading screen, and other results do nothing here.
        var loginSucMsg = msg as PrideLor.Client.Network.Login.GameMsg_LoginResult;
        if (loginSucMsg != null)
        {
            if (0 == loginSucMsg.nResult)
            {
                LoadingMgr.ShowLoading(true);
            }
        }
    }
#endregion


}

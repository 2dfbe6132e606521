/*
 * Turns server room messages into local room state and scene changes. RegistNetMessage binds each
 * message type to a handler, and each handler casts the incoming message and ignores it when the
 * cast gives null. Most handlers then write into the shared static RoomData. Match start is driven
 * by download progress: OnPlayerDownLoadProgress records each player's progress, and the first
 * time every player has finished while no match is running, it starts the room-to-match coroutine.
 * The quit handlers call it again after removing players, so a player leaving can be what
 * completes the "all finished" condition.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Invitee;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Network.SwitchLine;
using RoomTips = PrideLor.Client.Data.Tips.SystemTips;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network.Child;

namespace PrideLor.Client.Logic.Room
{
	/// <summary>
	/// Room-specific message handling layered on RoomBaseLogic, which owns the observer and the
	/// shared handlers this class calls into.
	/// </summary>
	public class RoomLogic : RoomBaseLogic
	{
		public RoomLogic(NetMsgObserver netObserver)
			: base(netObserver)
		{
		}


		/// <summary>
		/// Factory that builds a logic bound to the given observer; handlers are not active until
		/// RegistNetMessage is called on the result.
		/// </summary>
		public static RoomLogic CreateLogic(NetMsgObserver NetObserver)
		{
			return new RoomLogic(NetObserver);
		}
		
		/// <summary>
		/// Registers the base class's handlers first, then this class's; call it once per instance
		/// so the same handler is not added to the observer twice.
		/// </summary>
		public void RegistNetMessage()
		{
            //room
			base.RegistNetMessage();

            // Each registration maps one server message type to the handler that reads it. Some
            // handler names differ from their message names, so look up the pairing here before
            // renaming either.
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoomSuc, new NetMsgProcessor(OnCreateRoom)); 
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PrepareMatch, new NetMsgProcessor(OnAutoMatch));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitRoomSuc, new NetMsgProcessor(OnQuitRoom));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PrepareRoom, new NetMsgProcessor(OnPrepareRoom));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StartRoomSuc, new NetMsgProcessor(OnStartRoom));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndRoomSuc, new NetMsgProcessor(OnEndRoom));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterPlayer, new NetMsgProcessor(OnEnterPlayer));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitPlayer, new NetMsgProcessor(OnQuitPlayer));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitMany, new NetMsgProcessor(OnQuitMany));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomInfoSuc, new NetMsgProcessor(OnChangeRoomInfo));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMusicInfoSuc, new NetMsgProcessor(OnChangeMusicInfo));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc, new NetMsgProcessor(OnChangeRoleType));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc, new NetMsgProcessor(OnChangeRoleState));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoomPosStateSuc, new NetMsgProcessor(OnChangeRoomPosState));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PromoteRoomHostSuc, new NetMsgProcessor(OnSetHostSuc));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchLineRes, new NetMsgProcessor(OnGetSwitchLineRes));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc, new NetMsgProcessor(OnSwitchRoomTeamModeSuc));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_JoinRoomTeamSuc, new NetMsgProcessor(OnJoinRoomTeamSuc));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo, new NetMsgProcessor(OnUpdateRoleRoomTeamInfo));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo, new NetMsgProcessor(OnUpdateWholeRoomTeamInfo));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteeNotice, new NetMsgProcessor(OnInviteeNotice));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteeFail, new NetMsgProcessor(OnInviteeFail));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RoomReward, new NetMsgProcessor(OnGetRoomEndReward));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndToSelectPartner, new NetMsgProcessor(OnSetHeartBeatTeam));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateSweetValue, new NetMsgProcessor(OnSetHeartBeatMark));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchToOtherRoomTimeBegin, new NetMsgProcessor(OnSwitchToOtherRoomTimeBegin));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmusementRecommendInteractResult, new NetMsgProcessor(OnGetRoomInteractAction));
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_DoDeviceSuc, new NetMsgProcessor(OnUsingDeviceSuc));
			//create model from server data
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetChildByParentIDRes, new NetMsgProcessor(CreatModelByAttr));
		}
		
		//room

		private void OnCreateRoom(GameMsgBase msg)
		{
			// The same pattern is used throughout: a failed cast yields null and the message is
			// silently dropped.
			GameMsg_S2C_CreateRoomSuc result = msg as GameMsg_S2C_CreateRoomSuc;
			if (result != null)
            {
                // The friend-follow check runs before the scene switch begins.
                FriendFollowQuitCheck();
                SceneSwitchMgr.TrySwitch(new RoomSceneSwitch(CreateRoomType.Normal, result.m_RoomInfo));
            }
		}

		private void OnAutoMatch(GameMsgBase msg)
		{
			GameMsg_S2C_PrepareMatch result = msg as GameMsg_S2C_PrepareMatch;
			if (result != null)
			{
				// Auto-match loads the room snapshot first, then the song settings, so PrepareRoom
				// acts on the room just serialized; the match flag is true and the countdown is 0.
				RoomData.Serialize(result.m_RoomInfo, result.m_RoomType);
				RoomData.PrepareRoom(true, result.m_nPlayScene, result.m_nPlayMusic, (SongMode)result.m_nPlayMode, (SongLevel)result.m_nPlayLevel, result.m_strCheckKey, result.m_szStage, 0);

				// The stage bytes from the message go straight to the lobby-to-match coroutine;
				// RoomData.byteStage is not read here.
				MainCoroutine.mainCoroutine.StartCoroutine(LobbyToMatch(result.m_szStage));
			}
		}

		private void OnPrepareRoom(GameMsgBase msg)
		{
			GameMsg_S2C_PrepareRoom result = msg as GameMsg_S2C_PrepareRoom;
			if (result != null)
            {
                // Unlike auto-match, a prepared room is not reserialized; only the song, check
                // key, stage and server countdown are set, with the match flag false.
                RoomData.PrepareRoom(false, result.m_nScene, result.m_nMusic, (SongMode)result.m_nMode, (SongLevel)result.m_nLevel, result.m_strCheckKey, result.m_szStage, result.m_CountDownTime);
                MainCoroutine.mainCoroutine.StartCoroutine(PrepareRoomToMatch());
            }
		}

        /// <summary>
        /// Drives the download enumerator by hand, one MoveNext per frame. Values the inner
        /// iterator yields are discarded and replaced by null, so nested waits such as
        /// WaitForSeconds act only as one-frame steps.
        /// </summary>
        private IEnumerator PrepareRoomToMatch()
        {
            var itor = CommonLogicData.UnityLogic.DownLoadMatch();
            while (itor.MoveNext()) yield return null;
        }

		private void OnQuitRoom(GameMsgBase msg)
		{
			GameMsg_S2C_QuitRoomSuc result = msg as GameMsg_S2C_QuitRoomSuc;
			if (result != null)
			{
				// The switch receives QuitFromRoom as a callback together with the server's quit
				// info, rather than running it directly.
				SceneSwitchMgr.TrySwitch(QuitFromRoom, result.m_QuitInfo);
			}

            // This cleanup runs even when the cast above failed, so the VIP entry effect is
            // unloaded on every quit message.
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                player.UnloadVIPEnterRoomEffect();
            }
            else
            {
                Debug.LogError("MainLogic OnQuitRoom, PlayerBase can not be null.");
            }
		}

		private void OnStartRoom(GameMsgBase msg)
		{
			// The message body is not read; receiving the message alone marks the dancers as
			// started.
			RoomData.SyncState(RoleRoomType.Dancer, RoleRoomState.Start);
			RoomData.RoomStart();

			// The tutorial moves on only while its current step is HaveADance and not yet
			// complete, so starting later rooms never advances it again.
			if (!NewGuideData.m_GuideStepComplete && NewGuideData.m_NewGuideStep == NewGuideStep.HaveADance)
			{
				NewGuideData.NextGuideStep();
			}
		}

		private void OnEndRoom(GameMsgBase msg)
		{
			GameMsg_S2C_EndRoomSuc result = msg as GameMsg_S2C_EndRoomSuc;
			if (result != null)
			{
				// Results are applied in a fixed order: the dancer state is set to End, then
				// per-dancer scores, team scores and heart-beat scores are written, and RoomEnd is
				// called last.
				RoomData.SyncState(RoleRoomType.Dancer, RoleRoomState.End);
				RoomData.SyncMark(RoleRoomType.Dancer, result.m_szDancerPlace, result.m_szDancerGrade, result.m_szDancerMark, result.m_szDancerExp,
					result.m_szDancerPerfect, result.m_szDancerCool, result.m_szDancerGood, result.m_szDancerBad, result.m_szDancerMiss, result.m_szDancerSpecial, result.m_szDancerIntimacy);
				RoomData.SyncTeamMark(result.m_szDanceTeamMark);
				RoomData.SyncHeartBeatMark(result.m_HeartBeatMarkInfo);
				RoomData.RoomEnd();
			}
		}

		private void OnEnterPlayer(GameMsgBase msg)
		{
			GameMsg_S2C_EnterPlayer result = msg as GameMsg_S2C_EnterPlayer;
			if (result != null)
			{
				// The new player is added first, then fetched back by the seat position the
				// message reports, so the child model is created for the player object RoomData
				// now holds.
				RoomData.EnterPlayer(result.m_PlayerInfo);

                PlayerBase enter_player = RoomData.GetRoomPlayerByPos(result.m_PlayerInfo.m_nRolePos);
                ChildManager.CreatNewChild(enter_player);
            }
		}

		private void OnQuitPlayer(GameMsgBase msg)
		{
			GameMsg_S2C_QuitPlayer result = msg as GameMsg_S2C_QuitPlayer;
			if (result != null)
			{
				// The leaver is removed before any host change, so ReassignHost acts on the roster
				// without them.
				RoomData.QuitPlayer((RoleRoomType)result.m_nRoleRoomType, result.m_nRoleRoomPos);

				// A host type of None means the host did not change; any other value carries the
				// new host's seat, state and the room password.
				if (result.m_nHostRoomType != (int)RoleRoomType.None)
				{
					RoomData.ReassignHost((RoleRoomType)result.m_nHostRoomType, result.m_nHostRoomPos, (RoleRoomState)result.m_nHostRoomState, result.m_strRoomPwd);

				}

				// Outside a match, re-runs the download check on a newly constructed message, so
				// that if the leaver was the last one still downloading, the match can start now.
				if (!RoomData.HasInMatch)
				{
					GameMsg_S2C_PlayerDownloading msg1= new GameMsg_S2C_PlayerDownloading();
					OnPlayerDownLoadProgress(msg1);
				}
			}
		}

        private void OnQuitMany(GameMsgBase msg)
        {
            GameMsg_S2C_QuitMany result = msg as GameMsg_S2C_QuitMany;
            if (result != null)
            {
                // Every listed seat is removed under the single role type the message carries, so
                // one message clears several seats of the same kind.
                for (int i = 0; i < result.m_lstRoleRoomPos.Count; ++i)
                {
                    RoomData.QuitPlayer((RoleRoomType)result.m_nRoleRoomType, result.m_lstRoleRoomPos[i]);
                }

                if (result.m_nHostRoomType != (int)RoleRoomType.None)
                {
                    RoomData.ReassignHost((RoleRoomType)result.m_nHostRoomType, result.m_nHostRoomPos, (RoleRoomState)result.m_nHostRoomState, result.m_strRoomPwd);

                }

                // Same re-check as in OnQuitPlayer, run once after the whole batch has left.
                if (!RoomData.HasInMatch)
                {
                    GameMsg_S2C_PlayerDownloading msg1 = new GameMsg_S2C_PlayerDownloading();
                    OnPlayerDownLoadProgress(msg1);
                }
            }
        }

		/// <summary>
		/// Public entry point for progress updates; the quit handlers also call it directly to
		/// re-evaluate the start condition.
		/// </summary>
		public void OnPlayerDownLoadProgress(GameMsgBase msg)
		{
			GameMsg_S2C_PlayerDownloading result = msg as GameMsg_S2C_PlayerDownloading;
			if (result != null)
            {
                RoomData.SetPlayerDownLoadProgress(result.m_nRoleID, result.m_nProgress);

                // Both conditions must hold: every player's download has finished and no match is
                // running. The second check keeps later progress messages from starting
                // RoomToMatch a second time.
                if (RoomData.CheckIsAllDownLoadFinish() && !RoomData.HasInMatch)
                {
                    // Ten-time lantern rooms use up a free count before a paid one. For example,
                    // with free 1 and paid 3, the first start leaves 0 and 3 and the next leaves 0
                    // and 2. When both are 0, nothing is decremented and the match still starts.
                    if (RoomData.RoomType == CreateRoomType.Lantern && RoomData.IsTenTimes)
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
 
                    // Requests loading progress message 5 before the coroutine switches to the
                    // match.
                    LoadingMgr.RequestProgressMsg(5); 

                    MainCoroutine.mainCoroutine.StartCoroutine(RoomToMatch(RoomData.byteStage));
                }
            }
		}
        
		private void OnChangeRoomInfo(GameMsgBase msg)
		{
			GameMsg_S2C_ChangeRoomInfoSuc result = msg as GameMsg_S2C_ChangeRoomInfoSuc;
			if (result != null)
			{
				// The name, password and has-password flag are replaced together from the message.
				RoomData.ChangeInfo(result.m_strRoomName, result.m_strRoomPwd, result.m_bHasPwd);
			}
		}

		private void OnChangeMusicInfo(GameMsgBase msg)
		{
			GameMsg_S2C_ChangeMusicInfoSuc result = msg as GameMsg_S2C_ChangeMusicInfoSuc;
			if (result != null)
			{
				// The scene, music, mode and level ids arrive as ints and are cast to the song
				// enums here.
				RoomData.ChangeChoosedMusic(result.m_nScene, result.m_nMusic, (SongMode)result.m_nMode, (SongLevel)result.m_nLevel);
			}
		}

		private void OnChangeRoleType(GameMsgBase msg)
		{
			GameMsg_S2C_ChangeRoleRoomTypeSuc result = msg as GameMsg_S2C_ChangeRoleRoomTypeSuc;

			if (result != null)
			{
				// Moves a role from a source type and seat to a destination type and seat,
				// applying its new state and team color in the same call.
				RoomData.ChangeType((RoleRoomType)result.m_nSrcRoleRoomType, result.m_nSrcRoleRoomPos, (RoleRoomType)result.m_nDesRoleRoomType, result.m_nDesRoleRoomPos, (RoleRoomState)result.m_nRoleRoomState, (RoomTeamColor)result.m_nRoleTeamColor);
			}
		}

		private void OnChangeRoleState(GameMsgBase msg)
		{
			GameMsg_S2C_ChangeRoleRoomStateSuc result = msg as GameMsg_S2C_ChangeRoleRoomStateSuc;
			if (result != null)
			{
				RoomData.ChangeState((RoleRoomType)result.m_nRoleRoomType, result.m_nRoleRoomPos, (RoleRoomState)result.m_nRoleRoomState);
			}
		}

		private void OnChangeRoomPosState(GameMsgBase msg)
		{
			GameMsg_S2C_ChangeRoomPosStateSuc result = msg as GameMsg_S2C_ChangeRoomPosStateSuc;
			if (result != null)
			{
				// The seat's state is updated independently of any player who occupies it.
				RoomData.ChangeRoomPosState((RoleRoomType)result.m_nRoleRoomType, result.m_nRoleRoomPos, (RoomPosState)result.m_nRoomPosState);
			}
		}

		private void OnSetHostSuc(GameMsgBase msg)
		{
			GameMsg_S2C_PromoteRoomOwnerSuc result = msg as GameMsg_S2C_PromoteRoomOwnerSuc;
			if (result != null)
			{
				// The host changes only when both the new and the old host types are set; if
				// either is None the whole message is ignored.
				if (result.m_nNewHostType != (int)RoleRoomType.None && result.m_nOldHostType != (int)RoleRoomType.None)
				{
					// The new host is assigned before the old one is dismissed.
					RoomData.ReassignHost((RoleRoomType)result.m_nNewHostType, result.m_nNewHostPos, (RoleRoomState)result.m_nNewHostState, result.m_strRoomPwd);
					RoomData.DismissOldHost((RoleRoomType)result.m_nOldHostType, result.m_nOldHostPos, (RoleRoomState)result.m_nOldHostState);
				}
			}
		}

		private void OnGetSwitchLineRes(GameMsgBase pMsgBase)
		{
			GameMsg_S2C_SwitchLineRes result = pMsgBase as GameMsg_S2C_SwitchLineRes;
			// Success results are ignored here; only failure codes produce a tip box.
			if (result != null && result.m_Res != (int)SwitchOpCode.Success)
			{
				if (result.m_Res == (int)SwitchOpCode.NoExist)
				{
					TipsBoxMgr.ShowOKTipsBox(RoomTips.GetTipsContent("SwitchLine_NoExist"));
				}
				else if (result.m_Res == (int)SwitchOpCode.Full)
				{
					TipsBoxMgr.ShowOKTipsBox(RoomTips.GetTipsContent("SwitchLine_Full"));
				}
				else if (result.m_Res == (int)SwitchOpCode.PackageDifferent)
				{
					// A package mismatch is handled by package type: a New package gets a yes/no
					// box showing the package size, with the switch-line callback on confirm; any
					// other type gets an informational box only.
					if (Common.CommonValue.s_PackageType == Package_Type.New)
					{
						TipsBoxMgr.ShowYesNoTipsBox(RoomTips.GetTipsContent("UpdateResource_NewToNormal",
							new string[] { string.Empty, Common.CommonValue.PackageSize }),
							new CallBKNoData(CommonLogicData.UnityLogic.OnSwitchLineCallback));
					}
					else
					{
						TipsBoxMgr.ShowOKTipsBox(RoomTips.GetTipsContent("UpdateResource_NormalToNew"));
					}
				}
				else
				{
					// Any unrecognised failure code falls back to a generic switch-line error tip.
					TipsBoxMgr.ShowOKTipsBox(RoomTips.GetTipsContent("SwitchLine_Error"));
				}
			}
		}

		private void OnSwitchRoomTeamModeSuc(GameMsgBase msg)
		{
			GameMsg_S2C_SwitchRoomTeamModeSuc result = msg as GameMsg_S2C_SwitchRoomTeamModeSuc;
			if (result != null)
			{
				// The team type number is cast directly to the room dance mode.
				RoomData.SetDanceMode((RoomDanceMode)result.m_TeamType);
			}
		}

		private void OnJoinRoomTeamSuc(GameMsgBase msg)
		{
			GameMsg_S2C_JoinRoomTeamSuc result = msg as GameMsg_S2C_JoinRoomTeamSuc;
			if (result != null)
			{
				// This message carries no role id, so the team color is applied to the local
				// player, RoomData.Me.
				RoomData.SetRoomPlayerTeamInfo(RoomData.Me.RoleID, (RoomTeamColor)result.m_TeamType);
			}
		}

		private void OnUpdateRoleRoomTeamInfo(GameMsgBase msg)
		{
			GameMsg_S2C_UpdateRoleRoomTeamInfo result = msg as GameMsg_S2C_UpdateRoleRoomTeamInfo;
			if (result != null)
			{
				RoomData.SetRoomPlayerTeamInfo(result.m_RoleTeamInfo.m_nRoleID, (RoomTeamColor)result.m_RoleTeamInfo.m_eRoomTeamColor);
			}
		}

		private void OnUpdateWholeRoomTeamInfo(GameMsgBase msg)
		{
			GameMsg_S2C_UpdateWholeRoomTeamInfo result = msg as GameMsg_S2C_UpdateWholeRoomTeamInfo;
			if (result != null)
			{
				// The dance mode is set before the per-role team list is applied, so the list is
				// read under the new mode.
				RoomData.SetDanceMode((RoomDanceMode)result.m_RoomDanceMode);
				RoomData.UpdateWholeRoomTeamInfo(result.m_ListRoleRoomTeamInfo);
			}
		}

        private void OnInviteeNotice(GameMsgBase msg) 
        {
            GameMsg_S2C_InviteeNotice recvMsg = msg as GameMsg_S2C_InviteeNotice;
            if (recvMsg != null)
            {
                // The blacklist decides the outcome: an invitation from a blocked inviter is never
                // shown to the player.
                bool isInBlackList = FriendData.IsInBlackList(recvMsg.m_nInviterId);

                if (!isInBlackList)
                {
                    // The room, song mode, inviter and VIP fields and the difficulty are copied
                    // into InviteeData, and the message box is queued with the inviter's name.
                    InviteeData inviteeData = new InviteeData();
                    inviteeData.RoomType = recvMsg.m_nRoomType;
                    inviteeData.RoomID = recvMsg.m_nRoomID;
                    inviteeData.SongMode = (SongMode)recvMsg.m_nSongMode;
                    inviteeData.InviterName = recvMsg.m_strInviterName;
                    inviteeData.RoleId = recvMsg.m_nInviterId;
                    inviteeData.m_bIsVIP = recvMsg.m_bIsVIP;
                    inviteeData.m_nVIPLevel = recvMsg.m_nVIPLevel;
                    inviteeData.Difficulty = recvMsg.m_chDifficulty;
                    MsgBoxData.AddMsg(MsgBoxInfoType.UIMessageBox, UIFlag.ui_invitee, inviteeData, recvMsg.m_strInviterName);
                }
                else
                {
                    // For a blocked inviter, the client declines automatically by sending a
                    // refusal with the room type, room id and phone OS.
                    GameMsg_C2S_InviteeResponse send_msg = new GameMsg_C2S_InviteeResponse();
                    send_msg.m_nRoomType = recvMsg.m_nRoomType;
                    send_msg.m_bAccept = false;
                    send_msg.m_nPhoneOS = (byte)Common.CommonValue.PhoneOS;
                    send_msg.m_nRoomID = recvMsg.m_nRoomID;
                    NetworkMgr.SendMsg(send_msg);
                }
            }
        }

        private void OnInviteeFail(GameMsgBase msg)
        {
            GameMsg_S2C_InviteeFail recvMsg = msg as GameMsg_S2C_InviteeFail;
            if (recvMsg != null)
            {
                // The server's error string is used as the tips key, not as display text.
                TipsBoxMgr.ShowOKTipsBox(RoomTips.GetTipsContent(recvMsg.m_strError));
            }
        }

        private void OnGetRoomEndReward(GameMsgBase msg)
        {
            GameMsg_S2C_RoomReward result = msg as GameMsg_S2C_RoomReward;
            if (result != null)
            {
                // The window type is set to RoomEndReward so the reward window opens in room-end
                // mode when it is shown.
                RewardWndParam roomReward = new RewardWndParam();
				roomReward.m_type = RewardWndType.RoomEndReward;
				roomReward.SetReward(result.m_RewardList);
				// The reward is only stored here, not shown: the score window's close shows it.
				RoomData.RoomEndReward = roomReward;
			}
        }

		private void OnSetHeartBeatTeam(GameMsgBase msg)
		{
			GameMsg_S2C_EndToSelectPartner result = msg as GameMsg_S2C_EndToSelectPartner;
			if (result != null)
			{
				// Stores the heart-beat partner team info the server sends when partner selection
				// ends.
				RoomData.SetHeartBeatTeamInfo(result.m_HBTeamInfo);
			}
		}

		private void OnSetHeartBeatMark(GameMsgBase msg)
		{
			GameMsg_S2C_UpdateHeartBeatMark result = msg as GameMsg_S2C_UpdateHeartBeatMark;
			if (result != null)
			{
				// Each entry in the list is applied in order through SetHeartBeatMark.
				List<HeartBeatMarkInfo> markInfo = result.m_HeartBeatMarkInfo;
				int markInfoCount = markInfo.Count;
				for (int i = 0; i < markInfoCount; ++i)
				{
					RoomData.SetHeartBeatMark(markInfo[i]);
				}
			}
		}

		private void OnSwitchToOtherRoomTimeBegin(GameMsgBase msg)
		{
			GameMsg_S2C_SwitchToOtherRoomTimeBegin result = msg as GameMsg_S2C_SwitchToOtherRoomTimeBegin;
			if (result != null)
			{
				// The server countdown and a localized tip are packed into a param, and the
				// theme-room switch UI is shown synchronously with it.
				ThemeRoomSwitchParam param = new ThemeRoomSwitchParam();
				param.CountdownTime = result.m_CountDownTime;
                param.Tips = RoomTips.GetTipsContent("Room_ToOtherCountDownTips");

                CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_themeroomswitch, param);
			}
		}
        private void OnGetRoomInteractAction (GameMsgBase Msg)
        {
            GameMsg_S2C_AmusementRecommendInteractResult result = Msg as GameMsg_S2C_AmusementRecommendInteractResult;
            if (result != null)
            {
                // The recommended interaction list is handed to RoomData unchanged.
                RoomData.SyncInteractRecommend(result.m_listInteractActionInfo);
            }
        }
        private void OnUsingDeviceSuc(GameMsgBase Msg)
        {
			GameMsg_S2C_GroupAmuse_DoDeviceSuc result = Msg as GameMsg_S2C_GroupAmuse_DoDeviceSuc;
			// Device use messages are ignored in Theme rooms.
			if(result!=null && RoomData.RoomType!=CreateRoomType.Theme)
			{
				// On leave, the recorded device use is removed before the action stops; otherwise
				// the device id is recorded before the action plays, with the extra arguments
				// passed as 0, 0 and false.
				if(result.m_bLeave)
				{
					RoomData.RemoveItemUseState(result.m_nRoleID);
					RoomData.StopActionUseItem(result.m_nRoleID);
				}
				else
				{
                    RoomData.RecordItemUseState(result.m_nRoleID, result.m_nDeviceID);
                    RoomData.DoActionUseItem(result.m_nRoleID, result.m_nDeviceID, 0, 0, false);
				}
			}
        }

        private void CreatModelByAttr(GameMsgBase Msg)
        {
            GameMsg_S2C_GetChildByParentIDRes msg = Msg as GameMsg_S2C_GetChildByParentIDRes;

            if (msg != null && msg.m_GetChildInfo != null)
            {
                PlayerBase parent = null;

                // Scans seats 0 to 7 for the first player whose role id equals BringOutID. For
                // example, if seat 3 holds that role, the scan stops there and seat 3's player
                // becomes the parent. If no seat matches, no child is created.
                for (int i = 0, count = 8; i < count; i++)
                {
                    PlayerBase player = RoomData.GetRoomPlayerByPos(i);

                    if (player != null && msg.m_GetChildInfo.BringOutID == player.RoleAttr.RoleID)
                    {
                        parent = player;
                        break;
                    }
                }

                if (parent != null)
                {
                    // The child is created on the player layer in its normal stage state, attached
                    // to the matched parent.
                    CommonLogicData.UnityLogic.CreatChildByMsg(msg.m_GetChildInfo, parent, GameLayer.Player, ChildStageState.Normal, true, false); 
                }
            }
        }
	}
}

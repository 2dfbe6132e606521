/*
 * Turns server messages about the LWStar feature into client state, tips and scene changes.
 * RegistNetMessage binds each message type to a private handler; each handler casts the message
 * and does nothing if the cast fails. Results are written into the static LWStarData and
 * LWStarPromoteData classes, which other handlers and the UI read later. Some flags link the
 * handlers: PrivilegeChangedCharmValue, set by the privilege handlers, suppresses the next
 * charm-gain toast in OnSyncChramInfoRes. IsTShowPK, set when LWStarMsgSender sends a
 * start-promotion request, decides how OnStartPKNotify sets up the match. Slow work (loading into
 * a match, waiting to show a toast) runs as coroutines on MainCoroutine.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.LWStar;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.LWStar;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.SystemSetting;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace PrideLor.Client.Logic.LWStar
{
    /// <summary>
    /// Holds no fields of its own; all state it changes lives in static data classes, so handlers
    /// may run in any order the server sends them.
    /// </summary>
    public class LWStarLogic : BaseLogic
    {
        public LWStarLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static LWStarLogic CreateLogic(NetMsgObserver NetObserver)
        {
            return new LWStarLogic(NetObserver);
        }

        /// <summary>
        /// The base registration runs first, then each LWStar message type is bound to one handler
        /// below.
        /// </summary>
        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStarLotteryConfigData, OnGetConfigData);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AffairResult, OnGetAffairResult);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UsePrivilegeResult, OnUsePrivilegeRes);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BeUsePrivilegeResult, OnBeUsePrivilege);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_NoticeCanGetMedal, OnGetLWStarMedalRes);


            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_GetExchangeClothRes, OnGetExchangeClothRes);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_GetMedalRes, OnGetMedalRes);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_GetFameOfHallInfoRes, OnGetFameOfHallRes);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_SyncCharmInfoRes, OnSyncChramInfoRes);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_StartPromoteRes, OnStarPromotionRes);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_EndPromoteRes, OnEndPromoteRes);

            // The start-PK response goes to OnStartPKNotify, which builds either the PVE room or
            // the TShow round data.
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_StartPKRes, OnStartPKNotify);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_CommonDanceEndResult, OnLWStarPVEEnd);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_TShowSingleResult, OnTShowPVPSingleEnd);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_TShowDanceEndResult, OnTShowPVPMultiEnd);
        }

        /// <summary>
        /// Copies the party, music and dance durations and the lottery list as given, and passes
        /// the three scoring values to LWStarPromoteData for later PK score calculation.
        /// </summary>
        private void OnGetConfigData(PrideLor.Client.Network.GameMsgBase msg)
        {
            PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_ConfigData gameMsg_S2C_LWStar_ConfigData = msg as PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_ConfigData;
            if (gameMsg_S2C_LWStar_ConfigData != null)
            {
                LWStarData.sPartyDuration = gameMsg_S2C_LWStar_ConfigData.m_nPartyDuration;
                LWStarData.sMusicDuration = gameMsg_S2C_LWStar_ConfigData.m_nMusicDuration;
                LWStarData.sDanceDuration = gameMsg_S2C_LWStar_ConfigData.m_nDanceDuration;
                LWStarData.sLotteryInfoList = gameMsg_S2C_LWStar_ConfigData.m_listLotteryInfo;
                LWStarPromoteData.InitPKConfigData(gameMsg_S2C_LWStar_ConfigData.m_nBaseScore, gameMsg_S2C_LWStar_ConfigData.m_nClickScore, gameMsg_S2C_LWStar_ConfigData.m_nComboScore);
            }
        }

        private void OnGetAffairResult(PrideLor.Client.Network.GameMsgBase msg)
        {
            PrideLor.Client.Network.LWStar.GameMsg_S2C_AffairResult gameMsg_S2C_AffairResult = msg as PrideLor.Client.Network.LWStar.GameMsg_S2C_AffairResult;
            if (gameMsg_S2C_AffairResult != null)
            {
                // Replaces the privilege data with the dictionary from the server's affair result.
                LWStarData.InitPrivilegeData(gameMsg_S2C_AffairResult.PrivilegeInfoDic);
            }
        }

        private void OnUsePrivilegeRes(PrideLor.Client.Network.GameMsgBase msg)
        {
            PrideLor.Client.Network.LWStar.GameMsg_S2C_UsePrivilegeResult gameMsg_S2C_UsePrivilegeResult = msg as PrideLor.Client.Network.LWStar.GameMsg_S2C_UsePrivilegeResult;
            // A result with a nonzero Error is ignored, so the used count and the flag stay
            // unchanged.
            if (gameMsg_S2C_UsePrivilegeResult != null && gameMsg_S2C_UsePrivilegeResult.Error == 0)
            {
                LWStarData.UpdatePrivilegeUsedCount();
                PrideLor.Client.Data.LWStar.CLWStarPrivilegeInfo privilegeInfoByID = PrideLor.Client.Data.StaticData.LWStarDataMgr.GetPrivilegeInfoByID(gameMsg_S2C_UsePrivilegeResult.PrivilegeID);
                // Missing privilege info or a missing OtherEffect table leaves
                // PrivilegeChangedCharmValue as it was.
                if (privilegeInfoByID != null && privilegeInfoByID.OtherEffect != null)
                {
                    int intensity = 0;
                    // Only privileges whose effects include an intensity entry show the toast and
                    // set the flag. The flag tells the next charm sync that the privilege caused
                    // the charm change, so no second gain toast appears.
                    if (privilegeInfoByID.OtherEffect.TryGetValue(PrideLor.Client.Data.LWStar.PrivilegeEffectType.Event_IntensityType, out intensity))
                    {
                        string tipsContent = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("MsgBox_LWStar_NotifyEvent_Used", new object[]
						{
							privilegeInfoByID.Name,
							intensity
						});
                        DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(tipsContent);
                        LWStarData.PrivilegeChangedCharmValue = true;
                    }
                    else
                    {
                        LWStarData.PrivilegeChangedCharmValue = false;
                    }
                }
            }
        }

        /// <summary>
        /// Clears IsGainMedal on any notice of this type without reading the message; OnGetMedalRes
        /// sets it back to true.
        /// </summary>
        private void OnGetLWStarMedalRes(PrideLor.Client.Network.GameMsgBase msg)
        {
            LWStarData.IsGainMedal = false;
        }

        private void OnBeUsePrivilege(PrideLor.Client.Network.GameMsgBase msg)
        {
            // The whole notice is dropped unless the LWStar function switch is on and the feature
            // is unlocked for this player.
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LWStar) && NewGuideData.GetUnlockState(UnlockFuncType.LWStar))
            {
                PrideLor.Client.Network.LWStar.GameMsg_S2C_BeUsedPrivilege gameMsg_S2C_BeUsedPrivilege = msg as PrideLor.Client.Network.LWStar.GameMsg_S2C_BeUsedPrivilege;
                if (gameMsg_S2C_BeUsedPrivilege != null)
                {
                    LWStarMsgBoxParam lWStarMsgBoxParam = new LWStarMsgBoxParam();
                    lWStarMsgBoxParam.mType = gameMsg_S2C_BeUsedPrivilege.PrivilegeID;
                    lWStarMsgBoxParam.mRoleName = gameMsg_S2C_BeUsedPrivilege.RoleName;
                    // Only privilege IDs of 11 and above queue a message box. The tip key gets the
                    // ID appended, so ID 12 reads "MsgBox_LWStar_NotifyEvent_12" with the caster's
                    // role name as its argument.
                    if (gameMsg_S2C_BeUsedPrivilege.PrivilegeID >= 11)
                    {
                        PrideLor.Client.Logic.MsgBox.MsgBoxData.AddMsg(MsgBoxInfoType.MsgboxInfoType_lwstar, UIFlag.ui_lwstar, lWStarMsgBoxParam, PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("MsgBox_LWStar_NotifyEvent_" + lWStarMsgBoxParam.mType, new object[]
						{
							lWStarMsgBoxParam.mRoleName
						}));
                    }
                    PrideLor.Client.Data.LWStar.CLWStarPrivilegeInfo privilegeInfoByID = PrideLor.Client.Data.StaticData.LWStarDataMgr.GetPrivilegeInfoByID(gameMsg_S2C_BeUsedPrivilege.PrivilegeID);
                    if (privilegeInfoByID != null && privilegeInfoByID.OtherEffect != null)
                    {
                        int intensity = 0;
                        // Same intensity rule as in OnUsePrivilegeRes, but the toast also names
                        // the role that used the privilege.
                        if (privilegeInfoByID.OtherEffect.TryGetValue(PrideLor.Client.Data.LWStar.PrivilegeEffectType.Event_IntensityType, out intensity))
                        {
                            string tipsContent = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("MsgBox_LWStar_NotifyEvent_BeUsed", new object[]
							{
								lWStarMsgBoxParam.mRoleName,
								privilegeInfoByID.Name,
								intensity
							});
                            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(tipsContent);
                            LWStarData.PrivilegeChangedCharmValue = true;
                        }
                        else
                        {
                            LWStarData.PrivilegeChangedCharmValue = false;
                        }
                    }
                    // The new-event marker is set for every valid notice that passes the gate,
                    // even when the privilege info was not found.
                    LWStarData.IsHaveNewEvent = true;


                }
            }
        }

        private void OnGetExchangeClothRes(PrideLor.Client.Network.GameMsgBase msg)
        {
            PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_GetExchangeClothRes gameMsg_S2C_LWStar_GetExchangeClothRes = msg as PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_GetExchangeClothRes;
            if (gameMsg_S2C_LWStar_GetExchangeClothRes != null)
            {
                LWStarData.SetExchangeData(gameMsg_S2C_LWStar_GetExchangeClothRes);
            }
        }

        private void OnGetMedalRes(PrideLor.Client.Network.GameMsgBase msg)
        {
            PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_GetMedalRes gameMsg_S2C_LWStar_GetMedalRes = msg as PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_GetMedalRes;
            if (gameMsg_S2C_LWStar_GetMedalRes != null)
            {
                LWStarData.IsGainMedal = true;
            }
        }

        private void OnGetFameOfHallRes(PrideLor.Client.Network.GameMsgBase msg)
        {
            PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_GetFameOfHallInfoRes gameMsg_S2C_LWStar_GetFameOfHallInfoRes = msg as PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_GetFameOfHallInfoRes;
            if (gameMsg_S2C_LWStar_GetFameOfHallInfoRes != null)
            {
                // The hall-of-fame list is stored first, so the scene shown next reads the new
                // data.
                LWStarData.FameRoleInfoList = gameMsg_S2C_LWStar_GetFameOfHallInfoRes.m_listFameRoleInfo;
                // Opens the LWStar scene only when the player is not already in it, so a refresh
                // while inside does not reopen it.
                if (!LWStarData.IsInScene)
                {
                    LWStarData.ShowLWStarAllScene();
                }
            }
        }

        private void OnSyncChramInfoRes(PrideLor.Client.Network.GameMsgBase msg)
        {
            PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_SyncChramInfo gameMsg_S2C_LWStar_SyncChramInfo = msg as PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_SyncChramInfo;
            if (gameMsg_S2C_LWStar_SyncChramInfo != null)
            {
                // The toast is skipped while CharmLevel is still 0 and when a privilege already
                // reported this change. The difference is taken before CharmValue is overwritten:
                // stored 120 and incoming 150 give a tip of 30.
                if (LWStarData.CharmLevel != 0 && !LWStarData.PrivilegeChangedCharmValue)
                {
                    MainCoroutine.mainCoroutine.StartCoroutine(this.ShowCharmValueTips(gameMsg_S2C_LWStar_SyncChramInfo.m_nCharmValue - LWStarData.CharmValue));
                }
                // The flag covers a single sync only and is cleared here whether or not a tip was
                // shown.
                LWStarData.PrivilegeChangedCharmValue = false;
                LWStarData.CharmLevel = gameMsg_S2C_LWStar_SyncChramInfo.m_nCharmLv;
                LWStarData.CharmValue = gameMsg_S2C_LWStar_SyncChramInfo.m_nCharmValue;
            }
        }

        private void OnStarPromotionRes(PrideLor.Client.Network.GameMsgBase msg)
        {
            PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_StartPromotionRes gameMsg_S2C_LWStar_StartPromotionRes = msg as PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_StartPromotionRes;
            if (gameMsg_S2C_LWStar_StartPromotionRes != null)
            {
                // On success the target scores are stored and the promote way for the next charm
                // level is looked up; charm level 3 uses the way for level 4.
                if (gameMsg_S2C_LWStar_StartPromotionRes.Error == 0)
                {
                    LWStarPromoteData.SetTargetScore(gameMsg_S2C_LWStar_StartPromotionRes.m_listTargetScore);
                    PrideLor.Client.Data.LWStar.CPromoteWay promoteWayByCharmLv = PrideLor.Client.Data.StaticData.LWStarDataMgr.GetPromoteWayByCharmLv(LWStarData.CharmLevel + 1);
                    if (promoteWayByCharmLv != null)
                    {
                        LWStarPromoteData.sCurPromoteWay = promoteWayByCharmLv;
                        // sCurrentNpc is needed later by CreateTShowPlayer to get the NPC
                        // portrait.
                        LWStarPromoteData.sCurrentNpc = PrideLor.Client.Data.StaticData.LWStarDataMgr.GetNPCData(promoteWayByCharmLv.NPCIndex);
                    }
                }
                else
                {
                    // Casting Error to byte puts its number in the tip key, so error 3 shows the
                    // text for "LWStar_StartPromoteRes_3".
                    PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("LWStar_StartPromoteRes_" + (byte)gameMsg_S2C_LWStar_StartPromotionRes.Error, new object[0]), null);
                }
            }
        }

        private void OnEndPromoteRes(PrideLor.Client.Network.GameMsgBase msg)
        {
            PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_EndPromoteRes gameMsg_S2C_LWStar_EndPromoteRes = msg as PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_EndPromoteRes;
            if (gameMsg_S2C_LWStar_EndPromoteRes != null)
            {
                // Success is true only when Error equals EPromoteRes.Success.
                LWStarPromoteData.IsPromoteSuccess = (gameMsg_S2C_LWStar_EndPromoteRes.Error == PrideLor.Client.Common.EPromoteRes.Success);
            }
        }

        private void OnLWStarPVEEnd(PrideLor.Client.Network.GameMsgBase msg)
        {
            PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_CommonDanceEndResult gameMsg_S2C_LWStar_CommonDanceEndResult = msg as PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_CommonDanceEndResult;
            if (gameMsg_S2C_LWStar_CommonDanceEndResult != null)
            {
                // Marks the promotion as ended. OnStartPKNotify clears this mark again when the
                // next PK starts.
                LWStarPromoteData.IsInPromoteEnd = true;
                // The local player's result always goes on the left. If the local player is not
                // the winner, the loser's result is placed left and the winner's right.
                if (gameMsg_S2C_LWStar_CommonDanceEndResult.m_WinerDanceResult.RoleId == CommonLogicData.MainPlayerID)
                {
                    LWStarPromoteData.sLeftResult = this.CreateDanceResult(gameMsg_S2C_LWStar_CommonDanceEndResult.m_WinerDanceResult, gameMsg_S2C_LWStar_CommonDanceEndResult.m_LoserDanceResult, true);
                    LWStarPromoteData.sRightResult = this.CreateDanceResult(gameMsg_S2C_LWStar_CommonDanceEndResult.m_LoserDanceResult, gameMsg_S2C_LWStar_CommonDanceEndResult.m_WinerDanceResult, false);
                }
                else
                {
                    LWStarPromoteData.sLeftResult = this.CreateDanceResult(gameMsg_S2C_LWStar_CommonDanceEndResult.m_LoserDanceResult, gameMsg_S2C_LWStar_CommonDanceEndResult.m_WinerDanceResult, false);
                    LWStarPromoteData.sRightResult = this.CreateDanceResult(gameMsg_S2C_LWStar_CommonDanceEndResult.m_WinerDanceResult, gameMsg_S2C_LWStar_CommonDanceEndResult.m_LoserDanceResult, true);
                }
            }
        }

        private void OnTShowPVPSingleEnd(PrideLor.Client.Network.GameMsgBase msg)
        {
            PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_TShowSingleResult gameMsg_S2C_LWStar_TShowSingleResult = msg as PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_TShowSingleResult;
            if (gameMsg_S2C_LWStar_TShowSingleResult != null)
            {
                // In the multi-avatar TShow mode, a single result does not end the promotion;
                // OnTShowPVPMultiEnd does that when the final result arrives.
                if (LWStarPromoteData.GetCurrentExamType() != PrideLor.Client.Common.ELWStarChallengeType.TShowPVPMultipleAvator)
                {
                    LWStarPromoteData.IsInPromoteEnd = true;
                }
                // The winner's role id is counted for every single result, in both modes.
                LWStarPromoteData.UpdateWinCount(gameMsg_S2C_LWStar_TShowSingleResult.m_WinerDanceResult.RoleId);
            }
        }

        private void OnTShowPVPMultiEnd(PrideLor.Client.Network.GameMsgBase msg)
        {
            // Ignored unless the current exam is the multi-avatar TShow type. IsMultipleResult
            // tells readers of the end state to show the combined result.
            if (LWStarPromoteData.GetCurrentExamType() == PrideLor.Client.Common.ELWStarChallengeType.TShowPVPMultipleAvator)
            {
                LWStarPromoteData.IsInPromoteEnd = true;
                LWStarPromoteData.IsMultipleResult = true;
            }
        }

        /// <summary>
        /// Builds one side's result from this side and the other side's data. The role name and sex
        /// are filled in from the room dancer with the same role id; if no dancer matches, the
        /// result stays as LWStarPromoteData built it.
        /// </summary>
        private PrideLor.Client.Network.LWStar.LWStarCommonDanceResult CreateDanceResult(PrideLor.Client.Network.LWStar.LWStarDanceResult danceResult, PrideLor.Client.Network.LWStar.LWStarDanceResult releatedResult, bool isWin)
        {
            PrideLor.Client.Network.LWStar.LWStarCommonDanceResult lWStarCommonDanceResult = LWStarPromoteData.CreateDanceResult(danceResult, releatedResult, isWin);
            if (lWStarCommonDanceResult != null)
            {
                RoomPlayer roomDancerById = RoomData.GetRoomDancerById(lWStarCommonDanceResult.m_nRoleId);
                if (roomDancerById != null)
                {
                    lWStarCommonDanceResult.m_strRoleName = roomDancerById.RoleName;
                    lWStarCommonDanceResult.m_nSex = (byte)roomDancerById.RoleSex;
                }
            }
            return lWStarCommonDanceResult;
        }

        private void OnStartPKNotify(PrideLor.Client.Network.GameMsgBase msg)
        {
            PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_StartPKNotify gameMsg_S2C_LWStar_StartPKNotify = msg as PrideLor.Client.Network.LWStar.GameMsg_S2C_LWStar_StartPKNotify;
            if (gameMsg_S2C_LWStar_StartPKNotify != null)
            {
                // Clears the end mark left by any earlier PK before the new round starts.
                LWStarPromoteData.IsInPromoteEnd = false;
                LWStarPromoteData.ClothPercentScore = gameMsg_S2C_LWStar_StartPKNotify.m_nClothPercentScore;
                if (gameMsg_S2C_LWStar_StartPKNotify.m_eOpponentType == EDancerType.EOpponentType_Npc)
                {
                    // An NPC opponent's role id is replaced by a fixed constant before either
                    // branch uses the opponent info.
                    gameMsg_S2C_LWStar_StartPKNotify.m_OpponentInfo.m_RoleId = 4294967295u;
                }
                // IsTShowPK was set when the start-promotion request was sent. It decides between
                // building a normal PVE room and setting up TShow round data.
                if (!LWStarPromoteData.IsTShowPK)
                {
                    if (gameMsg_S2C_LWStar_StartPKNotify.m_eOpponentType == EDancerType.EOpponentType_Npc)
                    {
                        // Uses the same next-level promote way as OnStarPromotionRes, so the room
                        // matches the challenge just started.
                        PrideLor.Client.Data.LWStar.CPromoteWay promoteWayByCharmLv = PrideLor.Client.Data.StaticData.LWStarDataMgr.GetPromoteWayByCharmLv(LWStarData.CharmLevel + 1);
                        if (promoteWayByCharmLv != null)
                        {
                            LWStarPVERoomInfo lWStarPVERoomInfo = new LWStarPVERoomInfo();
                            lWStarPVERoomInfo.m_nSongID = promoteWayByCharmLv.MusicID;
                            lWStarPVERoomInfo.m_nSceneID = promoteWayByCharmLv.SceneID;
                            lWStarPVERoomInfo.m_nMode = promoteWayByCharmLv.ModeID;
                            lWStarPVERoomInfo.m_nLevel = promoteWayByCharmLv.LevelID;
                            // The promote way's target score is used as the NPC opponent's score
                            // in the room.
                            lWStarPVERoomInfo.m_nOpponentScore = (uint)promoteWayByCharmLv.TargetScore;
                            lWStarPVERoomInfo.m_listDancer = new List<RoomPlayerInfo>();
                            lWStarPVERoomInfo.m_listDancer.Add(gameMsg_S2C_LWStar_StartPKNotify.m_FirstPlayerInfo);
                            // The opponent is flagged as boss and added after the player, so the
                            // dancer list is player first, opponent second.
                            gameMsg_S2C_LWStar_StartPKNotify.m_OpponentInfo.m_bIsBoss = true;
                            lWStarPVERoomInfo.m_listDancer.Add(gameMsg_S2C_LWStar_StartPKNotify.m_OpponentInfo);
                            // PromoteType 1 means the main player's own avatar is used, and
                            // serialization is told the reverse. PromoteType 2 is passed to the
                            // coroutine as the avatar-based PVE case.
                            LWStarPromoteData.IsUsingMainPlayer = (promoteWayByCharmLv.PromoteType == 1);
                            RoomData.SerializeLWStarPVERoom(lWStarPVERoomInfo, promoteWayByCharmLv.PromoteType != 1);
                            // Prepares the room with the promote way's scene, song, mode and
                            // level, then starts the loading coroutine that enters the match.
                            RoomData.PrepareRoom(false, lWStarPVERoomInfo.m_nSceneID, lWStarPVERoomInfo.m_nSongID, (SongMode)lWStarPVERoomInfo.m_nMode, (SongLevel)lWStarPVERoomInfo.m_nLevel, string.Empty, gameMsg_S2C_LWStar_StartPKNotify.m_stageInfo, 0);
                            MainCoroutine.mainCoroutine.StartCoroutine(this.LWStarPVEToMatch(gameMsg_S2C_LWStar_StartPKNotify.m_stageInfo, promoteWayByCharmLv.PromoteType == 2));
                        }
                        else
                        {
                            Debug.LogError("LWStarLogic.promoteWay is null");
                        }
                    }
                    else if (gameMsg_S2C_LWStar_StartPKNotify.m_eOpponentType == EDancerType.EOpponentType_Player)
                    {
                    }
                }
                else
                {
                    // The first player info is never an NPC; the opponent is an NPC when the
                    // notice says so.
                    LWStarPromoteData.InitTShowRoundData(LWStarLogic.CreateTShowPlayer(gameMsg_S2C_LWStar_StartPKNotify.m_FirstPlayerInfo, false), LWStarLogic.CreateTShowPlayer(gameMsg_S2C_LWStar_StartPKNotify.m_OpponentInfo, gameMsg_S2C_LWStar_StartPKNotify.m_eOpponentType == EDancerType.EOpponentType_Npc));
                    // Only the first round switches scenes. Later rounds reuse the scene because
                    // the flag is already set.
                    if (!LWStarPromoteData.IsInTShowScene)
                    {
                        SceneSwitchMgr.TrySwitch(new LWStarPKSceneSwitch());
                        LWStarPromoteData.IsInTShowScene = true;
                    }
                }
            }
        }

        /// <summary>
        /// Copies role id, name and the item and gene buffers. m_bIsBoy is true only when the sex
        /// byte equals Sex_Type.Male.
        /// </summary>
        private static LWStarPVPPlayerInfo CreateTShowPlayer(RoomPlayerInfo roomPlayerInfo, bool isNpc)
        {
            LWStarPVPPlayerInfo lWStarPVPPlayerInfo = new LWStarPVPPlayerInfo();
            lWStarPVPPlayerInfo.m_nRoleId = roomPlayerInfo.m_RoleId;
            lWStarPVPPlayerInfo.m_bIsBoy = (roomPlayerInfo.m_RoleSex == (byte)Sex_Type.Male);
            lWStarPVPPlayerInfo.m_strRoleName = roomPlayerInfo.m_RoleName;
            lWStarPVPPlayerInfo.m_ItemBuffer = roomPlayerInfo.m_ItemPacket;
            lWStarPVPPlayerInfo.m_GeneBuffer = roomPlayerInfo.m_GenePacket;
            lWStarPVPPlayerInfo.m_bIsNpc = isNpc;
            if (isNpc)
            {
                // Assumes sCurrentNpc was set by a successful start-promotion result before the PK
                // notice arrived.
                lWStarPVPPlayerInfo.m_strNpcPhotoName = LWStarPromoteData.sCurrentNpc.NPCHead;
            }
            return lWStarPVPPlayerInfo;
        }

        /// <summary>
        /// Each inner enumerator is stepped by hand and yields once per step. The order matters:
        /// the loading screen runs first, then room creation must finish before the UI is destroyed
        /// and players are created. The match loads only after RoomStart, and the loading UI is
        /// removed last.
        /// </summary>
        private IEnumerator LWStarPVEToMatch(byte[] stageInfo, bool isPVEAvator)
        {
            IEnumerator itor = null;
            IUnityLogic controlLogic = CommonLogicData.UnityLogic;
            MediaPlayerMgr.StopMusic();
            itor = LoadingStageMgr.Instance.ShowLoadingStage();
            while (itor.MoveNext())
            {
                yield return null;
            }
            RoomData.HasInMatch = true;
            RoomData.HasInEquip = false;
            // Waits one frame at a time until RoomData finishes creating the room, since players
            // can't be added before that.
            while (RoomData.IsCreatingRoom)
            {
                yield return null;
            }
            controlLogic.DestoryAllUI();
            itor = RoomData.CreateAllLWStarRoomPlayer(isPVEAvator);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // Stops all downloads and reports 10 percent progress before the room starts.
            WWWDownLoader.StopAll();
            LoadingMgr.RequestProgressMsg(10);
            RoomData.RoomStart();
            itor = controlLogic.LoadMatch(stageInfo);
            while (itor.MoveNext())
            {
                yield return null;
            }
            LoadingStageMgr.Instance.OnDestroyUI();
            yield break;
        }

        private IEnumerator ShowCharmValueTips(int changeValue)
        {
            // Delays the toast until the first world entry is over, so it shows after the world
            // has loaded.
            while (MainLogic.FirstEnterWorld)
            {
                yield return null;
            }
            // Only a gain shows a tip; zero or a drop in charm shows nothing.
            if (changeValue > 0)
            {
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("LWStar_GetCharmValue", new object[]
                {
                    changeValue
                }));
            }
            yield break;
        }
    }
}

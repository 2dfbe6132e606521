/*
 * Handles the client side of the catwalk show (TShow) mode by turning server replies and notices
 * into updates of the static stores CatWalkData, CatWalkBattleData, CatWalkRankData and
 * CatWalkRewardData, plus tips, windows, scene switches and follow-up requests. RegistNetMessage
 * binds each server message type to one private handler, and each handler casts the shared
 * GameMsgBase back to its concrete message. The battle handlers share the round counter, the
 * load-finished flag and the left/right group scores in CatWalkBattleData, and they match the
 * server's A/B groups to the left/right slots by group id. Battle end and sign-up send
 * GetStageInfo, and OnCatWalkGetStageInfoRes applies the reply to refresh the stage and its timer.
 */
namespace PrideLor.Client.Logic
{
    using PrideLor.Client.Common;
    using PrideLor.Client.Data.Tips;
    using PrideLor.Client.Logic;
    using PrideLor.Client.Logic.Amusement;
    using PrideLor.Client.Logic.CatWalk;
    using PrideLor.Client.Logic.Loading;
    using PrideLor.Client.Logic.MsgBox;
    using PrideLor.Client.Logic.Prefab;
    using PrideLor.Client.Logic.Reward;
    using PrideLor.Client.Logic.Scene;
    using PrideLor.Client.Logic.Tips;
    using PrideLor.Client.Network;
    using PrideLor.Client.Network.CatWalk;
    using System;
    using System.Runtime.InteropServices;
    using UnityEngine;

    public class CatWalkLogic : BaseLogic
    {
        public CatWalkLogic(PrideLor.Client.Network.NetMsgObserver netObserver) : base(netObserver)
        {
        }

        /// <summary>
        /// Factory for the logic registry: it returns a fresh instance typed as BaseLogic, bound to
        /// the given observer.
        /// </summary>
        public static BaseLogic CreateLogic(PrideLor.Client.Network.NetMsgObserver NetObserver)
        {
            return new CatWalkLogic(NetObserver);
        }

        /// <summary>
        /// The base registrations run first, then each catwalk server message type is bound to its
        /// handler. A message type with no binding here never reaches this class.
        /// </summary>
        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_EnterRes, new NetMsgProcessor(this.OnCatWalkEnter));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetStageInfoRes, new NetMsgProcessor(this.OnCatWalkGetStageInfoRes));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_RequestPeriodRewardRes, new NetMsgProcessor(this.OnCatWalkPeriodReward));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_RequestSeasonRewardRes, new NetMsgProcessor(this.OnCatWalkSeasonReward));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetRewardRes, new NetMsgProcessor(this.OnCatWalkGetRewardRes));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_SignUpRes, new NetMsgProcessor(this.OnCatWalkSignUp));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_SignedUp, new NetMsgProcessor(this.OnCatWalkCallSignedUp));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_SignUpReminder, new NetMsgProcessor(this.OnCatWalkSignUpReminder));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_EnterBackroomFail, new NetMsgProcessor(this.OnEnterBackroomFail));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetTopListRes, new NetMsgProcessor(this.OnCatWalkDanceGroupMemberRank));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetSavedClothRes, new NetMsgProcessor(this.OnGetSavedClothRes));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_SaveClothRes, new NetMsgProcessor(this.OnSaveClothRes));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyReward, new NetMsgProcessor(this.OnNotifyReward));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyRoleScore, new NetMsgProcessor(this.OnCatWalkNotifyFightScore));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyRoundScore, new NetMsgProcessor(this.OnCatWalkBattleRoundScore));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_StartRoleRound, new NetMsgProcessor(this.OnStartRoleRound));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_StartFighting, new NetMsgProcessor(this.OnCatWalkStartFighting));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyEnterBackroom, new NetMsgProcessor(this.OnCatWalkNotifyEnterBackroom));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_EndFighting, new NetMsgProcessor(this.OnCatWalkEndFighting));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_RequestFightDataRes, new NetMsgProcessor(this.OnCatWalkRequestFightDataRes));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_LoadingTimeout, new NetMsgProcessor(this.OnCatWalkLoadingTimeout));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetRankListRes, new NetMsgProcessor(this.OnCatWalkGetRankInfos));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyFightEnd, new NetMsgProcessor(this.OnCatWalkBattleEndResult));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetPhotoInfoRes, new NetMsgProcessor(this.OnCatWalkPhotoScene));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_DianzanResult, new NetMsgProcessor(this.OnPraiseResult));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_CallDianzanResult, new NetMsgProcessor(this.OnCallPraiseResult));
        }

        /// <summary>
        /// Marks the round as fully loaded only when the server's current round equals the locally
        /// counted RoundCount. OnCatWalkRequestFightDataRes clears the same flag, so it flips back
        /// to true only once a matching round start arrives.
        /// </summary>
        private void OnStartRoleRound(GameMsgBase Msg)
        {
            GameMsg_S2C_TShow_StartRoleRound round = Msg as GameMsg_S2C_TShow_StartRoleRound;
            if ((round != null) && (round.m_nCurrentRound == CatWalkBattleData.RoundCount))
            {
                CatWalkBattleData.IsAllPlayerLoadFinish = true;
            }
        }

        /// <summary>
        /// The stage and fighting flag are set and the PK runtime is built from the message before
        /// the scene switch is requested, so the new scene starts from up-to-date battle data.
        /// </summary>
        private void OnCatWalkStartFighting(GameMsgBase msg)
        {
            GameMsg_S2C_TShow_StartFighting fighting = msg as GameMsg_S2C_TShow_StartFighting;
            CatWalkData.TimeStage = CatWalkTimeStage.PKing;
            CatWalkData.IsFighting = true;
            CatWalkBattleData.InitCatWalkRuntimePK(fighting);
            // The switch first runs AmusementData.QuitCatWalkAmusementRoom as its coroutine, using
            // the quit target carried in RoomQuitInfo.
            SceneSwitchMgr.TrySwitch(new CallbackReturn<System.Collections.IEnumerator, object>(AmusementData.QuitCatWalkAmusementRoom), new RoomQuitInfo { 
                m_nQuitTo = 8
            });
        }

        /// <summary>
        /// Stores one role's score for the given round in CatWalkBattleData. The direct cast throws
        /// on a message of another type, and the null check only covers a null message.
        /// </summary>
        private void OnCatWalkNotifyFightScore(GameMsgBase msg)
        {
            GameMsg_S2C_TShow_NotifyRoleScore score = (GameMsg_S2C_TShow_NotifyRoleScore) msg;
            if (score != null)
            {
                CatWalkBattleData.SerializeFightScore(score.m_nCurrentRound, score.m_RoleScore);
            }
        }

        /// <summary>
        /// Counts a round win once per round: the notice applies only when its round is exactly
        /// RoundCount + 1. For example, with RoundCount 2 a notice for round 3 adds a point and
        /// moves RoundCount to 3. A repeat of round 3 then fails the check and is ignored.
        /// </summary>
        private void OnCatWalkBattleRoundScore(GameMsgBase msg)
        {
            GameMsg_S2C_TShow_NotifyRoundScore score = msg as GameMsg_S2C_TShow_NotifyRoundScore;
            if (CatWalkBattleData.RoundCount + 1 == score.m_nCurrentRound)
            {
                CatWalkBattleGroupInfo leftDanceGroupInfo = CatWalkBattleData.LeftDanceGroupInfo;
                CatWalkBattleGroupInfo rightDanceGroupInfo = CatWalkBattleData.RightDanceGroupInfo;
                // Only the left group's id is compared, so any other winner id, including one
                // matching neither group, adds the point to the right group.
                if (score.m_nWinGroupID == CatWalkBattleData.LeftDanceGroupInfo.m_nID)
                {
                    leftDanceGroupInfo.m_nCurRoundScore++;
                }
                else
                {
                    rightDanceGroupInfo.m_nCurRoundScore++;
                }
                CatWalkBattleData.RoundCount++;
            }
        }

        /// <summary>
        /// Handles the entry reply. It sets the unclaimed reward count, converts the server stage
        /// to a client stage, stores the season, period, title, sign-up and fight limits, and then
        /// opens the catwalk main scene.
        /// </summary>
        private void OnCatWalkEnter(GameMsgBase msg)
        {
            GameMsg_S2C_TShow_EnterRes enterRes = (GameMsg_S2C_TShow_EnterRes) msg;
            CatWalkRewardData.SetNoReceiveRewardCount(enterRes.m_nNoReceiveRewardCount);
            CatWalkTimeStage timeStage = CatWalkData.ChangeServerStageToClientStage(enterRes.m_eStage, enterRes.m_isFighting);
            CatWalkData.InitCatWalkInfo(enterRes.m_nNextStageTime, enterRes.m_nNow, enterRes.m_nSeasonID, enterRes.m_nPeriod, timeStage, enterRes.m_strTitle, enterRes.m_nClothAttrType, enterRes.m_nSignUpResA, enterRes.m_nSignUpResB, enterRes.m_nSignUpResC, enterRes.m_isAlreadySignUp, enterRes.m_nMaxFightingNum);
            // The server's fighting flag is used only during backstage photo or PK. In every other
            // stage IsFighting is forced to true.
            if ((timeStage == CatWalkTimeStage.BackstagePhoto) || (timeStage == CatWalkTimeStage.PKing))
            {
                CatWalkData.IsFighting = enterRes.m_isFighting;
            }
            else
            {
                CatWalkData.IsFighting = true;
            }
            // The loading limit and the praise allowance are stored before the scene switch, so
            // the main scene can read them when it opens.
            CatWalkData.MaxLoadingTime = enterRes.m_nMaxLoadingTime;
            CatWalkData.TShowPraiseData = enterRes.m_TShowPraiseInfo;
            SceneSwitchMgr.TrySwitch(new CatWalkMainSceneSwitch());
        }

        /// <summary>
        /// Stores this player's group rank and the total, attaches every returned group under its
        /// own rank, then pads with null entries until at least three rows exist.
        /// </summary>
        private void OnCatWalkGetRankInfos(GameMsgBase msg)
        {
            GameMsg_S2C_TShow_GetRankListRes rankListRes = msg as GameMsg_S2C_TShow_GetRankListRes;
            if (rankListRes != null)
            {
                int count = 0;
                // lastRank starts at 1 so an empty list pads ranks 1, 2 and 3. With one returned
                // entry at rank 1, count is 1 and the padding attaches ranks 2 and 3.
                uint lastRank = 1;
                CatWalkRankData.SelfGroupRank = rankListRes.m_nMyRank;
                CatWalkRankData.MaxRankCount = rankListRes.m_nTotalCount;
                if (rankListRes.m_listGroupInfo != null)
                {
                    while (count < rankListRes.m_listGroupInfo.Count)
                    {
                        CatWalkRankData.AttachRankInfo(rankListRes.m_listGroupInfo[count].m_nRank, rankListRes.m_listGroupInfo[count]);
                        lastRank = rankListRes.m_listGroupInfo[count].m_nRank;
                        count++;
                    }
                }
                // Each filler is keyed at lastRank plus the running index, and none is added once
                // three or more entries have been attached.
                while (count < 3)
                {
                    CatWalkRankData.AttachRankInfo(lastRank + (uint) count, null);
                    count++;
                }
            }
        }

        /// <summary>
        /// After a battle ends, the cached reward info is dropped and fighting is cleared before
        /// the stage is requested. OnCatWalkGetStageInfoRes then maps the new stage with IsFighting
        /// already false.
        /// </summary>
        private void OnCatWalkBattleEndResult(GameMsgBase msg)
        {
            CatWalkRewardData.ReleaseRewardInfo();
            CatWalkData.IsFighting = false;
            GameMsg_C2S_TShow_GetStageInfo stageInfo = new GameMsg_C2S_TShow_GetStageInfo();
            NetworkMgr.SendMsg(stageInfo);
        }

        /// <summary>
        /// Replaces the period reward list, which OnCatWalkGetRewardRes later searches by log id.
        /// </summary>
        private void OnCatWalkPeriodReward(GameMsgBase msg)
        {
            GameMsg_S2C_TShow_RequestPeriodRewardRes rewardRes = msg as GameMsg_S2C_TShow_RequestPeriodRewardRes;
            if (rewardRes != null)
            {
                CatWalkRewardData.SetRewardList(rewardRes.m_listRewards);
            }
        }

        /// <summary>
        /// Replaces the season reward list with the server's list. A message of another type is
        /// ignored.
        /// </summary>
        private void OnCatWalkSeasonReward(GameMsgBase msg)
        {
            GameMsg_S2C_TShow_RequestSeasonRewardRes rewardRes = msg as GameMsg_S2C_TShow_RequestSeasonRewardRes;
            if (rewardRes != null)
            {
                CatWalkRewardData.SetSeasonRewardList(rewardRes.m_listRewards);
            }
        }

        /// <summary>
        /// On success, looks up the claimed reward by log id, shows it in the reward window and
        /// marks it finished. Any other result shows an error tip.
        /// </summary>
        private void OnCatWalkGetRewardRes(GameMsgBase msg)
        {
            GameMsg_S2C_TShow_GetRewardRes rewardRes = msg as GameMsg_S2C_TShow_GetRewardRes;
            if (rewardRes != null)
            {
                if (rewardRes.m_eResult == 0)
                {
                    RewardItem rewardInfo = CatWalkRewardData.GetRewardInfo(rewardRes.m_strLogID);
                    if (rewardInfo != null)
                    {
                        RewardWndParam param = new RewardWndParam();
                        param.m_type = RewardWndType.CatWalkReward;
                        param.SetReward(rewardInfo.m_ListRewardItems);
                        // Gold coins and bound money are added as two separate money lines, each
                        // cast to uint.
                        param.AddMoney(Money_Type.GoldCoin, (uint) rewardInfo.m_nMoney);
                        param.AddMoney(Money_Type.MBbind, (uint) rewardInfo.m_nBindMoney);
                        CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_reward, param);
                        // The reward is marked finished only after the window is requested, and
                        // only when the log id matched a cached reward.
                        CatWalkRewardData.SetRewardHasFinish(rewardRes.m_strLogID);
                    }
                    else
                    {
                        Debug.LogError("MainLogic OnCatWalkGetRewardRes, RewardItem can not be null.");
                    }
                }
                else
                {
                    // The error tip key comes from the result's enum name. Its second
                    // underscore-separated part is appended to "TShowErrorCode_", so a result
                    // named A_B_C looks up "TShowErrorCode_B".
                    string text = rewardRes.m_eResult.ToString();
                    char[] separator = new char[] { '_' };
                    string[] message = text.Split(separator);
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("TShowErrorCode_" + message[1]), null);
                }
            }
        }

        /// <summary>
        /// Confirms the sign-up, sets HasSignUp, and requests the stage info. Unlike
        /// OnCatWalkSignUp, it also starts the wait indicator until the GetStageInfoRes reply
        /// arrives.
        /// </summary>
        private void OnCatWalkCallSignedUp(GameMsgBase msg)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("CatWalkSignedUp"), null);
            CatWalkData.HasSignUp = true;
            GameMsg_C2S_TShow_GetStageInfo stageInfo = new GameMsg_C2S_TShow_GetStageInfo();
            NetworkMgr.SendMsg(stageInfo);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_TShow_GetStageInfoRes);
        }

        /// <summary>
        /// Hands the top-list reply straight to the member rank window as its parameter, without a
        /// null check.
        /// </summary>
        private void OnCatWalkDanceGroupMemberRank(GameMsgBase msg)
        {
            GameMSG_S2C_TShow_GetTopListRes res = msg as GameMSG_S2C_TShow_GetTopListRes;
            CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_catwalkamuserank, res);
        }

        /// <summary>
        /// Two cases: while the player is still waiting to join, the end of the fight tears down
        /// the catwalk scene. Otherwise it records the final result into the existing battle data.
        /// </summary>
        private void OnCatWalkEndFighting(GameMsgBase msg)
        {
            if (CatWalkBattleData.IsInJoinWaitting)
            {
                ICatWalkScene curScene = null;
                if (CommonLogicData.CurrentSceneBehaviour != null)
                {
                    curScene = CommonLogicData.CurrentSceneBehaviour.CurScene as ICatWalkScene;
                    if (curScene != null)
                    {
                        curScene.OnReleaseScene();
                        // HasResult is read twice before ReleaseCatWalkBattleData runs. With no
                        // result, the client sends the exit message and returns to the main scene.
                        // With a result, it asks to enter the backroom.
                        if (!CatWalkBattleData.HasResult)
                        {
                            GameMsg_S2C_TShow_ExitFighting exit = new GameMsg_S2C_TShow_ExitFighting();
                            NetworkMgr.SendMsg(exit);
                        }
                        if (CatWalkBattleData.HasResult)
                        {
                            GameMsg_C2S_TShow_EnterBackroom enter = new GameMsg_C2S_TShow_EnterBackroom();
                            NetworkMgr.SendMsg(enter);
                        }
                        else
                        {
                            SceneSwitchMgr.TrySwitch(new CatWalkMainSceneSwitch());
                        }
                        // The battle data and the stage tempo info are released only after the
                        // scene has been released and the next step chosen.
                        CatWalkBattleData.ReleaseCatWalkBattleData();
                        InstanceBase<CatWalkStageTempoModeManage>.Instance.ReleaseCatWalkStageInfo();
                    }
                    else
                    {
                        Debug.LogError("MainLogic OnCatWalkEndFighting, catwalkScene can not be null.");
                    }
                }
                else
                {
                    Debug.LogError("MainLogic OnCatWalkEndFighting, CSceneBehaviour.Current can not be null.");
                }
            }
            else
            {
                GameMsg_S2C_TShow_EndFighting endfighting = msg as GameMsg_S2C_TShow_EndFighting;
                if (endfighting != null)
                {
                    // Group A wins only with strictly more round wins than B, so a tie such as 2
                    // to 2 records group B as the winner.
                    if (endfighting.m_nGroupAWinCount > endfighting.m_nGroupBWinCount)
                    {
                        CatWalkBattleData.SetWinGroupID(endfighting.m_nGroupAID);
                    }
                    else
                    {
                        CatWalkBattleData.SetWinGroupID(endfighting.m_nGroupBID);
                    }
                    // The left slot takes A's count when its id equals group A's id. Otherwise the
                    // counts are swapped, so each side shows its own group's wins.
                    if (CatWalkBattleData.LeftDanceGroupInfo.m_nID == endfighting.m_nGroupAID)
                    {
                        CatWalkBattleData.LeftDanceGroupInfo.m_nCurRoundScore = endfighting.m_nGroupAWinCount;
                        CatWalkBattleData.RightDanceGroupInfo.m_nCurRoundScore = endfighting.m_nGroupBWinCount;
                    }
                    else
                    {
                        CatWalkBattleData.LeftDanceGroupInfo.m_nCurRoundScore = endfighting.m_nGroupBWinCount;
                        CatWalkBattleData.RightDanceGroupInfo.m_nCurRoundScore = endfighting.m_nGroupAWinCount;
                    }
                }
            }
        }

        /// <summary>
        /// Restores the battle state from the server snapshot: group win counts and the current
        /// round's players are matched to the left/right slots by group A's id.
        /// </summary>
        private void OnCatWalkRequestFightDataRes(GameMsgBase msg)
        {
            Debug.Log("===MainLogic OnCatWalkRequestFightDataRes===");
            GameMsg_S2C_TShow_RequestFightDataRes res = msg as GameMsg_S2C_TShow_RequestFightDataRes;
            if (res != null)
            {
                CatWalkBattleGroupInfo leftInfo = CatWalkBattleData.LeftDanceGroupInfo;
                CatWalkBattleGroupInfo rightInfo = CatWalkBattleData.RightDanceGroupInfo;
                if (res.m_nGroupAID == leftInfo.m_nID)
                {
                    leftInfo.m_nCurRoundScore = res.m_nGroupAWinCount;
                    rightInfo.m_nCurRoundScore = res.m_nGroupBWinCount;
                    // The player infos are passed in left, right order, so A's players go first
                    // when A is the left group and B's players go first otherwise.
                    CatWalkBattleData.InitRoundInfo(res.m_nCurrentRound, res.m_PlayerInfoA, res.m_PlayerInfoB);
                }
                else
                {
                    leftInfo.m_nCurRoundScore = res.m_nGroupBWinCount;
                    rightInfo.m_nCurRoundScore = res.m_nGroupAWinCount;
                    CatWalkBattleData.InitRoundInfo(res.m_nCurrentRound, res.m_PlayerInfoB, res.m_PlayerInfoA);
                }
                // The play-off flag is stored, and the load-finished flag is reset so
                // OnStartRoleRound must confirm the round again.
                CatWalkBattleData.IsAddRound = res.m_bPlayOff;
                CatWalkBattleData.IsAllPlayerLoadFinish = false;
            }
        }

        /// <summary>
        /// Reacts only when the timed-out role is the local player. The teardown matches the
        /// join-waiting branch of OnCatWalkEndFighting: release the scene, exit or enter the
        /// backroom depending on HasResult, then clear the battle and tempo data.
        /// </summary>
        private void OnCatWalkLoadingTimeout(GameMsgBase msg)
        {
            GameMsg_S2C_TShow_LoadingTimeout timeout = msg as GameMsg_S2C_TShow_LoadingTimeout;
            if ((timeout != null) && (timeout.m_nRoleID == CommonLogicData.MainPlayerID))
            {
                ICatWalkScene curScene = null;
                if (CommonLogicData.CurrentSceneBehaviour != null)
                {
                    curScene = CommonLogicData.CurrentSceneBehaviour.CurScene as ICatWalkScene;
                    if (curScene != null)
                    {
                        curScene.OnReleaseScene();
                        if (!CatWalkBattleData.HasResult)
                        {
                            GameMsg_S2C_TShow_ExitFighting exit = new GameMsg_S2C_TShow_ExitFighting();
                            NetworkMgr.SendMsg(exit);
                        }
                        if (CatWalkBattleData.HasResult)
                        {
                            GameMsg_C2S_TShow_EnterBackroom enter = new GameMsg_C2S_TShow_EnterBackroom();
                            NetworkMgr.SendMsg(enter);
                        }
                        else
                        {
                            SceneSwitchMgr.TrySwitch(new CatWalkMainSceneSwitch());
                        }
                        CatWalkBattleData.ReleaseCatWalkBattleData();
                        InstanceBase<CatWalkStageTempoModeManage>.Instance.ReleaseCatWalkStageInfo();
                    }
                    else
                    {
                        Debug.LogError("MainLogic OnCatWalkLoadingTimeout, catwalkScene can not be null.");
                    }
                }
                else
                {
                    Debug.LogError("MainLogic OnCatWalkLoadingTimeout, CSceneBehaviour.Current can not be null.");
                }
            }
        }

        /// <summary>
        /// The stage becomes BackstageNormal before the message is checked, so a message of another
        /// type still changes the stage but shows no tip.
        /// </summary>
        private void OnCatWalkNotifyEnterBackroom(GameMsgBase msg)
        {
            CatWalkData.TimeStage = CatWalkTimeStage.BackstageNormal;
            GameMsg_S2C_TShow_NotifyEnterBackroom res = msg as GameMsg_S2C_TShow_NotifyEnterBackroom;
            if (res != null)
            {
                if (CommonLogicData.CurrentSceneBehaviour != null)
                {
                    // A player already in a catwalk amusement scene gets the in-room tip and
                    // returns early. Anyone else is told that the show will begin.
                    IAmusementScene curSceneLogic = CommonLogicData.CurrentSceneBehaviour.CurScene as IAmusementScene;
                    if ((curSceneLogic != null) && curSceneLogic.IsCatWalk)
                    {
                        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("CatWalkAmuse_InRoom"), null);
                        return;
                    }
                }
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("CatWalkAmuse_WillBegin"), null);
            }
        }

        /// <summary>
        /// Starts the photo scene from the reply. The reply is handed to CatWalkPhotoSwitch
        /// unchecked.
        /// </summary>
        private void OnCatWalkPhotoScene(GameMsgBase msg)
        {
            GameMsg_S2C_TShow_GetPhotoInfoRes res = msg as GameMsg_S2C_TShow_GetPhotoInfoRes;
            CatWalkPhotoSwitch gtchange = new CatWalkPhotoSwitch(res);
            SceneSwitchMgr.TrySwitch(gtchange);
        }

        /// <summary>
        /// On success, shows a tip keyed by the result's enum name, sets HasSignUp and requests the
        /// stage info, without the wait indicator. On failure, builds the "TShowErrorCode_" key the
        /// same way as OnCatWalkGetRewardRes.
        /// </summary>
        private void OnCatWalkSignUp(GameMsgBase msg)
        {
            GameMsg_S2C_TShow_SignUpRes res = msg as GameMsg_S2C_TShow_SignUpRes;
            if (res != null)
            {
                if (res.m_eResult == 0)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(res.m_eResult.ToString()), null);
                    CatWalkData.HasSignUp = true;
                    GameMsg_C2S_TShow_GetStageInfo geti = new GameMsg_C2S_TShow_GetStageInfo();
                    NetworkMgr.SendMsg(geti);
                }
                else
                {
                    string text = res.m_eResult.ToString();
                    char[] separator = new char[] { '_' };
                    string[] message = text.Split(separator);
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("TShowErrorCode_" + message[1]), null);
                }
            }
        }

        /// <summary>
        /// Queues the server's reminder text as a notify message that targets the catwalk main
        /// window, and resets the unclaimed reward count to 0.
        /// </summary>
        private void OnCatWalkSignUpReminder(GameMsgBase msg)
        {
            GameMsg_S2C_TShow_SignUpReminder reminder = msg as GameMsg_S2C_TShow_SignUpReminder;
            MsgBoxData.AddMsg(MsgBoxInfoType.Notify, UIFlag.ui_catwalkmain, null, reminder.m_strReminder);
            CatWalkRewardData.SetNoReceiveRewardCount(0);
        }

        /// <summary>
        /// Shows the failure tip keyed by the result's enum name. If the photo window is open,
        /// pressing OK calls CatWalkMsgSender.SendRequestTShow. Otherwise the box has no callback.
        /// </summary>
        private void OnEnterBackroomFail(GameMsgBase msg)
        {
            GameMsg_S2C_TShow_EnterBackroomFail fail = msg as GameMsg_S2C_TShow_EnterBackroomFail;
            if (fail != null)
            {
                CallBKNoData callback = null;
                if (CommonLogicData.UnityLogic.IsUIShowing(UIFlag.ui_catwalkphoto))
                {
                    callback = new CallBKNoData(CatWalkMsgSender.SendRequestTShow);
                }
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(fail.m_eResult.ToString()), callback);
            }
        }

        /// <summary>
        /// Replaces the stored saved-outfit dictionary with the server's copy.
        /// </summary>
        private void OnGetSavedClothRes(GameMsgBase Msg)
        {
            GameMsg_S2C_TShow_GetSavedClothRes res = Msg as GameMsg_S2C_TShow_GetSavedClothRes;
            if (res != null)
            {
                CatWalkData.SavedClothGroup = res.m_ClothDic;
            }
        }

        /// <summary>
        /// A result of 0 stores the new outfit dictionary and shows the "CatWalkSaveCloth_0" toast.
        /// Any other code, such as 3, shows "CatWalkSaveCloth_3" in an OK box and leaves the stored
        /// outfits unchanged.
        /// </summary>
        private void OnSaveClothRes(GameMsgBase Msg)
        {
            GameMsg_S2C_TShow_SaveClothRes res = Msg as GameMsg_S2C_TShow_SaveClothRes;
            if (res != null)
            {
                if (res.m_nRes == 0)
                {
                    CatWalkData.SavedClothGroup = res.m_ClothDic;
                    DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("CatWalkSaveCloth_" + res.m_nRes));
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("CatWalkSaveCloth_" + res.m_nRes), null);
                }
            }
        }

        /// <summary>
        /// Lets CatWalkRewardData react to the new-reward notice. The message carries no fields
        /// that this handler reads.
        /// </summary>
        private void OnNotifyReward(GameMsgBase Msg)
        {
            GameMsg_S2C_TShow_NotifyReward reward = Msg as GameMsg_S2C_TShow_NotifyReward;
            if (reward != null)
            {
                CatWalkRewardData.NotifyReward();
            }
        }

        /// <summary>
        /// Applies a stage refresh. The None and SigningUp stages clear the unclaimed reward count
        /// before the period is checked.
        /// </summary>
        private void OnCatWalkGetStageInfoRes(GameMsgBase msg)
        {
            GameMsg_S2C_TShow_GetStageInfoRes res = msg as GameMsg_S2C_TShow_GetStageInfoRes;
            if (res != null)
            {
                switch (res.m_eStage)
                {
                    case ETShowStage.ETShowStage_None:
                    case ETShowStage.ETShowStage_SigningUp:
                        CatWalkRewardData.SetNoReceiveRewardCount(0);
                        break;
                }
                // A reply for the current period is mapped with the stored IsFighting flag and
                // updates the stage and its timer. Period 0 resets to None with zero times. A
                // reply for any other period changes nothing but the reward count above.
                if (res.m_nPeriod == CatWalkData.Period)
                {
                    CatWalkTimeStage stage = CatWalkData.ChangeServerStageToClientStage(res.m_eStage, CatWalkData.IsFighting);
                    CatWalkData.UpdateCatWalkStage(stage, res.m_nNextStageTime, res.m_nNow);
                }
                else if (res.m_nPeriod == 0)
                {
                    CatWalkData.UpdateCatWalkStage(CatWalkTimeStage.None, 0, 0);
                }
            }
        }

        /// <summary>
        /// Praise results are handled only while in the PK room. A failed result, with a nonzero
        /// Error, changes nothing.
        /// </summary>
        private void OnPraiseResult(GameMsgBase msg)
        {
            if (!CatWalkBattleData.IsInPKRoom())
            {
                return;
            }
            GameMsg_S2C_TShow_PraiseResult gtMsg = msg as GameMsg_S2C_TShow_PraiseResult;
            if (gtMsg != null)
            {
                if (gtMsg.Error == 0)
                {
                    // Only the local player's own praise records the time in seconds and uses up
                    // one of the remaining praise count.
                    if (gtMsg.PraiseRoleId == CommonLogicData.MainPlayerID)
                    {
                        CatWalkBattleData.LastPraiseTime = CommonFunc.ConvertDateTimeToSecond(DateTime.Now);
                        CatWalkData.TShowPraiseData.m_nMaxPraiseCount--;
                    }
                    CatWalkBattlePlayerInfo gtPlayerData = null;
                    // The praised role must be one of the two players currently on stage. Its
                    // praise score grows by the configured per-praise amount, and a role matching
                    // neither player is only logged.
                    if (CatWalkBattleData.LeftPlayerID == gtMsg.BePraiseRoleId)
                    {
                        gtPlayerData = CatWalkBattleData.LeftPlayerInfo;
                    }
                    else if (CatWalkBattleData.RightPlayerID == gtMsg.BePraiseRoleId)
                    {
                        gtPlayerData = CatWalkBattleData.RightPlayerInfo;
                    }
                    else
                    {
                        Debug.LogWarning("CatWalkLogic OnPraiseResult, Out Round Time, Other Player Running Now");
                    }
                    if (gtPlayerData != null)
                    {
                        gtPlayerData.m_nPraiseScore += (uint)(CatWalkData.TShowPraiseData.m_nPraiseScore);
                    }
                    else
                    {
                        Debug.LogError(string.Format("CatWalkLogic OnPraiseResult, gtPlayerData can not be null. msg:{0},Left:{1},Right{2}", new object[] { gtMsg.BePraiseRoleId, CatWalkBattleData.LeftPlayerID, CatWalkBattleData.RightPlayerID }));
                    }
                }
            }
            else
            {
                Debug.LogError("CatWalkLogic OnPraiseResult, gtMsg can not be null.");
            }
        }

        /// <summary>
        /// Mirrors OnPraiseResult for call-praise. A successful call made by the local player
        /// records its time in seconds and lowers the remaining call-praise count by one. Calls
        /// made by other roles, or failed calls, change nothing.
        /// </summary>
        private void OnCallPraiseResult(GameMsgBase msg)
        {
            GameMsg_S2C_TShow_CallPraiseResult callRes = msg as GameMsg_S2C_TShow_CallPraiseResult;
            if ((callRes != null) && (callRes.Error == 0))
            {
                if (callRes.CallPraiseRoleId == CommonLogicData.MainPlayerID)
                {
                    CatWalkBattleData.LastCallPraiseTime = CommonFunc.ConvertDateTimeToSecond(DateTime.Now);
                    CatWalkData.TShowPraiseData.m_nMaxCallPraiseCount--;
                }
            }
        }
    }
}

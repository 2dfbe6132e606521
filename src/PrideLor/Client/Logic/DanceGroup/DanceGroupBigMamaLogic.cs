/*
 * Client-side handling of the dance-group BigMama activity: server messages update the static
 * DanceGroupBigMamaData, show tips or reward windows, and can start a match. Nothing is received
 * until RegistNetMessage has been called on an instance. A successful fight response fills
 * RoomData and then runs BigMamaToMatch as a coroutine. That coroutine steps in a fixed order
 * through the loading screen, UI and BigMama player teardown, room player creation and match
 * loading. Child model replies are acted on only for the main player's child while a BigMama
 * player exists.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.DanceGroup
{
    public class DanceGroupBigMamaLogic : BaseLogic
    {
        public DanceGroupBigMamaLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {

        }

        public override void RegistNetMessage()
        {
            // The base call keeps the base class's own message registrations in place alongside
            // these.
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncBigMamaConfig, OnGetBigMamaConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncBigMamaStageInfo, OnGetBigMamaStageInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeBigMamaState, OnGetBigMamaState);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BigMamaIntroduce, OnGetBigMamaRule);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestFightBigMamaRes, OnGetStartFightBigMama);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestGetBigMamaRewardRes, OnGetBigMamaReward);
            // The child reply is routed to CreatModelByAttr, which ignores replies that are not
            // for the main player.
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetChildByParentIDRes, CreatModelByAttr);
        }

        public static DanceGroupBigMamaLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new DanceGroupBigMamaLogic(netObserver);
        }
        
        #region net msg get

        private void OnGetBigMamaConfig(GameMsgBase msg)
        {
            GameMsg_S2C_SyncBigMamaConfig newMsg = msg as GameMsg_S2C_SyncBigMamaConfig;
            if (newMsg != null)
            {
                // The state is stored first; beater, name and reward fields are passed on only
                // when the state is Success.
                DanceGroupBigMamaData.NoticeBigMamaState(newMsg.m_nCurState);

                if (newMsg.m_nCurState == (byte)BigMamaState.Success)
                {
                    DanceGroupBigMamaData.SyncBigMamaSuccessInfo(newMsg.m_nBeaterType, newMsg.m_strRoleName, newMsg.m_nRewardState);
                }
            }
        }

        private void OnGetBigMamaStageInfo(GameMsgBase msg)
        {
            GameMsg_S2C_SyncBigMamaStageInfo newMsg = msg as GameMsg_S2C_SyncBigMamaStageInfo;
            if (newMsg != null)
            {
                // When every stage is lost, the activity is treated as won, so the stage fields
                // are not used.
                if (newMsg.m_bBigMamaAllLose)
                {
                    // Reward becomes HasReward only if the local state was still InProgress;
                    // otherwise the stored reward state is kept, so an AlreadyGet value is not
                    // reset.
                    if (DanceGroupBigMamaData.m_nCurActivityState == (byte)BigMamaState.InProgress)
                    {
                        DanceGroupBigMamaData.m_nRewardState = (byte)BigMamaRewardState.HasReward;
                    }

                    DanceGroupBigMamaData.NoticeBigMamaState((byte)BigMamaState.Success);
                    // The reward state passed here is the stored one, possibly just updated above.
                    DanceGroupBigMamaData.SyncBigMamaSuccessInfo(newMsg.m_nBeaterType, newMsg.m_strRoleName, DanceGroupBigMamaData.m_nRewardState);
                }
                else
                {
                    // When the activity is still running, only the round, mode and target score
                    // are refreshed.
                    DanceGroupBigMamaData.SyncBigMamaStageInfo(newMsg.m_nCurRound, newMsg.m_nCurMode, newMsg.m_nTargetScore);
                }
            }
        }

        private void OnGetBigMamaState(GameMsgBase msg)
        {
            GameMsg_S2C_NoticeBigMamaState newMsg = msg as GameMsg_S2C_NoticeBigMamaState;
            if (newMsg != null)
            {
                DanceGroupBigMamaData.NoticeBigMamaState(newMsg.m_nState);
            }
        }

        private void OnGetBigMamaRule(GameMsgBase msg)
        {
            GameMsg_S2C_BigMamaIntroduce newMsg = msg as GameMsg_S2C_BigMamaIntroduce;
            if (newMsg != null)
            {
                // The rule text is stored as received, replacing any earlier text.
                DanceGroupBigMamaData.m_strRule = newMsg.m_strRule;
            }
        }


        private void OnGetStartFightBigMama(GameMsgBase msg)
        {
            GameMsg_S2C_RequestFightBigMamaRes newMsg = msg as GameMsg_S2C_RequestFightBigMamaRes;
            if (newMsg != null)
            {
                if (newMsg.m_nErrorType == (int)BigMamaStartErrorType.Success)
                {
                    // The win flag is cleared before the new stage so a previous win does not
                    // carry over.
                    DanceGroupBigMamaData.m_bCurStageWin = false;

                    RoomData.SerializeBigMamaRoom(newMsg.m_RoomInfo);
                    // The room is prepared from the same room info, with the check key and stage
                    // bytes taken from the response.
                    RoomData.PrepareRoom(false, newMsg.m_RoomInfo.m_nSceneID, newMsg.m_RoomInfo.m_nSongID, (SongMode)newMsg.m_RoomInfo.m_nMode, (SongLevel)newMsg.m_RoomInfo.m_nLevel, newMsg.m_strCheckKey, newMsg.m_szStage, 0);

                    // The match load runs across frames through the MainCoroutine object's
                    // StartCoroutine.
                    MainCoroutine.mainCoroutine.StartCoroutine(BigMamaToMatch(newMsg.m_szStage));
                }
                else
                {
                    // The tip key is built from the error code; for example, error 3 gives
                    // "BigMama_StartFightRes_3".
                    string tips = SystemTips.GetTipsContent("BigMama_StartFightRes_" + newMsg.m_nErrorType.ToString());
                    TipsBoxMgr.ShowOKTipsBox(tips, null);
                }
            }
        }

        private void OnGetBigMamaReward(GameMsgBase msg)
        {
            GameMsg_S2C_RequestGetBigMamaRewardRes newMsg = msg as GameMsg_S2C_RequestGetBigMamaRewardRes;
            if (newMsg != null)
            {
                if (newMsg.m_nErrorType == (int)BigMamaRewardErrorType.Success)
                {
                    // A guide reward sets only the guide flag; a normal reward marks the stage
                    // reward as already taken.
                    if (!newMsg.m_bIsGuideReward)
                    {
                        DanceGroupBigMamaData.m_nRewardState = (byte)BigMamaRewardState.AlreadyGet;
                    }
                    else
                    {
                        DanceGroupBigMamaData.m_bGetGuideReward = true;
                    }

                    // Contribution is added to the reward list only when it is positive, so zero
                    // shows no entry.
                    if (newMsg.m_nContribution > 0)
                    {
                        newMsg.m_RewardInfo.AddNumericalReward(ItemNumerical_Type.Contribution, (int)newMsg.m_nContribution);
                    }

                    string title = SystemTips.GetTipsContent("RewardWithVip_Title");
                    string content = null;
                    // The guide text is used only when this is a guide reward and the guide was
                    // skipped; every other success uses the general reward text.
                    if (newMsg.m_bIsGuideReward && DanceGroupBigMamaData.m_bSkipGuide)
                    {
                        content = SystemTips.GetTipsContent("BigMama_GuideReward");
                    }
                    else
                    {
                        content = SystemTips.GetTipsContent("RewardWithVip_Content");
                    }
                    byte rewardType = (byte)GetRewardFrom.BigMamaReward;
                    RewardWithVipWndParam param = new RewardWithVipWndParam(title, content, rewardType);
                    param.m_ListRewards.Add(newMsg.m_RewardInfo);

                    IUnityLogic logic = CommonLogicData.UnityLogic;
                    // The window receives one reward entry, which includes any contribution added
                    // above.
                    logic.ShowUISync(UIFlag.ui_rewardwithvip, param);
                }
                else
                {
                    string tips = SystemTips.GetTipsContent("BigMama_GetRewardRes_" + newMsg.m_nErrorType.ToString());
                    TipsBoxMgr.ShowOKTipsBox(tips, null);
                }
            }
        }

        private void CreatModelByAttr(GameMsgBase Msg)
        {
            GameMsg_S2C_GetChildByParentIDRes newMsg = Msg as GameMsg_S2C_GetChildByParentIDRes;
            if (newMsg != null)
            {
                // Replies without child info, or for a different player, are ignored.
                if (newMsg.m_GetChildInfo != null && newMsg.m_GetChildInfo.BringOutID == CommonLogicData.MainPlayerID)
                {
                    PlayerBase player = DanceGroupBigMamaData.m_MainPlayer;
                    if (player != null)
                    {
                        // With no BigMama player, the child model is not created.
                        CommonLogicData.UnityLogic.CreatChildByMsg(newMsg.m_GetChildInfo, player, GameLayer.Player, ChildStageState.Amusement, true, false);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Each nested enumerator is stepped by hand with MoveNext, yielding null once per step, so
        /// each step takes one frame and values yielded by the nested steps are discarded.
        /// </summary>
        private IEnumerator BigMamaToMatch(byte[] stageInfo)
        {
            IEnumerator itor = null;
            IUnityLogic controlLogic = CommonLogicData.UnityLogic;
            PrideLor.Client.Logic.MediaPlayer.MediaPlayerMgr.StopMusic();
            itor = LoadingStageMgr.Instance.ShowLoadingStage();

            // The loading screen is fully shown before any teardown starts.
            while (itor.MoveNext())
            {
                yield return null;
            }

            // The match flags are set before waiting, so room creation sees the player as in a
            // match.
            RoomData.HasInMatch = true;
			RoomData.HasInEquip = false;
            // This waits one frame at a time until room creation finishes.
            while (RoomData.IsCreatingRoom)
            {
                yield return null;
            }

            // All UI is removed before the BigMama players are destroyed.
            controlLogic.DestoryAllUI();
            
            itor = DanceGroupBigMamaData.DestroyBigMamaPlayer();

            while (itor.MoveNext())
            {
                yield return null;
            }

            // The BigMama room is destroyed only after its players are gone, and before the room
            // players for the match are created.
            DanceGroupBigMamaData.DestroyRoom();
            
            itor = RoomData.CreateAllRoomPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }

            // Pending downloads are stopped and loading progress is set to 10 before the match
            // starts loading.
            WWWDownLoader.StopAll();
            LoadingMgr.RequestProgressMsg(10);

            itor = controlLogic.LoadMatch(stageInfo);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // The loading screen is removed only after the match has finished loading.
            LoadingStageMgr.Instance.OnDestroyUI();
        }
    }
}

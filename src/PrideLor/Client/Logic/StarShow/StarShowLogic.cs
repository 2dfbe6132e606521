/*
 * Routes Star Show server-to-client messages to handlers. Each handler unpacks its message and
 * pushes the contents into the static StarShowData, StarShowSignInfoData and StarShowMallData
 * stores, sometimes also setting GameUnixTime.Now or opening a tips box or the reward window.
 * RegistNetMessage must run before any handler can fire, because it binds each message type to one
 * private method on the shared NetMsgObserver. Each handler casts the incoming GameMsgBase with as
 * and does nothing when the cast yields null, so a message of the wrong concrete type is dropped
 * silently. Many handlers apply data only when the message's result field shows success, so other
 * results change nothing on the client unless a tip is shown.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Tips;

namespace PrideLor.Client.Logic.StarShow
{
    /// <summary>
    /// Holds no state of its own; every handler reads the message it is given and writes into
    /// shared static data classes, so the order in which the server sends messages decides what the
    /// client data looks like.
    /// </summary>
    public class StarShowLogic : BaseLogic
    {
        /// <summary>
        /// Stores the observer through the base class; handlers are not hooked up until
        /// RegistNetMessage is called.
        /// </summary>
        public StarShowLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        /// <summary>
        /// Factory wrapper around the constructor; it does not register the message handlers, so
        /// callers still need RegistNetMessage afterwards.
        /// </summary>
        public static StarShowLogic CreateLogic(NetMsgObserver NetObserver)
        {
            return new StarShowLogic(NetObserver);
        }

        /// <summary>
        /// Each AddNetMsgProcessor call pairs one server message type with one handler. Handler
        /// names do not always match the message names, for example SyncRoleData goes to
        /// OnSyncBaseData, ModelUpgradeRes to OnLevelUpRes and GetFansRes to OnGetFunsRes.
        /// </summary>
        public override void RegistNetMessage()
        {
            // Lets the base class do its own registration before the Star Show handlers are added.
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetAgentInfoRes, new NetMsgProcessor(OnGetAgentInfoRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_AnnouncementsList, new NetMsgProcessor(OnGetAnnouncementsList));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_UpdateFriendData, new NetMsgProcessor(OnUpdateFriendData));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ModelUpgradeRes, new NetMsgProcessor(OnLevelUpRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncAllFriendsData, new NetMsgProcessor(OnSyncAllFriendsData));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ExecuteRes, new NetMsgProcessor(OnExecuteRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetAnnRewardsRes, new NetMsgProcessor(OnGetAnnRewardsRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetMyAnnouncementRes, new NetMsgProcessor(OnGetMyAnnouncementRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncStaticData, new NetMsgProcessor(OnSyncStaticData));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_QuickFinishRes, new NetMsgProcessor(OnQuickFinishRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetHeadlineInfoRes, new NetMsgProcessor(OnGetHeadlineInfoRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncShopData, new NetMsgProcessor(OnSyncShopData));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GuestRes, new NetMsgProcessor(OnGuestRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ReceiveRes, new NetMsgProcessor(OnReceiveRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ReceiveAllRes, new NetMsgProcessor(OnReceiveAllRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_InviteRes, new NetMsgProcessor(OnInviteRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_InviteAcceptedRes, new NetMsgProcessor(OnInviteAcceptedRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GuestAllRes, new NetMsgProcessor(OnGuestAllRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_InviteRefusedRes, new NetMsgProcessor(OnInviteRefusedRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncRefresh, new NetMsgProcessor(OnSyncRefresh));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ExchangeItemRes, new NetMsgProcessor(OnExchangeItemRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncRoleData, new NetMsgProcessor(OnSyncBaseData));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_CancelLockedAnnRes, new NetMsgProcessor(OnCancelLockedAnnRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetFanRewardsRes, new NetMsgProcessor(OnGetFanRewardsRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetRankRewardInfoRes, new NetMsgProcessor(OnGetRankRewardInfoRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetSignUpInfoRes, new NetMsgProcessor(OnGetSignUpInfoRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetIdolsRes, new NetMsgProcessor(OnGetIdolsRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetFansRes, new NetMsgProcessor(OnGetFunsRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_DeleteIdolRes, new NetMsgProcessor(OnDeleteIdolRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetSuggestIdolRes, new NetMsgProcessor(OnGetSuggestIdolRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SupportRes, new NetMsgProcessor(OnSupportRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncActions, new NetMsgProcessor(OnSyncActions));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_UnlockActionRes, new NetMsgProcessor(OnUnlockActionRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetPopularityInfosRes, new NetMsgProcessor(OnGetPopularityInfoRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetPopularityRewardsRes, new NetMsgProcessor(OnGetPopularityRewardsRes));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_RefreshActivityRes, new NetMsgProcessor(OnRefreshActivityRes));
        }

        /// <summary>
        /// Records the total fan-reward count, then merges the reward list into one RewardItem and
        /// opens the reward window with it.
        /// </summary>
        private void OnGetFanRewardsRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GetFansRewards S2C_GetFanRewardsMsg = Msg as GameMsg_S2C_StarShow_GetFansRewards;
            if (S2C_GetFanRewardsMsg != null)
            {
                // The count is stored before the null check on the list, so it is updated even
                // when the message carries no rewards and no window opens.
                StarShowData.RewardCount = S2C_GetFanRewardsMsg.m_nTotalCount;
                IList<RewardItem> rewards = S2C_GetFanRewardsMsg.m_Rewards;
                if (rewards != null)
                {
                    // A single RewardItem accumulates every entry through AddReward, so the window
                    // shows one combined result; its item list and money totals are read back from
                    // it below.
                    RewardItem RewardItem = new RewardItem();
                    for (int i = 0; i < rewards.Count; i++)
                    {
                        RewardItem.AddReward(rewards[i]);
                    }

                    // The window is opened with the StarShowAnnReward type, the same value used
                    // for announcement rewards.
                    RewardWndParam rewardparm = new RewardWndParam();
                    rewardparm.m_type = RewardWndType.StarShowAnnReward;
                    rewardparm.SetReward(RewardItem.m_ListRewardItems);
                    // Both money totals are ints on RewardItem and go through CommonFunc.Int2UInt
                    // because AddMoney takes unsigned amounts.
                    rewardparm.AddMoney(Common.Money_Type.GoldCoin, CommonFunc.Int2UInt(RewardItem.m_nMoney));
                    rewardparm.AddMoney(Common.Money_Type.MBbind, CommonFunc.Int2UInt(RewardItem.m_nBindMoney));
                    // ShowUISync opens the reward UI with the prepared parameter; it is reached
                    // only when the reward list is non-null.
                    CommonLogicData.UnityLogic.ShowUISync(Common.UIFlag.ui_reward, rewardparm);
                }
            }
        }

        /// <summary>
        /// Applies the role sync: the server clock, the model level and the can-award time.
        /// </summary>
        private void OnSyncBaseData(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_SyncRoleData SyncBaseMsg = Msg as GameMsg_S2C_StarShow_SyncRoleData;
            if (SyncBaseMsg != null)
            {
                // The clock is set first, so anything reading GameUnixTime.Now during the two
                // following calls sees the server's time.
                GameUnixTime.Now = SyncBaseMsg.m_ServerUnixTime;
                StarShowData.SerializeLevel(SyncBaseMsg.m_MyModelLevel);
                StarShowData.SerializeCanAwardTime(SyncBaseMsg.m_nCanAwardTime);
            }
        }

        /// <summary>
        /// Does not read the message or its result; any exchange response only makes the mall
        /// re-sort its list.
        /// </summary>
        private void OnExchangeItemRes(GameMsgBase Msg)
        {
            StarShowMallData.RefreshSortList();
        }

        /// <summary>
        /// Carries no payload that is read here; the refresh signal is passed to both the main and
        /// the sign-up data stores.
        /// </summary>
        private void OnSyncRefresh(GameMsgBase Msg)
        {
            StarShowData.SerializeSyncRefresh();
            StarShowSignInfoData.SerializeSyncRefresh();
        }

        /// <summary>
        /// Passes the friend id of a refused invite to StarShowData; there is no result field to
        /// check.
        /// </summary>
        private void OnInviteRefusedRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_InviteRefusedRes S2C_InviteRefusedResMsg = Msg as GameMsg_S2C_StarShow_InviteRefusedRes;
            if (S2C_InviteRefusedResMsg != null)
            {
                StarShowData.SerializeInviteRefused(S2C_InviteRefusedResMsg.m_nFriendID);
            }
        }

        /// <summary>
        /// Passes the whole list of friend ids from the message in one call.
        /// </summary>
        private void OnGuestAllRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GuestAllRes S2C_GuestAllResMsg = Msg as GameMsg_S2C_StarShow_GuestAllRes;
            if (S2C_GuestAllResMsg != null)
            {
                StarShowData.SerializeGuestAll(S2C_GuestAllResMsg.m_FriendIdList);
            }
        }

        /// <summary>
        /// Only a Success result records the acceptance; any other result is ignored without a tip.
        /// </summary>
        private void OnInviteAcceptedRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_InviteAcceptedRes S2C_InviteAcceptedResMsg = Msg as GameMsg_S2C_StarShow_InviteAcceptedRes;
            if (S2C_InviteAcceptedResMsg != null && S2C_InviteAcceptedResMsg.m_nAcceptedRes == StarShowInviteAcceptedRes.Success)
            {
                StarShowData.SerializeInviteAccepted(S2C_InviteAcceptedResMsg.m_nFriendID);
            }
        }

        /// <summary>
        /// On Success stores both the invited friend id and the invite time sent by the server;
        /// other results change nothing.
        /// </summary>
        private void OnInviteRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_InviteRes S2C_InviteResMsg = Msg as GameMsg_S2C_StarShow_InviteRes;
            if (S2C_InviteResMsg != null && S2C_InviteResMsg.m_InviteRes == StarShowInviteRes.Success)
            {
                StarShowData.SerializeInvite(S2C_InviteResMsg.m_nFriendID, S2C_InviteResMsg.m_nInviteTime);
            }
        }

        /// <summary>
        /// Passes the whole info array to StarShowData with no result check.
        /// </summary>
        private void OnReceiveAllRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_ReceiveAllRes S2C_ReceiveAllResMsg = Msg as GameMsg_S2C_StarShow_ReceiveAllRes;
            if (S2C_ReceiveAllResMsg != null)
            {
                StarShowData.SerializeReceiveAll(S2C_ReceiveAllResMsg.m_InfoArr);
            }
        }

        /// <summary>
        /// Only a Success result hands the single received info to StarShowData.
        /// </summary>
        private void OnReceiveRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_ReceiveRes S2C_ReceiveResMsg = Msg as GameMsg_S2C_StarShow_ReceiveRes;
            if (S2C_ReceiveResMsg != null && S2C_ReceiveResMsg.m_ReceiveRes == StarShowReceiveRes.Success)
            {
                StarShowData.SerializeReceive(S2C_ReceiveResMsg.m_Info);
            }
        }

        /// <summary>
        /// Only a Success result records the guest visit for that friend.
        /// </summary>
        private void OnGuestRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GuestRes S2C_GuestResMsg = Msg as GameMsg_S2C_StarShow_GuestRes;
            if (S2C_GuestResMsg != null && S2C_GuestResMsg.m_nGuestRes == StarShowGuestRes.Success)
            {
                StarShowData.SerializeGuest(S2C_GuestResMsg.m_FriendId);
            }
        }

        /// <summary>
        /// Applies two parts of the shop sync in turn: the medal id into StarShowData, then the
        /// item list into StarShowMallData.
        /// </summary>
        private void OnSyncShopData(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_SyncShopData S2C_SyncShopDataMsg = Msg as GameMsg_S2C_StarShow_SyncShopData;
            if (S2C_SyncShopDataMsg != null)
            {
                StarShowData.SerializeMedalId(S2C_SyncShopDataMsg.m_nMedalId);
                StarShowMallData.SerializeMallInfo(S2C_SyncShopDataMsg.m_InfoList);
            }
        }

        /// <summary>
        /// Stores the headline info and, when the player is not inside the scene, also calls
        /// ShowAllStarShow.
        /// </summary>
        private void OnGetHeadlineInfoRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GetHeadlineInfoRes S2C_GetHeadlineInfo = Msg as GameMsg_S2C_StarShow_GetHeadlineInfoRes;
            if (S2C_GetHeadlineInfo != null)
            {
                StarShowData.SerializeHeadlineInfo(S2C_GetHeadlineInfo.m_HeadlineInfo);

                // Inside the scene only the data is updated here; ShowAllStarShow is skipped.
                if (!StarShowData.InScene)
                {
                    StarShowData.ShowAllStarShow();
                }
            }
        }

        /// <summary>
        /// On Success marks the announcement named by the string id as finished; other results are
        /// ignored.
        /// </summary>
        private void OnQuickFinishRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_QuickFinishRes S2C_QuickFinishMsg = Msg as GameMsg_S2C_StarShow_QuickFinishRes;
            if (S2C_QuickFinishMsg != null && S2C_QuickFinishMsg.m_QuickFinishRes == StarShowQuickFinishRes.Success)
            {
                StarShowData.QuickFinishAnnounce(S2C_QuickFinishMsg.m_StrId);
            }
        }

        /// <summary>
        /// Hands the raw message to both stores without casting, so each callee receives it as a
        /// GameMsgBase and must check its type itself.
        /// </summary>
        private void OnSyncStaticData(GameMsgBase Msg)
        {
            StarShowData.SerializeStaticData(Msg);
            StarShowSignInfoData.SerializePraiseFlower(Msg);
        }

        // 自己发布的通告信息
        private void OnGetMyAnnouncementRes(GameMsgBase Msg)
        {
            // Without braces the if guards only the next statement; a null cast skips it.
            GameMsg_S2C_StarShow_GetMyAnnounceRes S2C_MyAnnouncementRes = Msg as GameMsg_S2C_StarShow_GetMyAnnounceRes;
            if (S2C_MyAnnouncementRes != null)
                StarShowData.SerializeMyAnnouncement(S2C_MyAnnouncementRes.m_Announce);
        }

        /// <summary>
        /// On Success stores the reward friends for the announcement id and the variety refresh end
        /// time, updates the clock, then may show a tip.
        /// </summary>
        private void OnGetAnnRewardsRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GetAnnRewardsRes S2C_AnnRewardsRes = Msg as GameMsg_S2C_StarShow_GetAnnRewardsRes;
            if (S2C_AnnRewardsRes != null && S2C_AnnRewardsRes.m_AnnRewardsRes == StarShowGetAnnRewardsRes.Success)
            {
                StarShowData.SerializeAnnRewards(S2C_AnnRewardsRes.m_StrId, S2C_AnnRewardsRes.m_FriendArr);
                // The end time is stored before the clock is updated.
                StarShowData.SerializeVarietyRefreshEndTime(S2C_AnnRewardsRes.m_nRefreshEndTime);
                // The clock takes the server time before VarietyRefreshCountDown is read below, so
                // that read happens with the server's time in place.
                GameUnixTime.Now = S2C_AnnRewardsRes.m_nServerUnixTime;
                // A tip is shown only when the countdown is above zero; zero or below shows
                // nothing.
                if (StarShowData.VarietyRefreshCountDown > 0)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_GetVarietyAnn"), null);
                }

            }
        }

        /// <summary>
        /// On Success passes the executed index and the per-friend count dictionary to StarShowData
        /// in one call.
        /// </summary>
        private void OnExecuteRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_ExecuteRes S2C_ExecuteRes = Msg as GameMsg_S2C_StarShow_ExecuteRes;
            if (S2C_ExecuteRes != null && S2C_ExecuteRes.m_ExecuteRes == StarShowExecuteRes.Success)
                StarShowData.SerializeExecute(S2C_ExecuteRes.m_nIndex, S2C_ExecuteRes.m_FriendsHasCountDic);
        }

        /// <summary>
        /// Replaces friend data from the full list in the message, with no result check.
        /// </summary>
        private void OnSyncAllFriendsData(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_SyncAllFriendsData Data = Msg as GameMsg_S2C_StarShow_SyncAllFriendsData;
            if (Data != null)
            {
                StarShowData.SerializeAllFriendInfo(Data.m_InfoList);
            }
        }

        /// <summary>
        /// On Success stores the new level; any other result shows a tip chosen by the result
        /// value.
        /// </summary>
        private void OnLevelUpRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_LevelUpRes LevelUpRes = Msg as GameMsg_S2C_StarShow_LevelUpRes;
            if (LevelUpRes != null)
            {
                StarShowLevelUpRes result = LevelUpRes.m_nResult;
                if (result == StarShowLevelUpRes.Success)
                {
                    StarShowData.SerializeLevel(LevelUpRes.m_nCurLevel);
                }
                else
                {
                    // Concatenating the enum with a string uses its name, so a result named Foo
                    // looks up the key StarShow_LevelUpFail_Foo; a value with no name gives its
                    // number instead.
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_LevelUpFail_" + result), null);
                }
            }
        }

        /// <summary>
        /// On Success clears the locked announcement by id and applies the friend count dictionary;
        /// otherwise shows a tip keyed by the result.
        /// </summary>
        private void OnCancelLockedAnnRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_CancelLockedAnnRes LockedAnnRes = Msg as GameMsg_S2C_StarShow_CancelLockedAnnRes;
            if (LockedAnnRes != null)
            {
                StarShowCancleLockedAnnRes result = LockedAnnRes.m_Res;
                if (result == StarShowCancleLockedAnnRes.Success)
                {
                    StarShowData.SerializeCancelLockedAnnRes(LockedAnnRes.m_StrId, LockedAnnRes.m_FriendsHasCountDic);
                }
                else
                {
                    // The tip key is built the same way as for level-up failures: the prefix plus
                    // the enum name of the result.
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_CancleLocked_" + result), null);
                }
            }
        }

        /// <summary>
        /// Passes the rank reward dictionary from the message to StarShowData unchanged.
        /// </summary>
        private void OnGetRankRewardInfoRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GetRankRewardInfo rankRewardMsg = Msg as GameMsg_S2C_StarShow_GetRankRewardInfo;
            if (rankRewardMsg != null)
            {
                StarShowData.SerializeRankRewardInfo(rankRewardMsg.m_RankRewardInfoDic);
            }
        }

        /// <summary>
        /// Updates the single friend carried by the message.
        /// </summary>
        private void OnUpdateFriendData(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_UpdateFriendData UpdateFriendDataMsg = Msg as GameMsg_S2C_StarShow_UpdateFriendData;
            if (UpdateFriendDataMsg != null)
            {
                StarShowData.UpdateFriendInfo(UpdateFriendDataMsg.m_FriendInfo);
            }
        }

        // Agent通告总览 
        private void OnGetAnnouncementsList(GameMsgBase Msg)
        {
            // Stores the office info carried in the message.
            GameMsg_S2C_StarShow_GetAnnounceList AnnounceListMsg = Msg as GameMsg_S2C_StarShow_GetAnnounceList;
            if (AnnounceListMsg != null)
            {
                StarShowData.SerializeOfficeInfo(AnnounceListMsg.m_OfficeInfo);
            }
        }

        // 完成的通告
        private void OnGetAgentInfoRes(GameMsgBase Msg)
        {
            // Passes both the finished announcement array and the finished variety announcement
            // array in one call.
            GameMsg_S2C_StarShow_GetAgentInfoRes GetAgentRes = Msg as GameMsg_S2C_StarShow_GetAgentInfoRes;
            if (GetAgentRes != null)
            {
                StarShowData.SerializeFinishAnnounce(GetAgentRes.m_FinAnnounceArr, GetAgentRes.m_FinVarietyAnnArr);
            }
        }

        /// <summary>
        /// Passes the sign-up info straight to StarShowSignInfoData.
        /// </summary>
        private void OnGetSignUpInfoRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GetSignUpInfoRes signUpInfoMsg = Msg as GameMsg_S2C_StarShow_GetSignUpInfoRes;
            if (signUpInfoMsg != null)
            {
                StarShowSignInfoData.SerializeSignInfo(signUpInfoMsg.m_StarShowSignInfo);
            }
        }

        /// <summary>
        /// Passes the idol detail data straight to StarShowSignInfoData.
        /// </summary>
        private void OnGetIdolsRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GetIdolsRes idolListMsg = Msg as GameMsg_S2C_StarShow_GetIdolsRes;
            if (idolListMsg != null)
            {
                StarShowSignInfoData.SerializeIdolInfo(idolListMsg.m_StarShowIdolDetail);
            }
        }

        private void OnDeleteIdolRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_DeleteIdolRes delIdolMsg = Msg as GameMsg_S2C_StarShow_DeleteIdolRes;
            if (delIdolMsg != null)
            {
                // A result of 0 is taken as success here; any other value leaves the idol list
                // untouched.
                if (delIdolMsg.m_nResult == 0)
                {
                    StarShowSignInfoData.DeleteIdol(delIdolMsg.m_nIdolRoleID);
                }
            }
        }

        /// <summary>
        /// Wraps the suggested idol list in a new StarShowIdolInfo and stores it under the
        /// suggestion type sent by the server.
        /// </summary>
        private void OnGetSuggestIdolRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GetSuggestIdolRes addIdolMsg = Msg as GameMsg_S2C_StarShow_GetSuggestIdolRes;
            if (addIdolMsg != null)
            {
                // 整理数据
                StarShowIdolInfo idolInfo = new StarShowIdolInfo();
                // The list from the message is assigned directly, not copied element by element.
                idolInfo.m_StarShowIdolOnlineInfoList = addIdolMsg.m_listIdols;
                // The int from the message is cast to EStarShowSuggestType with no range check, so
                // any number is used as the key.
                StarShowSignInfoData.AddUpdateSuggestInfoToDictionary((EStarShowSuggestType)addIdolMsg.m_nSuggestType, idolInfo);
            }
        }

        /// <summary>
        /// Passes the fan info straight to StarShowSignInfoData.
        /// </summary>
        private void OnGetFunsRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GetFunsRes funListMsg = Msg as GameMsg_S2C_StarShow_GetFunsRes;
            if (funListMsg != null)
            {
                StarShowSignInfoData.SerializeFunInfo(funListMsg.m_StarShowFunInfo);
            }
        }

        /// <summary>
        /// Passes the action info dictionary to StarShowSignInfoData.
        /// </summary>
        private void OnSyncActions(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_SyncActions syncActionMsg = Msg as GameMsg_S2C_StarShow_SyncActions;
            if (syncActionMsg != null)
            {
                StarShowSignInfoData.SerializeSynctionRoleActionData(syncActionMsg.m_StarShowActionInfoDic);
            }
        }

        /// <summary>
        /// Applies a support response in four independent steps: idol and suggest data, idol count,
        /// praise count and stage, each chosen by its own check.
        /// </summary>
        private void OnSupportRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_SupportRes SupportMsg = Msg as GameMsg_S2C_StarShow_SupportRes;
            if (SupportMsg != null)
            {
                // Any of these nine Suc_ results updates idol info and suggest data; every other
                // result skips this step.
                switch (SupportMsg.SupportRes)
                {
                    case EStarShowSupportRes.Suc_OnlySupport:
                    case EStarShowSupportRes.Suc_BecomeFun:
                    case EStarShowSupportRes.Suc_CurFunFull:
                    case EStarShowSupportRes.Suc_MaxFunLimit:
                    case EStarShowSupportRes.Suc_Other:
                    case EStarShowSupportRes.Suc_IdolFull:
                    case EStarShowSupportRes.Suc_BecomeSuper:
                    case EStarShowSupportRes.Suc_Fan2Super:
                    case EStarShowSupportRes.Suc_MaxLikeRank:
                        StarShowSignInfoData.UpdateIdolInfo(SupportMsg);
                        StarShowSignInfoData.UpdateSuggestData(SupportMsg);
                        break;
                }

                // 如果是注册为粉丝，则需要更新自己偶像数据
                if (SupportMsg.SupportRes == EStarShowSupportRes.Suc_BecomeFun
                    || SupportMsg.SupportRes == EStarShowSupportRes.Suc_BecomeSuper)
                {
                    // Suc_BecomeFun and Suc_BecomeSuper are also in the switch above, so for them
                    // both the idol data update and this count increase happen.
                    StarShowSignInfoData.UpdateIdolCount(1);
                }


                // 更新赠花数量
                if (SupportMsg.m_nSupportType == 0)
                {
                    // Runs for support type 0 whatever the result, including failure results.
                    StarShowSignInfoData.UpdatePraiseCount();
                }

                // A WrongStage result sets the local state to Voting without any other update.
                if (SupportMsg.SupportRes == EStarShowSupportRes.WrongStage)
                {
                    StarShowSignInfoData.State = StarShowState.Voting;
                }
            }
        }

        /// <summary>
        /// Adds the unlocked action id only when the result is 0.
        /// </summary>
        private void OnUnlockActionRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_UnlockActionRes UnlockActionMsg = Msg as GameMsg_S2C_StarShow_UnlockActionRes;
            if (UnlockActionMsg != null)
            {
                // Any result other than 0 leaves the unlocked action set as it was.
                if (UnlockActionMsg.m_nResult == 0)
                {
                    StarShowSignInfoData.AddUnlockAction(UnlockActionMsg.m_nActionID);
                }
            }
        }

        /// <summary>
        /// Passes the popularity info list to StarShowSignInfoData.
        /// </summary>
        private void OnGetPopularityInfoRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GetPopularityInfosRes data = Msg as GameMsg_S2C_StarShow_GetPopularityInfosRes;
            if (data != null)
            {
                StarShowSignInfoData.SerializePopularityData(data.PopularityInfoList);
            }
        }

        /// <summary>
        /// Marks the popularity entry by id only when the result is 0.
        /// </summary>
        private void OnGetPopularityRewardsRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_GetPopularityRewardsRes data = Msg as GameMsg_S2C_StarShow_GetPopularityRewardsRes;
            if (data != null)
            {
                // A non-zero result leaves the popularity data unchanged and shows nothing.
                if (data.m_nResult == 0)
                {
                    StarShowSignInfoData.UpdatePopularityData(data.m_nPopularityID);
                }
            }
        }

        /// <summary>
        /// Passes the whole message to StarShowData rather than picking out fields.
        /// </summary>
        private void OnRefreshActivityRes(GameMsgBase Msg)
        {
            GameMsg_S2C_StarShow_RefreshActivityRes data = Msg as GameMsg_S2C_StarShow_RefreshActivityRes;
            if (data != null)
            {
                StarShowData.SerializeRefreshActivityData(data);
            }
        }
    }
}

/*
 * Handles the server's replies for the star-mentor mode and turns them into updates of the static
 * StarMentorData state, tip boxes or follow-up requests. RegistNetMessage maps each S2C message
 * type to a handler. Each handler casts the incoming message to its concrete type and does nothing
 * when the cast fails. Failed results show a tip whose key is a per-feature prefix plus the
 * integer result code. Two replies lead on to requests through the StarMentorMsgSender singleton:
 * a loaded stage creates a room, and an answered invitation sends the accept or refuse reply.
 */
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network.StarMentor;


namespace PrideLor.Client.Logic.StarMentor
{
    /// <summary>
    /// 明星辅导逻辑
    /// </summary>
    public class StarMentorLogic : BaseLogic
    {
        /// <summary>
        /// The handlers below receive nothing until RegistNetMessage has run against this observer.
        /// </summary>
        public StarMentorLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public override void RegistNetMessage()
        {
            // The base registrations run first, then each star-mentor reply type is bound to its
            // handler.
            base.RegistNetMessage();

            // 获取关卡简要信息返回
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetParcloseBriefInfoResult,
                OnGetParcloseBriefInfoResult);
            // 好友邀请
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InvitedByFriend,
                OnInvitedByFriend);
            // 开宝箱
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenStarMentorBoxResult,
                OnOpenBoxResult);
            // 导师刷新重置
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MentorRefreshReset,
                OnMentorRefreshReset);
            // 同步明星辅导状态
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncParcloseInfo,
                OnSyncParcloseInfo);
            // 读档
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetParcloseDetailedInfoResult,
                OnGetParcloseDetailedInfoResult);
            // 返回好友数据结果
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InvitingFriendResult,
                OnInvitingFriendResult);
            // 选择导师同步
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncMentorSelect,
                 OnSyncMentorSelect);
            // 选择导师返回
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SelectMentorResult,
                 OnSelectMentorResult);
            // 同步辅导终止
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncParcloseClose,
                OnSyncParcloseClose);
            // 刷新导师返回
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshMentorResult,
                OnRefreshMentorResult);
            // PK结果返回
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceResult,
                OnDanceResult);
            // 邀请回复返回
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HostRespondResult,
                OnAcceptOrRefuseResult);
        }

        private void OnAcceptOrRefuseResult(GameMsgBase Msg)
        {
            // A cast with "as" yields null for any other message type, so the null check below
            // drops such messages.
            GameMsg_S2C_SMAcceptOrRefuseResult msg = Msg as GameMsg_S2C_SMAcceptOrRefuseResult;
            // Success needs no UI here. Only a failed answer produces a message box.
            if (msg != null && msg.m_Result != StarMentorResult.Success)
            {
                // A result whose integer value is 3, for example, looks up the tip
                // "StarMentor_Accept_Res_3".
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarMentor_Accept_Res_" + (int)msg.m_Result));
            }
        }

        private void OnDanceResult(GameMsgBase Msg)
        {
            GameMsg_S2C_SMDanceResult msg = Msg as GameMsg_S2C_SMDanceResult;
            // The refresh count resets to 0 only when the result is a win and IsHostId matches the
            // local player's ID. Losses and other players' results leave it unchanged.
            if (msg != null && msg.IsWin && msg.IsHostId == CommonLogicData.MainPlayerID)
            {
                StarMentorData.SerializeRefreshCount(0);
            }
        }

        private void OnRefreshMentorResult(GameMsgBase Msg)
        {
            GameMsg_S2C_SMRefreshMentorResult msg = Msg as GameMsg_S2C_SMRefreshMentorResult;
            if (msg != null)
            {
                // On success StarMentorData applies the refresh itself. The new mentor list is not
                // read from this message.
                if (msg.m_Result == StarMentorResult.Success)
                {
                    StarMentorData.OnRefreshSuc();
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarMentor_Refresh_Res_" + (int)msg.m_Result));
                }
            }
        }

        private void OnSyncParcloseClose(GameMsgBase Msg)
        {
            // The message body is not read. Only the host clears the friend slot, by storing null
            // into it.
            if (StarMentorData.IsHost)
            {
                StarMentorData.SerializePlayer(StarMentorPlayerPos.Friend, null);
            }
        }

        private void OnInvitingFriendResult(GameMsgBase Msg)
        {
            GameMsg_S2C_SMInvitingFriendResult msg = Msg as GameMsg_S2C_SMInvitingFriendResult;
            if (msg != null)
            {
                if (msg.m_Result == StarMentorResult.Success)
                {
                    StarMentorData.SerializePlayer(StarMentorPlayerPos.Friend, msg.m_Player);
                }
                // ChooseInvite sets this flag. It is cleared on every reply, including failures,
                // so the client stops waiting even when no friend was stored.
                StarMentorData.IsWaitingFriend = false;
            }
        }

        private void OnSyncMentorSelect(GameMsgBase Msg)
        {
            GameMsg_S2C_SMSyncMentorSelect msg = Msg as GameMsg_S2C_SMSyncMentorSelect;
            if (msg != null)
            {
                // The sync and the reply to this client's own selection both write the same mentor
                // slot, so whichever arrives last wins.
                StarMentorData.SerializePlayer(StarMentorPlayerPos.Mentor, msg.m_Player);
            }
        }

        private void OnSelectMentorResult(GameMsgBase Msg)
        {
            GameMsg_S2C_SMSelectMentorResult msg = Msg as GameMsg_S2C_SMSelectMentorResult;
            if (msg != null)
            {
                StarMentorData.SerializePlayer(StarMentorPlayerPos.Mentor, msg.m_Player);
            }
        }

        private void OnSyncParcloseInfo(GameMsgBase Msg)
        {
            GameMsg_S2C_SMSyncParcloseInfo msg = Msg as GameMsg_S2C_SMSyncParcloseInfo;
            if (msg != null)
            {
                // This passes the player dictionary and false as the third argument. The
                // detailed-info reply passes null and true instead.
                StarMentorData.SerializeParcloseData(msg.m_Info, msg.m_PlayerDic, false);
            }
        }

        private void OnGetParcloseDetailedInfoResult(GameMsgBase Msg)
        {
            GameMsg_S2C_SMParcloseDetailedInfoResult msg = Msg as GameMsg_S2C_SMParcloseDetailedInfoResult;
            if (msg != null)
            {
                // The stage data is stored before CreateRoom is sent, so it is already in
                // StarMentorData when the room reply arrives.
                StarMentorData.SerializeParcloseData(msg.m_Info, null, true);
                InstanceBase<StarMentorMsgSender>.Instance.CreateRoom();
            }
        }


        private void OnMentorRefreshReset(GameMsgBase Msg)
        {
            // This reset ignores the message content and always sets the refresh count to 0.
            StarMentorData.SerializeRefreshCount(0);
        }

        private void OnOpenBoxResult(GameMsgBase Msg)
        {
            GameMsg_S2C_SMOpenBoxResult msg = Msg as GameMsg_S2C_SMOpenBoxResult;
            if (msg != null)
            {
                if (msg.m_Result == StarMentorResult.Success)
                {
                    // The reward window is built with exactly one item, the box reward, and plays
                    // its animation.
                    RewardWndParam param = new RewardWndParam();
                    param.m_type = RewardWndType.SMOpenBox;
                    param.m_PlayAni = true;
                    param.AddRewardItem(msg.m_RewardItem);
                    UIMgr.ShowUISync(UIFlag.ui_reward, param);

                    // The last-open time is stored only on success. A failed open leaves the
                    // previous time in place.
                    StarMentorData.SerializeLastOpenTime(msg.m_LastOpenTime);
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarMentor_OpenBox_Res_" + (int)msg.m_Result));
                }
            }
        }

        private void OnGetParcloseBriefInfoResult(GameMsgBase Msg)
        {
            GameMsg_S2C_SMParcloseBriefInfoResult msg = Msg as GameMsg_S2C_SMParcloseBriefInfoResult;
            if (msg != null)
            {
                // One reply fills three pieces of state: the time range with the stage summary,
                // the mentor refresh count and the refresh cost table.
                StarMentorData.SerializeParcloseBriefInfo(msg.m_TimeFrom, msg.m_TimeTo, msg.m_ParcloseBriefInfo);

                StarMentorData.SerializeRefreshCount(msg.m_MentorRefreshCount);
                StarMentorData.SerializeRefreshCost(msg.m_CostDic);
            }
        }

        private void OnInvitedByFriend(GameMsgBase Msg)
        {
            // An invitation that arrives after the player has left the mode is dropped. No accept
            // or refuse reply is sent.
            if (!StarMentorData.InStarMentor)
            {
                // 收到邀请之时玩家已经不在里面
                return;
            }

            GameMsg_S2C_SMInvitedByFriend msg = Msg as GameMsg_S2C_SMInvitedByFriend;
            if (msg != null)
            {
                // The friend is looked up in the local FriendData to get the name shown in the
                // prompt.
                FriendInfo info = FriendData.GetFriend(msg.m_nFriendID);
                if (info == null)
                {
                    Debug.LogError("StarMentorLogic.OnInvitedByFriend info can not be null");
                }

                // The friend ID is handed to both callbacks as boxed data, so the Yes and No paths
                // each know who to answer.
                string strContent = SystemTips.GetTipsContent("StarMentor_Invite", FriendData.GetFriendDisplayName(info));
                TipsBoxMgr.ShowYesNoTipsBox(strContent,
                    new CallBKWithData(OnConfirmInvited),
                    msg.m_nFriendID,
                    new CallBKWithData(OnRefuseInvited),
                    msg.m_nFriendID);
            }
        }

        private void OnConfirmInvited(object obj)
        {
            // Unboxing with (uint) succeeds only if the value given to ShowYesNoTipsBox was boxed
            // as a uint. Any other boxed type throws here.
            InstanceBase<StarMentorMsgSender>.Instance.InvitedAcceptOrRefuse((uint)obj, true);
        }

        private void OnRefuseInvited(object obj)
        {
            // Refusing sends the same request with false. Unlike accepting, it starts no wait in
            // InvitedAcceptOrRefuse.
            InstanceBase<StarMentorMsgSender>.Instance.InvitedAcceptOrRefuse((uint)obj, false);
        }
    }
}

/*
 * Turns studio-related server messages into client state changes. Each handler casts the incoming
 * message to its expected type and returns silently on a mismatch. It then updates the static
 * StudioData, starts a coroutine on MainCoroutine, or shows a tip box or chat hint.
 * RegistNetMessage is the only place the handlers are attached to the observer given to the
 * constructor, so it must run before these messages arrive. Several handlers end in the same quit
 * path, StudioData.QuitStudio run as a coroutine, either at once or after the player presses OK on
 * a tip box. Tip text is found by building a key from an enum member name, so enum names and tip
 * keys have to match.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Studio;
using PrideLor.Client.Logic.Invitee;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Data;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Guide;

namespace PrideLor.Client.Logic.Studio
{
    /// <summary>
    /// Holds no fields of its own and works entirely through static data and managers.
    /// </summary>
    public class StudioLogic : BaseLogic
    {
        public StudioLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        /// <summary>
        /// Binds one handler per server message type, seventeen in all; the create window also
        /// registers its own handler for the studio-closed notification.
        /// </summary>
        public override void RegistNetMessage()
        {
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyChangeMovement, new NetMsgProcessor(OnNotifyChangeMovement));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMovementSuc, new NetMsgProcessor(OnChangeMovementSuc));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyStudioPlayerState, new NetMsgProcessor(OnNotifyStudioPlayerState));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteeStudioNotice, new NetMsgProcessor(OnInviteeStudioNotice));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeStudioStateSuc, new NetMsgProcessor(OnStudioChangeStateSuc));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyChangeStudioState, new NetMsgProcessor(OnNotifyChangeStudioState));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterStudioSuc, new NetMsgProcessor(OnEnterStudioSuc));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitStudioSuc, new NetMsgProcessor(OnQuitStudioSuc));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioClosedNotification, new NetMsgProcessor(OnStudioCloseNotification));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyStudioSoonClose, new NetMsgProcessor(OnNotifyStudioSoonClose));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitStudioPlayer, new NetMsgProcessor(OnQuitStudioPlayer));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteeStudioResponseFail, new NetMsgProcessor(OnInViteeResponseFail));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioRenewSuc, new NetMsgProcessor(OnRenewSuc));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterStudioPlayer, new NetMsgProcessor(OnEnterStudioPlayer));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioChangePlayerStateSuc, new NetMsgProcessor(OnChangePlayerStateSuc));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeCurtainSuc, new NetMsgProcessor(OnChangeCurtainSuc));
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyChangeCurtain, new NetMsgProcessor(OnNotifyChangeCurtain));
        }

        /// <summary>
        /// Factory that only wraps the constructor.
        /// </summary>
        public static StudioLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new StudioLogic(netObserver);
        }

        /// <summary>
        /// Plays a group animation chosen by another participant; unlike OnChangeMovementSuc it
        /// does not add the movement to the owned list.
        /// </summary>
        private void OnNotifyChangeMovement(GameMsgBase msg)
        {
            GameMsg_S2C_NotifyChangeMovement ntf = msg as GameMsg_S2C_NotifyChangeMovement;
            if (ntf == null)
            {
                return;
            }

            MainCoroutine.mainCoroutine.StartCoroutine(StudioData.PlayGroupAnimation(ntf.m_bMovementID));
        }

        /// <summary>
        /// Quit path used by OnQuitStudioSuc, either right away or as the OK callback after a kick
        /// notice.
        /// </summary>
        private void OnQuitStudio()
        {
            MainCoroutine.mainCoroutine.StartCoroutine(StudioData.QuitStudio());
        }

        /// <summary>
        /// Stores the remaining time the server sends when the studio is about to close; OnRenewSuc
        /// writes the same field, so whichever message arrives later wins.
        /// </summary>
        private void OnNotifyStudioSoonClose(GameMsgBase msg)
        {
            GameMsg_S2C_NotifyStudioSoonClose ntf = msg as GameMsg_S2C_NotifyStudioSoonClose;
            if (ntf == null)
            {
                return;
            }

            StudioData.m_StudioTimeRemain = ntf.m_Time;
        }

        /// <summary>
        /// Removes the departing player named by m_QuitPlayerId, with the removal run as a
        /// coroutine.
        /// </summary>
        private void OnQuitStudioPlayer(GameMsgBase msg)
        {
            GameMsg_S2C_QuitStudioPlayer ntf = msg as GameMsg_S2C_QuitStudioPlayer;
            if (ntf == null)
            {
                return;
            }

            MainCoroutine.mainCoroutine.StartCoroutine(StudioData.OutStudioPlayer(ntf.m_QuitPlayerId));
        }

        private void OnChangeMovementSuc(GameMsgBase msg)
        {
            GameMsg_S2C_ChangeMovementSuc ntf = msg as GameMsg_S2C_ChangeMovementSuc;
            if (ntf == null)
            {
                return;
            }

            // The movement is added to StudioData's owned group actions before it is played, so
            // the confirmation both records and shows it.
            StudioData.AddOwnedGroupAction(ntf.m_bMovementID);

            MainCoroutine.mainCoroutine.StartCoroutine(StudioData.PlayGroupAnimation(ntf.m_bMovementID));
        }

        private void OnInViteeResponseFail(GameMsgBase msg)
        {
            GameMsg_S2C_InviteeStudioResponseFail ntf = msg as GameMsg_S2C_InviteeStudioResponseFail;
            if (ntf == null)
            {
                return;
            }

            // The error byte is cast to StudioInviteeResponseError and its member name completes
            // the tip key, e.g. a member named X gives the key Stuido_InviteeResponseError_X; a
            // value with no enum member gives its number as the name instead.
            StudioInviteeResponseError responseError = (StudioInviteeResponseError)ntf.m_ErrorType;
            string content = "Stuido_InviteeResponseError_" + responseError.ToString();
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(content), null);
        }

        private void OnInviteeStudioNotice(GameMsgBase msg)
        {
            GameMsg_S2C_InviteeStudioNotice inviteeNtf = msg as GameMsg_S2C_InviteeStudioNotice;
            if (inviteeNtf == null)
            {
                return;
            }

            // An invitation from a black-listed inviter never reaches the UI and is refused for
            // the same room.
            bool isInBlackList = FriendData.IsInBlackList(inviteeNtf.m_nInviterId);
            if (!isInBlackList)
            {
                // The message-box entry carries room ID, inviter ID and name as its data, and the
                // inviter name is also passed on its own.
                StudioInviteeData friendData = new StudioInviteeData();
                friendData.RoomID = inviteeNtf.m_nRoomID;
                friendData.RoleId = inviteeNtf.m_nInviterId;
                friendData.InviterName = inviteeNtf.m_strInviterName;

                MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.ui_studio_invitee, friendData, inviteeNtf.m_strInviterName);
            }
            else
            {
                // 自动拒绝邀请
                GameMsg_C2S_InviteeStudioResponse response = new GameMsg_C2S_InviteeStudioResponse();
                // The refusal names only the room, not the inviter.
                response.m_bAccept = false;
                response.m_nRoomID = inviteeNtf.m_nRoomID;
                NetworkMgr.SendMsg(response);
            }
        }

        private void OnStudioChangeStateSuc(GameMsgBase msg)
        {
            GameMsg_S2C_StudioChangeStateSuc ntf = msg as GameMsg_S2C_StudioChangeStateSuc;
            if (ntf == null)
            {
                return;
            }

            // Sets the confirmed state and then calls SwitchState; unlike
            // OnNotifyChangeStudioState it posts no chat hint.
            StudioData.StudioState = (StudioState)ntf.m_StudioState;

            StudioData.SwitchState();
        }

        private void OnNotifyChangeStudioState(GameMsgBase msg)
        {
            GameMsg_S2C_NotifyChangeStudioState ntf = msg as GameMsg_S2C_NotifyChangeStudioState;
            if (ntf == null)
            {
                return;
            }

            // Same update as OnStudioChangeStateSuc, used when another participant changes the
            // studio state, followed by a chat hint.
            StudioData.StudioState = (StudioState)ntf.m_StudioState;

            StudioData.SwitchState();

            string content = string.Empty;
            // Only Free counts as a cancel; every other value, including one outside the enum,
            // posts the begin-prepare hint.
            if (StudioData.StudioState == StudioState.Free)
            {
                content = "Studio_TipCancelPrepareStudio";
            }
            else
            {
                content = "Studio_TipBeginPrepareStudio";
            }

            ChatData.AddChatHint(ChatChannel.Studio, SystemTips.GetTipsContent(content));
        }

        private void OnNotifyStudioPlayerState(GameMsgBase msg)
        {
            GameMsg_S2C_NotifyStudioPlayerState ntf = msg as GameMsg_S2C_NotifyStudioPlayerState;
            if (ntf == null)
            {
                return;
            }

            // Forwards one participant's new state, keyed by role ID.
            StudioData.UpdatePlayerState(ntf.m_nRoleID, ntf.m_nRoleState);
        }

        private void OnRenewSuc(GameMsgBase msg)
        {
            GameMsg_S2C_StudioRenewSuc ntf = msg as GameMsg_S2C_StudioRenewSuc;
            if (ntf == null)
            {
                return;
            }

            // A renewal replaces the remaining time rather than adding to it.
            StudioData.m_StudioTimeRemain = ntf.m_Time;
        }

        private void OnEnterStudioPlayer(GameMsgBase msg)
        {
            GameMsg_S2C_EnterStudioPlayer ntf = msg as GameMsg_S2C_EnterStudioPlayer;
            if (ntf == null)
            {
                return;
            }

            StudioData.EnterStudioPlayer(ntf.m_PlayerInfo);
        }

        private void OnEnterStudioSuc(GameMsgBase msg)
        {
            GameMsg_S2C_EnterStudioSuc ntf = msg as GameMsg_S2C_EnterStudioSuc;
            if (ntf == null)
            {
                return;
            }

            // The server's studio snapshot is stored before the scene switch is requested, so the
            // data is in place before the switch begins.
            StudioData.SerializeStudio(ntf.m_StudioMsgInfo);

            SceneSwitchMgr.TrySwitch(new StudioSceneSwitch());
        }

        private void OnStudioCloseNotification(GameMsgBase msg)
        {
            GameMsg_S2C_StudioClosedNotification closeNotifi = msg as GameMsg_S2C_StudioClosedNotification;
            if (closeNotifi == null)
            {
                return;
            }

            StudioCloseType closeType = (StudioCloseType)closeNotifi.m_CloseType;
            // Nothing happens when the local player has no studio entry. A host whose own close
            // caused the message leaves at once; every other case shows a tip keyed Studio_ plus
            // the close type name and leaves only on OK.
            if (StudioData.m_Me != null)
            {
                if (StudioData.m_Me.m_bHost)
                {
                    if (closeType == StudioCloseType.HostClose)
                    {
                        OnCloseYesCallback();
                    }
                    else
                    {
                        TipsBoxMgr.ShowOKTipsBox(
                            SystemTips.GetTipsContent("Studio_" + closeType.ToString()),
                            new CallBKNoData(OnCloseYesCallback));
                    }
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(
                            SystemTips.GetTipsContent("Studio_" + closeType.ToString()),
                            new CallBKNoData(OnCloseYesCallback));
                }
            }
        }

        private void OnCloseYesCallback()
        {
            // OK callback for the close tips, and the direct path for a host's own close.
            MainCoroutine.mainCoroutine.StartCoroutine(StudioData.QuitStudio());
        }

        private void OnQuitStudioSuc(GameMsgBase msg)
        {
            GameMsg_S2C_QuitStudioSuc quitSucMsg = msg as GameMsg_S2C_QuitStudioSuc;
            if (quitSucMsg == null)
            {
                return;
            }

            // A role ID of 0 takes the direct quit path. Any other ID is handled as a kick: the
            // player's name is looked up in StudioData for the Studio_HostKick tip, and leaving
            // waits for OK.
            if (quitSucMsg.m_nRoleID == 0)
            {
                OnQuitStudio();
            }
            else
            {
                StudioPlayerInfo kickPlayer = StudioData.GetStudioPlayer(quitSucMsg.m_nRoleID);
                // The tip arguments start with an empty string and put the name in the second
                // slot, the same layout other GetTipsContent calls here use.
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_HostKick", new string[] { string.Empty, kickPlayer.m_strRoleName }), new CallBKNoData(OnQuitStudio));
            }
        }

        private void OnChangePlayerStateSuc(GameMsgBase msg)
        {
            GameMsg_S2C_StudioChangePlayerStateSuc ntf = msg as GameMsg_S2C_StudioChangePlayerStateSuc;
            if (ntf == null)
            {
                return;
            }
            // Writes the confirmed state onto the local player's entry m_Me, then calls
            // SwitchState.
            StudioData.m_Me.m_State = ntf.m_State;
            StudioData.SwitchState();
        }

        private void OnChangeCurtainSuc(GameMsgBase msg)
        {
            GameMsg_S2C_ChangeCurtainSuc ntf = msg as GameMsg_S2C_ChangeCurtainSuc;
            if (ntf == null)
            {
                return;
            }
            // The confirmation and the broadcast both apply the curtain index the same way through
            // ChangeCurtain.
            StudioData.ChangeCurtain(ntf.m_CurtainIndex);
        }

        private void OnNotifyChangeCurtain(GameMsgBase msg)
        {
            GameMsg_S2C_NotifyChangeCurtain ntf = msg as GameMsg_S2C_NotifyChangeCurtain;
            if (ntf == null)
            {
                return;
            }
            StudioData.ChangeCurtain(ntf.m_CurtainIndex);
        }
    }
}

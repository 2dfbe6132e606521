/*
 * Drives the amusement-park player interaction flow on the client. A click on another guest opens
 * the action picker, and server replies then move the UI through waiting, auto-walking and playing
 * stages. OnStart registers six network handlers, and each reply changes the shared flags
 * m_IsAutoSwitchStatus, m_IsInteractSender and m_IsOwnPlayingAni while hiding or restoring the
 * device and vehicle widgets. OnUpdate counts down the idle timeout armed by OverTimeHandle and
 * ticks every running InteractInfo, whose finish callback FinishAniPlay removes it from
 * m_InteractInfoList. InitWnd must run before any start message arrives, because entries are
 * appended to the list it creates without a null check.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Amusement;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Network.Vehicle;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// 乐园互动UI控制类
/// </summary>
public class AmusementUI_InteractMainCtrl : MonoBehaviour
{
    #region 序列化
    /// <summary>
    /// Action picker panel. Its ActionID and AmusementPlayerInstance hold the chosen action and
    /// target, and later server replies read them back from here.
    /// </summary>
    [SerializeField]
    AmusementUI_InteractionCtrl m_InteractionCtrl;

    /// <summary>
    /// Factory for the auto-pathing status panel, which AutoPathingInstance instantiates on first
    /// use.
    /// </summary>
    [SerializeField]
    CreatePrefab m_PrefabAutoPathing;

    [SerializeField]
    CreatePrefab m_PrefabInteractAccept;

    /// <summary>
    /// Seconds the waiting state may last before OnUpdate restores the UI and sends an
    /// end-interaction request. OverTimeHandle copies this value into m_IdleStateTime.
    /// </summary>
    [SerializeField]
    float m_IdleTime = 4.5f;

    /// <summary>
    /// Its GameObject is hidden while an interaction is pending, and its SceneID is sent when the
    /// main player has to dismount.
    /// </summary>
    [SerializeField]
    Vehicle_StateControl m_VehicleControl;

    /// <summary>
    /// Shown and hidden together with the vehicle control by SetObjStatus.
    /// </summary>
    [SerializeField]
    GameObject m_OffDeviceUI;
    #endregion

    #region 私有
    /// <summary>
    /// 乐园界面管理类
    /// </summary>
    AmusementUI_Control m_AmusementUI_Ctrl;

    /// <summary>
    /// 自动寻路控制类
    /// </summary>
    AutoPathing m_AutoPathingCtrl;

    /// <summary>
    /// 互动接受UI
    /// </summary>
    AmusementUI_InteractAccept m_InteractAccept;

    /// <summary>
    /// True while the idle countdown runs. It is cleared when the countdown fires, when the walk
    /// finishes, when the request is refused, and when a start result or start broadcast arrives.
    /// </summary>
    bool m_IsAutoSwitchStatus = false;
    float m_IdleStateTime = 0.0f;
    /// <summary>
    /// Set when the other player agreed to our request. OnStartInteractRes uses it to decide which
    /// side of the pair is the main player, then resets it.
    /// </summary>
    bool m_IsInteractSender = false;
    /// <summary>
    /// 互动信息列表
    /// </summary>
    List<InteractInfo> m_InteractInfoList;

    /// <summary>
    /// True from a successful start involving the main player until FinishAniPlay sees that
    /// interaction end.
    /// </summary>
    bool m_IsOwnPlayingAni;

    #endregion

    /// <summary>
    /// Instantiated on the first access and then reused, so the panel exists only once something
    /// needs it.
    /// </summary>
    public AutoPathing AutoPathingInstance
    {
        get
        {
            if (m_AutoPathingCtrl == null)
            {
                m_AutoPathingCtrl = m_PrefabAutoPathing.CreateItemPrefab<AutoPathing>();
            }
            return m_AutoPathingCtrl;
        }
    }

    /// <summary>
    /// Created from its prefab on first access, like AutoPathingInstance.
    /// </summary>
    public AmusementUI_InteractAccept InteractAccept
    {
        get
        {
            if (m_InteractAccept == null)
            {
                m_InteractAccept = m_PrefabInteractAccept.CreateItemPrefab<AmusementUI_InteractAccept>();
            }
            return m_InteractAccept;
        }
    }

    /// <summary>
    /// 自己的互动动画是否正在播放
    /// </summary>
    public bool IsOwnPlayingInteractAni
    {
        get
        {
            return m_IsOwnPlayingAni;
        }
    }

    #region MonoBehaviour
    /// <summary>
    /// The click listener exists only while the component is enabled, so clicks on guests are
    /// ignored while it is disabled. The removal in OnDisable must use the same key and handler.
    /// </summary>
    void OnEnable()
    {
        PrideLor.Client.Common.Messengers.Messenger<uint>.AddListener("AMUSEMENT_INTERACT_PLAYER_EVT", OnClickPlayer);
    }

    void OnDisable()
    {
        PrideLor.Client.Common.Messengers.Messenger<uint>.RemoveListener("AMUSEMENT_INTERACT_PLAYER_EVT", OnClickPlayer);
    }
    #endregion

    /// <summary>
    /// 打开互动UI
    /// </summary>
    /// <param name="amusementPlayer">乐园玩家</param>
    public void OpenInteractUI(AmusementPlayer amusementPlayer)
    {
        m_InteractionCtrl.InitUIView(amusementPlayer);
    }


    /// <summary>
    /// 初始化窗口
    /// </summary>
    public void InitWnd()
    {
        // Starts with the picker hidden and a fresh, empty list of running interactions, dropping
        // any earlier entries.
        m_InteractionCtrl.gameObject.SetActive(false);
        m_InteractInfoList = new List<InteractInfo>();
    }


    /// <summary>
    /// 初始化消息监听
    /// </summary>
    public void OnStart(NetMsgObserver netObserver)
    {
        // Registers one handler per server message type; none of the handlers below run until this
        // has been called.
        netObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChooseRes, OnChooseInteractActionRes);
        netObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InteractRequest, OnInteractRequestRes);
        netObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AgreeInteractRequset, OnSelfInteractRequest);
        netObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StartInteractResult, OnStartInteractRes);
        netObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SYNC_HorseDataNew, OnSyncVehicleState);
        netObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncOtherStartInteract, OnSyncOtherStartInteract);
    }


    public void OnUpdate(float deltaTime)
    { 
        // Timeout countdown. For example, with m_IdleTime 4.5 and frames of about 0.0167 s, zero
        // is reached after roughly 270 updates. The UI is then restored and one end request is
        // sent, because the flag is cleared in the same step.
        if (m_IsAutoSwitchStatus)
        {
            m_IdleStateTime -= deltaTime;
            if (m_IdleStateTime <= 0.0f)
            {
                RevertUIToDefault();
                m_IsAutoSwitchStatus = false;
                // 取消互动，恢复状态
                AmusementMsgSender.SendEndInteractRequestMsg();
            }
        }

        if (m_InteractInfoList != null)
        {
            // Ticks each running interaction and passes the end-request sender as the action the
            // entry may call.
            for (int i = 0; i < m_InteractInfoList.Count; i++)
            {
                m_InteractInfoList[i].OnUpdate(deltaTime, AmusementMsgSender.SendEndInteractRequestMsg);
            }
        }
    }


    /// <summary>
    /// 选择互动动画响应
    /// </summary>
    /// <param name="msg"></param>
    void OnChooseInteractActionRes(GameMsgBase msg)
    { 
        GameMsg_S2C_ChooseInteractActionRes resMsg = msg as GameMsg_S2C_ChooseInteractActionRes;
        if (resMsg != null)
        {
            // On success the main player waits for the target's answer: widgets are hidden, the
            // timeout is armed and the waiting text is shown. Any other result code selects a tip
            // key by appending the number, so result 3 reads Amusement_ChooseInteractActionRes_3.
            if (resMsg.m_nResult == (int)ChooseInteractActionRet.ERROR_OK)
            {
                // The looked-up info is only checked for existence here; the action ID comes from
                // the picker that sent the request.
                var info = StaticData.AmusementMgr.GetAmusementInteractInfoByID(m_InteractionCtrl.ActionID);
                if (info != null)
                {
                    SetObjStatus(false);
                    OverTimeHandle();
                    AutoPathingInstance.SetContent(SystemTips.GetTipsContent("Amusement_InteractApplyWaiting"));
                }
                else
                {
                    Debug.LogError("CAmusementInteractionInfo is null");
                }
            }
            else
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Amusement_ChooseInteractActionRes_" + resMsg.m_nResult + ""), null);
            }
        }
    }

    /// <summary>
    /// 其他玩家浏览，请求互动响应（自动消息）
    /// </summary>
    /// <param name="msg"></param>
    void OnInteractRequestRes(GameMsgBase msg)
    {
        GameMsg_S2C_InteractRequestRes resMsg = msg as GameMsg_S2C_InteractRequestRes;
        // Incoming requests are handled only while the player UI status is None; otherwise the
        // message is dropped without a reply.
        if (resMsg != null && AmusementData.InteractPlayerUIStatus == EInteractPlayerUIStatus.None)
        {
            var interactInfo = StaticData.AmusementMgr.GetAmusementInteractInfoByID(resMsg.m_nActionId);
            // With tips shown, the player gets an agree/refuse box, and the chosen answer is sent
            // in both cases. Only agreement enters the waiting state and stops any auto-walk.
            // Without tips the request is accepted at once.
            if (resMsg.m_IsShowTips)
            {
                var play = AmusementData.GetAmusementGuestById(resMsg.m_nRequestRoleId);
                string strContent = SystemTips.GetTipsContent("Amusement_InteractApplyTips", new string[] { string.Empty, play.m_RoleName, interactInfo.m_strName});
                InteractAccept.InitUIView(SystemTips.GetTipsContent("Amusement_AgreeInteract"), SystemTips.GetTipsContent("Amusement_RefuseInteract"), strContent, true, 5, (value) =>
                {
                    AmusementMsgSender.SendAgreeInteractRequestReq(EInteractPlayerUIStatus.None, value, interactInfo.m_strName);
                    if(value)
                    {
                        SetObjStatus(false);
                        OverTimeHandle();
                        StopSelfAutoMove(CommonLogicData.MainPlayer);
                        AutoPathingInstance.SetContent(SystemTips.GetTipsContent("Amusement_WaitingInteract"));
                    }
                });
                
            }
            else
            {
                SetObjStatus(false);
                OverTimeHandle();
                StopSelfAutoMove(CommonLogicData.MainPlayer);
                AutoPathingInstance.SetContent(SystemTips.GetTipsContent("Amusement_WaitingInteract"));
                AmusementMsgSender.SendAgreeInteractRequestReq(EInteractPlayerUIStatus.None, true, interactInfo.m_strName);
            }
        }
    }

    /// <summary>
    /// 自己发出的互动请求响应
    /// </summary>
    /// <param name="msg"></param>
    void OnSelfInteractRequest(GameMsgBase msg)
    { 
        GameMsg_S2C_AgreeInteractRequestRes resMsg = msg as GameMsg_S2C_AgreeInteractRequestRes;
        if (resMsg != null)
        {
            // Agreement makes the main player the inviter. The timeout is armed and the main
            // player auto-walks toward the target's stored position, and OnMoveFinished then asks
            // the server to start.
            if (resMsg.m_IsAgree)
            {
                m_IsInteractSender = true;
                SetObjStatus(false);
                // 倒计时
                OverTimeHandle();
                AutoPathingInstance.SetContent(SystemTips.GetTipsContent("Amusement_AutoPathing"));

                AmusementPlayer targetAmusementPlayer = m_InteractionCtrl.AmusementPlayerInstance;
                PlayerBase player = CommonLogicData.MainPlayer;
                Vector3 inviteePlayerPos = new Vector3(targetAmusementPlayer.m_fPosX, targetAmusementPlayer.m_fPosY, targetAmusementPlayer.m_fPosZ);
                if (player != null && player.MovementMotor != null)
                {
                    player.MovementMotor.AutoMove(inviteePlayerPos, 0.5f, OnMoveFinished);
                }
            }
            else
            {
                // A nonzero status of the other player picks a tip key such as
                // Amusement_AgreeInteractRes_2, while zero shows no box. The UI is restored in
                // either case.
                if (resMsg.m_nOtherPlayerStatus != 0)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Amusement_AgreeInteractRes_" + resMsg.m_nOtherPlayerStatus), null);
                }

                m_IsAutoSwitchStatus = false;
                RevertUIToDefault();
            }
        }
    }

    /// <summary>
    /// （先自己发，再服务器广播，最后根据status决定执行）医助互动开始响应
    /// </summary>
    /// <param name="Msg"></param>
    void OnStartInteractRes(GameMsgBase Msg)
    {
        // These run before the result is read, so both success and failure stop the timeout and
        // hide the auto-pathing panel.
        m_IsAutoSwitchStatus = false;
        AutoPathingInstance.HideUIView();

        GameMsg_S2C_StartInteractResult resMsg = Msg as GameMsg_S2C_StartInteractResult;
        if (resMsg != null)
        {
            if (resMsg.m_nError == (int)CanInteractResultErr.SUCCESS)
            {
                m_IsOwnPlayingAni = true;
                uint uiInviterID = 0;
                uint uiInviteeID = 0;
                // The sender flag decides the roles. As sender, the main player is the inviter and
                // the message's role is the invitee; otherwise the roles are reversed.
                if (m_IsInteractSender)
                {
                    uiInviterID = CommonLogicData.MainPlayerID;
                    uiInviteeID = resMsg.m_nRoleId;
                }
                else
                {
                    uiInviterID = resMsg.m_nRoleId;
                    uiInviteeID = CommonLogicData.MainPlayerID;
                }
                //如果玩家坐骑且非下马状态则取消坐骑
                if (CommonLogic.IsPlayerHasVehicle(CommonLogicData.MainPlayer))
                {
                        // A mounted main player asks the server to dismount before the animation,
                        // using the vehicle control's scene ID.
                        GameMsg_C2S_RequestCancelVehicle msg = new GameMsg_C2S_RequestCancelVehicle()
                        {
                            m_nSceneID = (ushort)m_VehicleControl.SceneID
                        };
                        NetworkMgr.SendMsg(msg);
                }
                PlayerBase beInviterPlayer = AmusementData.GetAmusementPlayerById(uiInviterID);
                PlayerBase inviterPlayer = AmusementData.GetAmusementPlayerById(uiInviteeID);
                // The entry is created as animator and reports back through FinishAniPlay when its
                // animation ends. Resetting the sender flag afterwards makes the next interaction
                // start without a role.
                InteractInfo interactInfo = new InteractInfo(this, beInviterPlayer, inviterPlayer, resMsg.m_nActionId, true, FinishAniPlay, PlayerStyleType.Amusement);
                m_InteractInfoList.Add(interactInfo);
                m_IsInteractSender = false;
            }
            else
            {
                RevertUIToDefault();
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Amusement_StartInteractRes_" + resMsg.m_nError + ""), null);
            }
        }
    }

    /// <summary>
    /// Called by an InteractInfo when its animation ends. Clears the interacting flag only if the
    /// main player took part, drops the entry, and sets the media volume back to 1 once no
    /// interaction is left. The UI is restored only when the main player's own animation ended.
    /// </summary>
    void FinishAniPlay(InteractInfo interactInfo)
    {
        if (null != interactInfo)
        {
            if (CommonLogicData.MainPlayer.Equals(interactInfo.m_BeInviterPlayer) || CommonLogicData.MainPlayer.Equals(interactInfo.m_InviterPlayer))
            {
                AmusementData.m_IsInteracting = false;
            }
        }
        // Remove returns false and changes nothing when the entry is not in the list.
        m_InteractInfoList.Remove(interactInfo);
        if (m_InteractInfoList.Count == 0)
        {
            MediaPlayerMgr.SetVolume(1.0f);
        }

        if (m_IsOwnPlayingAni && null != interactInfo && (CommonLogicData.MainPlayer.Equals(interactInfo.m_BeInviterPlayer) || CommonLogicData.MainPlayer.Equals(interactInfo.m_InviterPlayer)))
        {
            m_IsOwnPlayingAni = false;
            RevertUIToDefault();
        }
    }

    /// <summary>
    /// Forwards each vehicle-state sync, as cast, to every running interaction.
    /// </summary>
    void OnSyncVehicleState(GameMsgBase Msg)
    {
        GameMsg_S2C_SyncPlayerVehicleState msg = Msg as GameMsg_S2C_SyncPlayerVehicleState;
        if (m_InteractInfoList != null)
        {
            for (int i = 0; i < m_InteractInfoList.Count; i++)
            {
                m_InteractInfoList[i].OnSyncVehicle(msg);
            }
        }
    }

    /// <summary>
    /// 广播收到的开始互动玩家
    /// </summary>
    /// <param name="Msg"></param>
    void OnSyncOtherStartInteract(GameMsgBase Msg)
    {
        GameMsg_S2C_SyncOtherStartInteract msg = Msg as GameMsg_S2C_SyncOtherStartInteract;
        if (msg != null)
        {
            var beInviterPlayer = AmusementData.GetAmusementPlayerById(msg.m_nInviterRoleId);
            var inviterPlayer = AmusementData.GetAmusementPlayerById(msg.m_nBeInviterRoleId);
            // The entry plays as animator, and m_IsOwnPlayingAni is set, only when the message's
            // be-inviter ID is the main player. The interacting flag is set when the main player
            // is on either side.
            bool isAnimator = false;
            if (msg.m_nBeInviterRoleId == CommonLogicData.MainPlayerID)
            {
                m_IsOwnPlayingAni = true;
                isAnimator = true;
            }
            InteractInfo interactInfo = new InteractInfo(this, beInviterPlayer, inviterPlayer, msg.m_nInteractActionId, isAnimator, FinishAniPlay, PlayerStyleType.Amusement);
            m_InteractInfoList.Add(interactInfo);
            if (msg.m_nBeInviterRoleId == CommonLogicData.MainPlayerID || msg.m_nInviterRoleId == CommonLogicData.MainPlayerID)
            {
                AmusementData.m_IsInteracting = true;
            }
        }
        // Runs even when the cast fails, so any broadcast ends the waiting stage and clears the
        // sender role.
        AutoPathingInstance.HideUIView();
        m_IsAutoSwitchStatus = false;
        m_IsInteractSender = false;
    }


    /// <summary>
    /// 点击乐园玩家
    /// </summary>
    /// <param name="roleId">角色ID</param>
    void OnClickPlayer(uint roleId)
    {
        // Clicks on the main player's own avatar are ignored, and so are IDs not found among the
        // guests.
        if(roleId != CommonLogicData.MainPlayerID)
        {
            AmusementPlayer amusementPlayer = AmusementData.GetAmusementGuestById(roleId);
            if (amusementPlayer != null)
            {
                OpenInteractUI(amusementPlayer);
            }
        }
    }

    void OverTimeHandle()
    {
        // Restarts the countdown from the full m_IdleTime each time, so a new stage never inherits
        // a partly spent timeout.
        m_IdleStateTime = m_IdleTime;
        m_IsAutoSwitchStatus = true;
    }

    void OnMoveFinished()
    {
        // Arrival at the target stops the timeout, then requests the start with the action ID
        // picked earlier.
        m_IsAutoSwitchStatus = false;
        AmusementMsgSender.SendStartInteractRequestMsg(m_InteractionCtrl.ActionID);
    }

    /// <summary>
    /// 设置对象的状态
    /// </summary>
    void SetObjStatus(bool isEnable)
    {
        // false hides the device UI and the vehicle control while an interaction is pending; true
        // shows them again.
        m_OffDeviceUI.SetActive(isEnable);
        m_VehicleControl.gameObject.SetActive(isEnable);
    }

    /// <summary>
    /// 立即恢复UI到默认状态
    /// </summary>
    void RevertUIToDefault()
    {
        SetObjStatus(true);
        AutoPathingInstance.HideUIView();
    }

    /// <summary>
    /// Cancels any auto-walk of the given player, and does nothing when the player or its motor is
    /// missing.
    /// </summary>
    void StopSelfAutoMove(PlayerBase player)
    {
        if (player != null && player.MovementMotor != null)
        {
            player.MovementMotor.StopAutoMove();
        }
    }
}

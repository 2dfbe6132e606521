/*
 * Runs the room's player-to-player interaction flow. Clicking another player, through the
 * messenger event, opens a panel of actions. Choosing an action sends a choose request if the
 * target is free and within 4 units, and server replies then move the flow on. After the target
 * agrees, the requester walks to the target automatically and then asks to start. The target
 * either confirms in an accept dialog or accepts automatically. While waiting, the vehicle control
 * and listed UI are hidden, and an idle countdown restores them and sends an end-interaction
 * message if it runs out. Started interactions, the local player's or others', are kept as
 * InteractInfo entries that are ticked every frame and removed in FinishAniPlay.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Amusement;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Network.Vehicle;
using System.Collections.Generic;
using UnityEngine;

public class RoomUI_InteractionCtrl : NetMonoBehaviour
{
    [SerializeField]
    private OverlappedGrid m_OverlappedGrid;
    [SerializeField]
    private UIOverlappedGrid m_UIOverlappedGrid;
    [SerializeField]
    private UICheckboxExtern m_CheckBoxReCommond;
    [SerializeField]
    private float m_IdleTime = 4.5f;
    [SerializeField]
    private CreatePrefab m_PrefabAutoPathing;
    [SerializeField]
    private CreatePrefab m_PrefabInteractAccept;
    [SerializeField]
    private Vehicle_StateControl m_CommonVehicleControl;
    [SerializeField]
    private Vehicle_StateControl m_LanternVehicleControl;
    [SerializeField]
    private Vehicle_StateControl m_FairyVehicleControl;
    [SerializeField]
    private GameObject m_PanelAnchor;
    [SerializeField]
    private GameObject[] m_InteractNeedHideUI;
    /// <summary>
    /// Holds the action last chosen in RequestChooseInteractAction. It is reused to look up the
    /// action on the choose reply and to send the start request after the automatic move.
    /// </summary>
    private byte m_nActionID;
    private AutoPathing m_AutoPathingCtrl;
    private AmusementUI_InteractAccept m_InteractAccept;
    /// <summary>
    /// While true, OnUpdate counts m_IdleStateTime down. OverTimeHandle reloads it from m_IdleTime.
    /// </summary>
    private bool m_IsAutoSwitchStatus;
    private float m_IdleStateTime;
    /// <summary>
    /// Set when the local player's own request was agreed. OnStartInteractRes uses it to decide
    /// whether the local player is the host. It is cleared once an interaction starts.
    /// </summary>
    private bool m_IsInteractSender;
    /// <summary>
    /// Holds every interaction currently playing in the room, including those between other
    /// players.
    /// </summary>
    private List<InteractInfo> m_InteractInfoList;
    /// <summary>
    /// This flag and m_OwnInteractInfo mark the local player's own entry, so FinishAniPlay restores
    /// the UI only when that entry ends.
    /// </summary>
    private bool m_IsOwnPlayingAni;
    private InteractInfo m_OwnInteractInfo;
    /// <summary>
    /// Chosen in Start by room type and left unassigned for any other type.
    /// </summary>
    private Vehicle_StateControl m_VehicleControl;

    /// <summary>
    /// Looked up again from roleId on every access, and null when RoomData has no player data for
    /// that ID.
    /// </summary>
    public PrideLor.Client.Logic.Room.RoomPlayer OtherPlayer {
        get {
            RoomPlayerData playerData = PrideLor.Client.Logic.Room.RoomData.GetPlayerByID(roleId);
            return playerData != null ? playerData.mRoomPlayer : null;
        }
    }

    public byte ActionID {
        get { return m_nActionID; }
    }

    /// <summary>
    /// Created from the prefab on first access and reused afterwards. InteractAccept below works
    /// the same way.
    /// </summary>
    public AutoPathing AutoPathingInstance {
        get {
            if (m_AutoPathingCtrl == null) {
                m_AutoPathingCtrl = m_PrefabAutoPathing.CreateItemPrefab<AutoPathing>();
            }
            return m_AutoPathingCtrl;
        }
    }

    public AmusementUI_InteractAccept InteractAccept {
        get {
            if (m_InteractAccept == null) {
                m_InteractAccept = m_PrefabInteractAccept.CreateItemPrefab<AmusementUI_InteractAccept>();
            }
            return m_InteractAccept;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Subscribing here and unsubscribing in OnDisable means player clicks open the panel only
        // while this component is enabled.
        Messenger<uint>.AddListener("AMUSEMENT_INTERACT_PLAYER_EVT", OnClickPlayer);

    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger<uint>.RemoveListener("AMUSEMENT_INTERACT_PLAYER_EVT", OnClickPlayer);
    }

    public void OpenInteractUI(PrideLor.Client.Logic.Room.RoomPlayer roomPlayer)
    {
        InitUIView(roomPlayer.RoleID);
    }

    void Start()
    {
        // Registers one handler for each server message in the flow: choose reply, incoming
        // request, agree or refuse of the local player's request, start result, vehicle sync, and
        // other players starting an interaction.
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_ChooseRes, new NetMsgProcessor(OnGetRoomChooseInteractRes));
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_InteractRequest, new NetMsgProcessor(OnInteractRequestRes));
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_AgreeInteractRequset, new NetMsgProcessor(OnSelfInteractRequest));
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_StartInteractResult, new NetMsgProcessor(OnStartInteractRes));
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_SYNC_HorseDataNew, new NetMsgProcessor(OnSyncVehicleState));
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_SyncOtherStartInteract, new NetMsgProcessor(OnSyncOtherStartInteract));

        m_InteractInfoList = new List<InteractInfo>();
        m_PanelAnchor.SetActive(false);

        // Picks which vehicle control SetObjStatus hides while an interaction is pending.
        switch (RoomData.RoomType) {
            case CreateRoomType.Normal:
                m_VehicleControl = m_CommonVehicleControl;
                break;
            case CreateRoomType.Lantern:
                m_VehicleControl = m_LanternVehicleControl;
                break;
            case CreateRoomType.Fairy:
                m_VehicleControl = m_FairyVehicleControl;
                break;
        }
    }

    void Update()
    {
        OnUpdate(Time.deltaTime);
    }

    /// <summary>
    /// When the countdown reaches zero, the UI is restored, the countdown stops and an
    /// end-interaction message is sent. With the default 4.5 seconds this fires after about 270
    /// frames at 60 fps. Every tracked entry is then ticked and given the same end-message sender.
    /// </summary>
    public void OnUpdate(float deltaTime)
    {
        if (m_IsAutoSwitchStatus) {
            m_IdleStateTime -= deltaTime;
            if (m_IdleStateTime <= 0) {
                RevertUIToDefault();
                m_IsAutoSwitchStatus = false;
                RoomMsgSender.SendRoomEndInteractMsg();
            }
        }

        if (m_InteractInfoList != null) {
            for (int i = 0; i < m_InteractInfoList.Count; i++) {
                m_InteractInfoList[i].OnUpdate(deltaTime, RoomMsgSender.SendRoomEndInteractMsg);
            }
        }
    }

    /// <summary>
    /// Shows the panel, stores the target's roleId for OtherPlayer, resets to the Recommend tab and
    /// records the view type in RoomData.
    /// </summary>
    public void InitUIView(uint roleId)
    {
        m_PanelAnchor.SetActive(true);

        this.roleId = roleId;
        m_CheckBoxReCommond.CheckedInstantly = true;
        FillData(AmusementInteractActionType.Recommend);
        RoomData.UIViewType = EUIViewType.AmusementInteract;
    }

    private uint roleId;

    /// <summary>
    ///  请求选择娱乐互动动作
    /// </summary>
    /// <param name="actionId">娱乐互动动作ID</param>
    public void RequestChooseInteractAction(byte actionId)
    {
        // The action ID is stored before any check, so a failed check still leaves it set. The
        // panel is hidden in every case, including when OtherPlayer is null.
        m_nActionID = actionId;
        if (OtherPlayer != null) {
            if (OtherPlayer.IsBusy()) {
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("Amusement_OtherBusyness"));
            }
            else {
                var player = CommonLogicData.MainPlayer;
                var pos = new Vector3(OtherPlayer.m_fPosX, OtherPlayer.m_fPosY, OtherPlayer.m_fPosZ);

                // Distance is measured from the target's stored position fields. For example, a
                // target 5 units away only gets the out-of-distance toast and no request is sent.
                if (Vector3.Distance(player.cachedTransform.position, pos) > 4f) {
                    DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("Amusement_OutDistance"));
                }
                else {
                    RoomMsgSender.SendRoomChooseInteractMsg(OtherPlayer.RoleID, actionId);
                }
            }
        }

        HideUIView();
    }

    private void HideUIView()
    {
        RoomData.UIViewType = EUIViewType.None;
        m_PanelAnchor.SetActive(false);
    }

    private void FillData(AmusementInteractActionType type)
    {
        List<CAmusementInteractionInfo> interactInfos = null;
        // The Recommend tab uses the room's own action list, and other tabs query AmusementMgr by
        // type. A null list leaves the grid as it was.
        if (type == AmusementInteractActionType.Recommend) {
            interactInfos = RoomData.InteractActionList;
        }
        else {
            interactInfos = AmusementMgr.GetAmusementInteractInfoListByType(type);
        }

        if (interactInfos != null) {
            m_OverlappedGrid.RefreshGrid(interactInfos, this);
        }
    }

    private void OnClickBlocking()
    {
        HideUIView();
    }

    private void OnClickSuggestBtn()
    {
        FillData(AmusementInteractActionType.Recommend);
    }

    private void OnClickGoodBtn()
    {
        FillData(AmusementInteractActionType.Intimate);
    }

    private void OnClickFriendBtn()
    {
        FillData(AmusementInteractActionType.Friend);
    }

    private void OnClickFunnyBtn()
    {
        FillData(AmusementInteractActionType.Funny);
    }

    private void OnGetRoomChooseInteractRes(GameMsgBase Msg)
    {
        GameMsg_S2C_ChooseInteractActionRes msgRes = Msg as GameMsg_S2C_ChooseInteractActionRes;
        if (msgRes != null) {
            // On result 0 the vehicle and UI are hidden and the idle countdown starts while
            // waiting for the target. Any other result selects a tip by appending the code, so
            // result 3 reads "Amusement_ChooseInteractActionRes_3".
            if (msgRes.m_nResult == 0) {
                // 发送成功	
                CAmusementInteractionInfo info = AmusementMgr.GetAmusementInteractInfoByID(ActionID);
                if (info != null) {
                    SetObjStatus(false);
                    OverTimeHandle();
                    AutoPathingInstance.SetContent(SystemTips.GetTipsContent("Amusement_InteractApplyWaiting"));
                }
                else {
                    Debug.LogError("CAmusementInteractionInfo is null");
                }
            }
            else {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Amusement_ChooseInteractActionRes_" + msgRes.m_nResult));
            }
        }
    }

    private void OnInteractRequestRes(GameMsgBase msg)
    {
        GameMsg_S2C_InteractRequestRes msgRes = msg as GameMsg_S2C_InteractRequestRes;
        // Requests are ignored in Lobby rooms or while InteractPlayerUIStatus is anything other
        // than None.
        if (msgRes != null && RoomData.RoomType != CreateRoomType.Lobby && RoomData.InteractPlayerUIStatus == EInteractPlayerUIStatus.None) {
            // 请求进行互动
            CAmusementInteractionInfo interactInfo = AmusementMgr.GetAmusementInteractInfoByID(msgRes.m_nActionId);
            // With tips shown, the reply waits for the dialog callback, which sends the accept or
            // refuse choice and hides UI and starts the countdown only on accept. Without tips,
            // the request is accepted at once.
            if (msgRes.m_IsShowTips) {
                PlayerBase playerRes = RoomData.GetRoomPlayerByID(msgRes.m_nRequestRoleId);
                var content = SystemTips.GetTipsContent("Amusement_InteractApplyTips", new string[] { string.Empty, playerRes.RoleAttr.RoleName, interactInfo.m_strName });

                InteractAccept.InitUIView(SystemTips.GetTipsContent("Amusement_AgreeInteract"), SystemTips.GetTipsContent("Amusement_RefuseInteract"), content, true, 5f, (bool value) => {
                    RoomMsgSender.SendRoomAcceptInteractReqMsg(EInteractPlayerUIStatus.None, value, interactInfo.m_strName);
                    if (value) {
                        SetObjStatus(false);
                        OverTimeHandle();
                        AutoPathingInstance.SetContent(SystemTips.GetTipsContent("Amusement_WaitingInteract"));
                    }
                });
            }
            else {
                SetObjStatus(false);
                OverTimeHandle();
                AutoPathingInstance.SetContent(SystemTips.GetTipsContent("Amusement_WaitingInteract"));
                RoomMsgSender.SendRoomAcceptInteractReqMsg(EInteractPlayerUIStatus.None, true, interactInfo.m_strName);
            }
        }
    }

    private void OnSelfInteractRequest(GameMsgBase msg)
    {
        GameMsg_S2C_AgreeInteractRequestRes msgRes = msg as GameMsg_S2C_AgreeInteractRequestRes;
        if (msgRes != null) {
            // On agree, the local player becomes the sender, the UI is hidden, the countdown
            // starts and the player auto-moves to within 0.5 of the target. OnMoveFinished then
            // sends the start request.
            if (msgRes.m_IsAgree) {
                m_IsInteractSender = true;
                SetObjStatus(false);
                OverTimeHandle();
                AutoPathingInstance.SetContent(SystemTips.GetTipsContent("Amusement_AutoPathing"));
                PlayerBase player = CommonLogicData.MainPlayer;
                Vector3 otherPlayerPos = new Vector3(OtherPlayer.m_fPosX, OtherPlayer.m_fPosY, OtherPlayer.m_fPosZ);
                if (player != null && player.MovementMotor != null) {
                    player.MovementMotor.AutoMove(otherPlayerPos, 0.5f, OnMoveFinished);
                }
            }
            else {
                // 拒绝互动																											
                if (msgRes.m_nOtherPlayerStatus != 0) {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Amusement_AgreeInteractRes_" + msgRes.m_nOtherPlayerStatus));
                }
                m_IsAutoSwitchStatus = false;
                RevertUIToDefault();
            }
        }
    }

    private void OnStartInteractRes(GameMsgBase Msg)
    {
        // The countdown and the waiting panel are cleared before the message is checked, so this
        // happens on errors too.
        m_IsAutoSwitchStatus = false;
        AutoPathingInstance.HideUIView();

        GameMsg_S2C_StartInteractResult msgRes = Msg as GameMsg_S2C_StartInteractResult;
        if (msgRes != null) {
            if (msgRes.m_nError == 0) {
                m_IsOwnPlayingAni = true;

                // 进行互动动作									
                uint hostRoleID = 0;
                uint otherRoleID = 0;
                // The local player is host only if it sent the request, with the message's role as
                // partner. Otherwise the roles are swapped.
                if (m_IsInteractSender) {
                    hostRoleID = CommonLogicData.MainPlayerID;
                    otherRoleID = msgRes.m_nRoleId;
                }
                else {
                    hostRoleID = msgRes.m_nRoleId;
                    otherRoleID = CommonLogicData.MainPlayerID;
                }

                // A dismount request is sent first if the local player has a vehicle, using the
                // SceneID of the control chosen in Start.
                if (CommonLogic.IsPlayerHasVehicle(CommonLogicData.MainPlayer)) {
                    NetworkMgr.SendMsg(new GameMsg_C2S_RequestCancelVehicle() {
                        m_nSceneID = (ushort)m_VehicleControl.SceneID
                    });
                }

                var hostPlayer = RoomData.GetRoomPlayerByID(hostRoleID);
                var otherPlayer = RoomData.GetRoomPlayerByID(otherRoleID);
                // The entry is flagged as the local player's own and remembered as
                // m_OwnInteractInfo. The sender flag is then cleared for the next round.
                var info = new InteractInfo(this, hostPlayer, otherPlayer, msgRes.m_nActionId, true, FinishAniPlay, PlayerStyleType.Room);
                m_InteractInfoList.Add(info);
                m_OwnInteractInfo = info;
                m_IsInteractSender = false;
            }
            else {
                RevertUIToDefault();
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Amusement_StartInteractRes_" + msgRes.m_nError));
            }
        }
    }

    void FinishAniPlay(InteractInfo interactInfo)
    {
        // Media volume is set to 1 once no interaction remains in the list.
        m_InteractInfoList.Remove(interactInfo);
        if (m_InteractInfoList.Count == 0) {
            MediaPlayerMgr.SetVolume(1);
        }

        // The UI is restored only when the entry that finished is the local player's own, not an
        // interaction between other players.
        if (m_IsOwnPlayingAni && interactInfo == m_OwnInteractInfo) {
            m_IsOwnPlayingAni = false;
            m_OwnInteractInfo = null;
            RevertUIToDefault();
        }
    }

    void OnSyncVehicleState(GameMsgBase Msg)
    {
        GameMsg_S2C_SyncPlayerVehicleState msgRes = Msg as GameMsg_S2C_SyncPlayerVehicleState;
        if (m_InteractInfoList != null) {
            for (int i = 0; i < m_InteractInfoList.Count; i++) {
                // Every tracked interaction gets the vehicle sync message so it can react to
                // riders.
                m_InteractInfoList[i].OnSyncVehicle(msgRes);
            }
        }
    }

    void OnSyncOtherStartInteract(GameMsgBase Msg)
    {
        GameMsg_S2C_SyncOtherStartInteract msgRes = Msg as GameMsg_S2C_SyncOtherStartInteract;
        if (msgRes != null) {
            // 进行互动动作									
            PlayerBase hostPlayer = RoomData.GetRoomPlayerByID(msgRes.m_nInviterRoleId);
            PlayerBase otherPlayer = RoomData.GetRoomPlayerByID(msgRes.m_nBeInviterRoleId);
            var isPlayOwnAni = false;

            // Only the invitee flags the entry as its own here, so a local inviter's entry from
            // this message is not marked as own.
            if (msgRes.m_nBeInviterRoleId == CommonLogicData.MainPlayerID) {
                m_IsOwnPlayingAni = true;
                isPlayOwnAni = true;
            }

            var info = new InteractInfo(this, hostPlayer, otherPlayer, msgRes.m_nInteractActionId, isPlayOwnAni, FinishAniPlay, PlayerStyleType.Room);
            m_InteractInfoList.Add(info);
            if (isPlayOwnAni) {
                m_OwnInteractInfo = info;
            }
        }

        // Runs whether or not the message cast succeeded, closing any waiting state.
        AutoPathingInstance.HideUIView();
        m_IsAutoSwitchStatus = false;
        m_IsInteractSender = false;
    }

    void OnClickPlayer(uint roleId)
    {
        // Clicks on the local player are ignored, and clicks on players missing from RoomData open
        // nothing.
        if (roleId != CommonLogicData.MainPlayerID) {
            RoomPlayerData targetRoomPlayerData = RoomData.GetPlayerByID(roleId);

            if (targetRoomPlayerData != null) {
                OpenInteractUI(targetRoomPlayerData.mRoomPlayer);
            }
        }
    }

    void OverTimeHandle()
    {
        // Each wait starts a fresh full countdown of m_IdleTime seconds.
        m_IdleStateTime = m_IdleTime;
        m_IsAutoSwitchStatus = true;
    }

    void OnMoveFinished()
    {
        // Reaching the target stops the countdown before the start request. The reply is handled
        // in OnStartInteractRes.
        m_IsAutoSwitchStatus = false;
        RoomMsgSender.SendRoomStartInteractMsg(ActionID);
    }

    void SetObjStatus(bool isEnable)
    {
        // false hides the vehicle control and each listed UI object, and true shows them again.
        UIUtils.SetActive(m_VehicleControl, isEnable);
        if (m_InteractNeedHideUI != null) {
            for (int i = 0; i < m_InteractNeedHideUI.Length; i++) {
                UIUtils.SetActive(m_InteractNeedHideUI[i], isEnable);
            }
        }
    }

    void RevertUIToDefault()
    {
        // Called on timeout, refusal, start error and the end of the local player's own animation.
        SetObjStatus(true);
        AutoPathingInstance.HideUIView();
    }
}

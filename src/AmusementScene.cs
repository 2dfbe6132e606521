/*
 * Sets up an amusement-park scene from the current scene behaviour's stand-position groups: group
 * 0 gives the spawn point, group 2 the photo-mode camera, group 3 template models for pick-up
 * items and group 4 the parent for spawned pick-up models. Clicking a scene item walks the main
 * player to it, then sends a use or pick-up request, choosing the group-amuse message when
 * AmusementData.m_isCatWalk is set. Event handlers are added as components on first use and cached
 * per event. Pick-up models are keyed by point ID and are shown or hidden whenever refresh info
 * arrives from the server.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Amusement;
using static PrideLor.Client.Data.StaticData;
using System;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.Vehicle;

public class AmusementScene : IAmusementScene
{

    /// <summary>
    /// Serialized backing field for IsCatWalk; the request methods below branch on
    /// AmusementData.m_isCatWalk rather than on this field.
    /// </summary>
    [SerializeField]
    private bool m_isCatWalk;
    public override bool IsCatWalk
    {
        get { return m_isCatWalk; }
        set { m_isCatWalk = value; }
    }

    /// <summary>
    /// Only element 0 is read, by PlayerEnterScene and NewPlayerEnter; it stays null when the scene
    /// has no stand-position group 0.
    /// </summary>
    private Transform[] m_NewPlayerPos;//开场最开始玩家布点的位置

    /// <summary>
    /// Item the player last clicked, set in OnClickGameObject and cleared by
    /// RequestStopUseAmusementItem; the request and effect methods read its ItemIndex.
    /// </summary>
    private SceneItem m_CurSceneItem;

    /// <summary>
    /// Cache of handler components per event, filled lazily by GetSceneEventHandle; GetCurDockTrans
    /// reads it directly before deciding whether to create one.
    /// </summary>
    private Dictionary<AmusementEvent, ISceneEventHandle> m_AmusementEventHandleDic;
    /// <summary>
    /// Event-to-component-type table, built once on the first cache miss in GetSceneEventHandle.
    /// </summary>
    private Dictionary<AmusementEvent, Type> m_AmusementEventHandleTypeDic;

    private SpringCameraControl m_SpringCameraControl;

    /// <summary>
    /// Element 1's Camera component becomes m_PhotoModeCamera.
    /// </summary>
    private Transform[] m_PhotoModeTrasnArr;//布点的拍照模式Camera位置
    public Transform[] PhotoModeTrasnArr { get { return m_PhotoModeTrasnArr; } }

    /// <summary>
    /// Both masks are captured once in Awake so ShowPhotoMode can always restore the scene camera's
    /// original mask.
    /// </summary>
    private int m_SceneCullingMask;
    private int m_PhotoModeCullingMask;
    private Camera m_SceneCamera;
    private Camera m_PhotoModeCamera;

    /// <summary>
    /// Set by RefreshModelPoint from the last pick-up model it shows.
    /// </summary>
    private float m_LoadingTime;
    private float m_ToastShowTime;
    private float m_StayTime;
    public float LoadingTime { get { return m_LoadingTime; } }
    public float StayTime { get { return m_StayTime; } }

    /// <summary>
    /// Keys are positive point IDs; each model's SceneItem gets the negated ID, so lookups negate
    /// ItemIndex back (an index of -5 finds key 5).
    /// </summary>
    private Dictionary<int, PickUpItemBehaviour> m_PickUpModels = new Dictionary<int, PickUpItemBehaviour>();//拾物关卡 ， PointIndex 和 模型
    /// <summary>
    /// Keys are 1-based positions in stand-position group 3 (transform 0 gets key 1) and are
    /// matched against the static data's model ID.
    /// </summary>
    private Dictionary<int, GameObject> m_PickUpSelectModelDict = new Dictionary<int, GameObject>();//拾物关卡待选择模型

    /// <summary>
    /// Reads camera and stand-position data from the current scene behaviour; when there is none,
    /// nothing is set up and SceneBehaviourHandler is not added.
    /// </summary>
    void Awake()
    {
        SceneBehaviourBase controller = CommonLogicData.CurrentSceneBehaviour;
        if (controller != null)
        {
            CSceneCamera cameraCtrl = controller.CameraControl as CSceneCamera;
            PlayerBase player = CommonLogicData.MainPlayer;

            if ((cameraCtrl) != null)
            {
                this.m_SceneCamera = cameraCtrl.TargetCamera;
                if (this.m_SceneCamera != null)
                {
                    // Saved so photo mode can subtract layers and later put this exact mask back.
                    this.m_SceneCullingMask = this.m_SceneCamera.cullingMask;
                }

                this.m_SpringCameraControl = cameraCtrl.SpringControl;
                if (this.m_SpringCameraControl != null && player != null)
                {
                    // Makes the spring camera follow the main player from the start.
                    m_SpringCameraControl.PlayerTran = player.cachedTransform;
                }
            }

            // player position
            IStandPlayerPosition[] standPos = controller.StandPlayerPosition;
            if (standPos != null)
            {
                int count = standPos.Length;

                IStandPlayerPosition standPosition = null;

                if (count > 0)
                {
                    standPosition = controller.StandPlayerPosition[0];
                    if (standPosition != null)
                    {
                        this.m_NewPlayerPos = standPosition.PlayerPosition;
                    }
                }

                // Group 2 holds photo-mode points; at least two transforms are needed because the
                // camera sits on the second one.
                if (count > 2)
                {
                    standPosition = standPos[2];
                    if (standPosition != null)
                    {
                        this.m_PhotoModeTrasnArr = standPosition.PlayerPosition;
                        if (this.m_PhotoModeTrasnArr.Length > 1)
                        {
                            Transform trans = this.m_PhotoModeTrasnArr[1];

                            if (trans != null)
                            {
                                // The Camera component on that transform, if any; without one
                                // photo mode only toggles the spring camera and scene mask.
                                this.m_PhotoModeCamera = trans.camera;

                                if (this.m_PhotoModeCamera != null)
                                {
                                    this.m_PhotoModeCullingMask = this.m_PhotoModeCamera.cullingMask;
                                }
                            }
                        }
                    }
                }

                if (count > 3)
                {
                    standPosition = standPos[3];
                    if (standPosition != null)
                    {
                        Transform[] storeModelPoints = standPosition.PlayerPosition;
                        Transform info = null;
                        // Null entries are skipped but still advance i, so keys can have gaps;
                        // e.g. transforms [A, null, C] give keys 1 and 3.
                        for (int i = 0; i < storeModelPoints.Length; i++)
                        {
                            info = storeModelPoints[i];
                            if (info != null)
                            {
                                m_PickUpSelectModelDict.Add((i + 1), info.gameObject);
                            }
                        }
                    }
                }

                // Stays null when group 4 is missing, in which case spawned pick-up models are
                // left at the scene root.
                Transform poolTransform = null;
                if (count > 4)
                {
                    standPosition = standPos[4];
                    if (standPosition != null)
                    {
                        if (standPosition.PlayerPosition.Length > 0)
                        {
                            if (standPosition.PlayerPosition[0] != null)
                            {
                                poolTransform = standPosition.PlayerPosition[0];
                            }
                        }

                    }
                }

                // Must come after group 3 has filled m_PickUpSelectModelDict, since
                // CreatePickUpModel looks templates up there.
                CreatePickUpModel(poolTransform);
            }

            gameObject.AddComponent<SceneBehaviourHandler>();
        }
    }

    void Start()
    {
        // Each pick-up refresh message from the server re-runs RefreshModelPoint.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PickUpItemRefreshInfo, OnPickUpItemRefreshInfo);
    }

    /// <summary>
    /// Routes a server event to its handler component, creating that component the first time the
    /// event is seen.
    /// </summary>
    void SetAmusementEvent(AmusementEventParam param)
    {
        ISceneEventHandle se = GetSceneEventHandle(param.EventID);
        if (se != null)
        {
            se.OnHandleEvent(param);
        }
        else
        {
            Debug.LogError("AmusementScene.SetAmusementEvent ISceneEventHandle can not be null, eventId:" + param.EventID);
        }
    }

    /// <summary>
    /// Returns the cached handler for the event, or adds a new component of the mapped type to this
    /// object, calls Init on it when it supports ISceneEventInit and caches it. Returns null, after
    /// logging, when the type is unmapped or unusable, and nothing is cached then, so the next call
    /// tries again.
    /// </summary>
    ISceneEventHandle GetSceneEventHandle(AmusementEvent eventType)
    {
        ISceneEventHandle se = null;
        if (this.m_AmusementEventHandleDic == null)
        {
            this.m_AmusementEventHandleDic = new Dictionary<AmusementEvent, ISceneEventHandle>();
        }
        this.m_AmusementEventHandleDic.TryGetValue(eventType, out se);
        if (se == null)
        {
            if (this.m_AmusementEventHandleTypeDic == null)
            {
                this.m_AmusementEventHandleTypeDic = new Dictionary<AmusementEvent, Type>();
                this.m_AmusementEventHandleTypeDic[AmusementEvent.MerryGoRound] = typeof(SceneEvent_MerryGoRound);
                this.m_AmusementEventHandleTypeDic[AmusementEvent.ExtraExp] = typeof(SecenEvent_ExtraExp);
                this.m_AmusementEventHandleTypeDic[AmusementEvent.PushSwing] = typeof(SceneEvent_PushSwing);
                this.m_AmusementEventHandleTypeDic[AmusementEvent.UnderseaBoat] = typeof(SceneEvent_UnderseaBoat);
                this.m_AmusementEventHandleTypeDic[AmusementEvent.MiniTrain] = typeof(SceneEvent_Transport);
                // The pendulum ride and swing carousel reuse the merry-go-round handler type, but each
                // event gets its own component instance and its own Init call.
                this.m_AmusementEventHandleTypeDic[AmusementEvent.PendulumRide] = typeof(SceneEvent_MerryGoRound);
                this.m_AmusementEventHandleTypeDic[AmusementEvent.SwingCarousel] = typeof(SceneEvent_MerryGoRound);
            }

            Type comType = null;
            this.m_AmusementEventHandleTypeDic.TryGetValue(eventType, out comType);
            // An event with no entry leaves comType null; IsAssignableFrom(null) is false, so it
            // lands in this error branch.
            if (!typeof(ISceneEventHandle).IsAssignableFrom(comType) || !typeof(Component).IsAssignableFrom(comType))
            {
                Debug.LogError("AmusementScene.GetSceneEventHandle type get wrong. eventType:" + eventType);
            }
            else
            {
                Component com = this.gameObject.AddComponent(comType);
                if (com == null)
                {
                    Debug.LogError("AmusementScene.GetSceneEventHandle AddComponent failed. eventType:" + eventType);
                }
                else
                {
                    se = com as ISceneEventHandle;
                    if (se == null)
                    {
                        // Removes the component just added so a failed conversion leaves no stray
                        // component behind.
                        GameObject.Destroy(com);
                        Debug.LogError("AmusementScene.GetSceneEventHandle comp can not convert to ISceneEventHandle. eventType:" + eventType);
                    }
                    else
                    {
                        ISceneEventInit init = se as ISceneEventInit;
                        if (init != null)
                        {
                            // Runs once per created handler, before it is cached, so the shared
                            // merry-go-round type learns which event it serves.
                            init.Init(eventType);
                        }

                        this.m_AmusementEventHandleDic[eventType] = se;
                    }
                }
            }
        }

        return se;
    }

    void OnClickItem(GameObject go)
    {
        OnClickGameObject(go, RequestUseAmusementObject);
    }

    void OnClickModel(GameObject go)
    {
        OnClickGameObject(go, RequestPickUpAmusementItem);
    }

    //走向选择的模型
    void OnClickGameObject(GameObject go, MovementMotor.OnFinished onFinished)
    {
        if (go != null)
        {
            if (AmusementData.m_MePoseID != 0)
            {
                AmusementMgr.RequestStopPose();
            }

            if (AmusementData.m_MeItemIndex == 0 && !VehicleData.IsOnVehicle)
            {
                SceneItem sceneItem = go.GetComponent<SceneItem>();
                if (sceneItem != null)
                {
                    m_CurSceneItem = sceneItem;
                    SceneBehaviourBase curSB = CommonLogicData.CurrentSceneBehaviour;
                    if (curSB != null)
                    {
                        curSB.CurSceneItem = m_CurSceneItem;
                    }

                    PlayerBase player = CommonLogicData.MainPlayer;
                    if (player != null && player.MovementMotor != null)
                    {
                        player.MovementMotor.StopAutoMove();
                        player.MovementMotor.AutoMove(sceneItem.Center.position, sceneItem.Distance, onFinished);
                    }
                }
            }
        }
    }

    void OnForbiddenCarrousel(GameObject go)
    {
        //在游乐场中拿着气球不能使用娱乐项目
        if (AmusementData.m_MeItemIndex == 0 && !VehicleData.IsOnVehicle)
        {
            // Falls back to MuMa when the object has no SceneItem; the tips key is built from the
            // enum name, e.g. "Amusement_Forbid_MuMa".
            AmusementDevice device = AmusementDevice.MuMa;
            SceneItem sceneItem = go.GetComponent<SceneItem>();
            if (sceneItem != null)
            {
                device = sceneItem.DeviceType;
            }
            string tips = SystemTips.GetTipsContent("Amusement_Forbid_" + device.ToString());
            TipsBoxMgr.ShowOKTipsBox(tips, null);
        }
    }

    void OnForbiddenPushSwing()
    {
        if (AmusementData.m_MeItemIndex == 0 && !VehicleData.IsOnVehicle)
        {
            string tips = SystemTips.GetTipsContent("Amusement_PushSwing");
            TipsBoxMgr.ShowOKTipsBox(tips, null);
        }
    }

    /// <summary>
    /// Called on arrival at a clicked device; the index is cast to byte, so values above 255 wrap
    /// (300 becomes 44).
    /// </summary>
    void RequestUseAmusementObject()
    {
        if (m_CurSceneItem != null)
        {
            if (AmusementData.m_isCatWalk)
            {
                GameMsg_C2S_GroupAmuse_DoDevice msg = new GameMsg_C2S_GroupAmuse_DoDevice();
                msg.m_nDeviceID = (byte)this.m_CurSceneItem.ItemIndex;
                msg.m_bLeave = false;
                NetworkMgr.SendMsg(msg);
            }
            else
            {
                AmusementActionParam_UseItem param = new AmusementActionParam_UseItem();
                param.m_ItemIndex = (byte)this.m_CurSceneItem.ItemIndex;
                NetworkMgr.SendMsg(new GameMsg_C2S_DoAmusementAction { m_ActionType = param.ActionType, m_Param = param });
            }
        }

    }

    /// <summary>
    /// Clears the current item first; in cat-walk mode leaving is sent as device ID 0 with the
    /// leave flag set.
    /// </summary>
    void RequestStopUseAmusementItem()
    {
        if (m_CurSceneItem != null)
        {
            this.m_CurSceneItem = null;
        }

        if (AmusementData.m_isCatWalk)
        {
            GameMsg_C2S_GroupAmuse_DoDevice msg = new GameMsg_C2S_GroupAmuse_DoDevice();
            msg.m_nDeviceID = 0;
            msg.m_bLeave = true;
            NetworkMgr.SendMsg(msg);
        }
        else
        {
            AmusementActionParam_StopUseItem param = new AmusementActionParam_StopUseItem();
            NetworkMgr.SendMsg(new GameMsg_C2S_DoAmusementAction { m_ActionType = param.ActionType, m_Param = param });
        }
    }

    /// <summary>
    /// Negates the pick-up model's index back to its positive point ID; no request is sent while
    /// AmusementData.m_IsInteracting is set.
    /// </summary>
    void RequestPickUpAmusementItem()
    {
        if (!AmusementData.m_IsInteracting)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_PickUpItemReq { m_PointId = -m_CurSceneItem.ItemIndex });
        }
    }

    /// <summary>
    /// Moves every scene item object to a different layer before switching to the device UI;
    /// FinishUseAmusementItem passes the layers swapped and the flag flipped to undo it.
    /// </summary>
    void PrepareUseAmusementItem(BehaviourUIType behaviourUIType)
    {
        if (CSceneBehaviour.Current != null)
        {

            Dictionary<int, ISceneItem> map = CSceneBehaviour.Current.GetSceneItemMap();

            foreach (KeyValuePair<int, ISceneItem> kvp in map)
            {
                CommonFunc.SetLayer(kvp.Value.Go, GameLayer.Scene, false, GameLayer.Scene_UI);
            }
        }
        AmusementMgr.ChangeToDeviceUI(behaviourUIType);
    }

    void FinishUseAmusementItem()
    {
        if (CSceneBehaviour.Current != null)
        {
            Dictionary<int, ISceneItem> map = CSceneBehaviour.Current.GetSceneItemMap();

            foreach (KeyValuePair<int, ISceneItem> kvp in map)
            {
                CommonFunc.SetLayer(kvp.Value.Go, GameLayer.Scene_UI, true, GameLayer.Scene);
            }
        }
        AmusementMgr.ChangeToRoomUI();
    }

    /// <summary>
    /// Only the main player is moved; any other player in the param is ignored.
    /// </summary>
    void OnPlayerTeleport(TeleportParam param)
    {
        if (param != null)
        {
            PlayerBase player = param.m_Player.GetComponent<PlayerBase>();
            if (player != null && CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
            {
                player.cachedTransform.position = param.m_Trans.position;
                // Lets a component on the player push the new position to the server;
                // DontRequireReceiver avoids an error when none handles it.
                player.SendMessage("RequestSyncMoveInfo", SendMessageOptions.DontRequireReceiver);
            }
        }
    }


    //根据拾物位置信息  创建相关model
    void CreatePickUpModel(Transform ModelParent)
    {
        if (PrideLor.Client.Data.StaticData.AmusementMgr.AmusementPickUpItemInfo != null)
        {
            GameObject go = null;
            PrideLor.Client.Data.Amusement.AmusementPickUpItemInfo pickUpPoint = null;
            for (int i = 0; i < PrideLor.Client.Data.StaticData.AmusementMgr.AmusementPickUpItemInfo.Count; i++)
            {
                pickUpPoint = PrideLor.Client.Data.StaticData.AmusementMgr.AmusementPickUpItemInfo[i];
                if (pickUpPoint.ID == AmusementData.m_SceneId)
                {
                    if (m_PickUpSelectModelDict.TryGetValue((int)pickUpPoint.m_ModelID, out go))
                    {
                        GameObject goNew = GameObject.Instantiate(go) as GameObject;
                        PickUpItemBehaviour pickUpItemBehaviour = goNew.GetComponent<PickUpItemBehaviour>();
                        // The copy starts at the scene root, so Pos is also its world position,
                        // and SetParent keeps that world position when attaching.
                        goNew.transform.localPosition = pickUpPoint.Pos;
                        goNew.transform.localRotation = Quaternion.identity;
                        goNew.transform.localScale = Vector3.one;
                        goNew.transform.SetParent(ModelParent);
                        // Dictionary.Add throws if two entries for this scene share a point ID.
                        m_PickUpModels.Add(pickUpPoint.m_PointID, pickUpItemBehaviour);
                        pickUpItemBehaviour.SceneItem.SetIndex(-pickUpPoint.m_PointID);
                    }
                }
            }
        }
    }

    //剔除了之前的模型
    void RefreshModelPoint()
    {
        if (AmusementData.m_PickUpItemRefreshInfo != null)
        {
            PickUpItemBehaviour pickUpItemBehaviour = null;
            foreach (KeyValuePair<int, PickUpItemBehaviour> kv in m_PickUpModels)
            {
                pickUpItemBehaviour = kv.Value;
                if (AmusementData.m_PickUpItemRefreshInfo.ContainsKey(kv.Key) && !AmusementData.m_PickUpItemRefreshInfo[kv.Key])
                {
                    pickUpItemBehaviour.OnShow();
                    m_LoadingTime = pickUpItemBehaviour.LoadingTime;
                    m_StayTime = pickUpItemBehaviour.StayTime;
                }
                else
                {
                    pickUpItemBehaviour.OnHide();
                }
            }
        }
    }

    // 活动光效
    public void SetEffectActive(PickUpLucky lucky)
    {
        PickUpItemBehaviour pickUpItemBehaviour = null;
        int id = -this.m_CurSceneItem.ItemIndex;
        if (m_PickUpModels.TryGetValue(id, out pickUpItemBehaviour))
        {
            pickUpItemBehaviour.SetEffectActive(lucky);
        }
    }

    public void SetEffectDisActive()
    {
        PickUpItemBehaviour pickUpItemBehaviour = null;
        int id = -this.m_CurSceneItem.ItemIndex;
        if (m_PickUpModels.TryGetValue(id, out pickUpItemBehaviour))
        {
            pickUpItemBehaviour.DisableEffect();
        }
    }

    /// <summary>
    /// Each listed player gets a child created; those with a guest record are placed, the main
    /// player at spawn point 0 and others at their server position and yaw.
    /// </summary>
    public void PlayerEnterScene(bool bNewStyle)
    {
        List<uint> listIds = AmusementData.ListIDs;

        for (int count = listIds.Count, i = 0; i < count; i++)
        {
            PlayerBase player = AmusementData.GetAmusementPlayerById(listIds[i]);
            Transform trans = player.cachedTransform;
            Vector3 position = Vector3.zero;
            float rotationY = 0.0f;

            ChildManager.CreatNewChild(player);

            AmusementPlayer amusementPlayer = AmusementData.GetAmusementGuestById(player.RoleAttr.RoleID);
            if (amusementPlayer != null)
            {
                if (CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
                {
                    trans.position = this.m_NewPlayerPos[0].position;
                    trans.rotation = this.m_NewPlayerPos[0].rotation;
                }
                else
                {
                    position = player.RoleAttr.RolePosition;
                    // Lifts other players slightly above their stored height.
                    position.y += 0.01f;
                    rotationY = player.RoleAttr.RoleOrient;
                    trans.position = position;
                    trans.rotation = Quaternion.Euler(Vector3.up * rotationY);
                }

                if (bNewStyle)
                {
                    player.CurrentStyle = PlayerStyleType.Amusement;
                }
            }
        }
    }

    /// <summary>
    /// Unlike PlayerEnterScene, always applies the amusement style and always uses spawn point 0.
    /// </summary>
    public override void NewPlayerEnter(PlayerBase player)
    {
        if (player != null)
        {
            Transform trans = player.cachedTransform;
            trans.position = this.m_NewPlayerPos[0].position;
            trans.rotation = this.m_NewPlayerPos[0].rotation;

            player.CurrentStyle = PlayerStyleType.Amusement;
        }
    }

    /// <summary>
    /// Uses the cached handler if it is a transport; otherwise creates one only for MiniTrain or
    /// UnderseaBoat, so other events return null.
    /// </summary>
    public override Transform GetCurDockTrans(AmusementEvent eventType)
    {
        ISceneTransport st = null;
        ISceneEventHandle se;
        if (this.m_AmusementEventHandleDic != null && this.m_AmusementEventHandleDic.ContainsKey(eventType))
        {
            se = this.m_AmusementEventHandleDic[eventType];
        }
        else
        {
            se = null;
        }

        st = se as ISceneTransport;
        if (st == null && IsIsTransport(eventType))
        {
            se = this.GetSceneEventHandle(eventType);
            if (se is ISceneTransport)
            {
                st = se as ISceneTransport;
            }
        }

        return st == null ? null : st.GetCurrentDockTran();
    }

    public override void SetPlayerToOcean(Vector3 playerPos)
    {
        // Acts only when the scene behaviour reports an event item for ID 4, then forwards the
        // position to the undersea-boat handler, creating it if needed.
        if (CommonLogicData.CurrentSceneBehaviour.GetSceneEventItemByID(4) != null)
        {
            SceneEvent_UnderseaBoat se = this.GetSceneEventHandle(AmusementEvent.UnderseaBoat) as SceneEvent_UnderseaBoat;
            if (se != null)
            {
                se.SetOcean(playerPos);
            }
        }
    }

    /// <summary>
    /// Places players synchronously, then yields one frame.
    /// </summary>
    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        this.PlayerEnterScene(bNewStyle);
        yield return null;
    }

    /// <summary>
    /// Swaps the spring camera for the photo-mode camera, starting it at the scene camera's pose,
    /// and hides the photo-mode layers from the scene camera; e.g. scene mask 1111 and photo mask
    /// 0100 give 1011 while shown.
    /// </summary>
    public void ShowPhotoMode(bool isShow)
    {
        if (this.m_SpringCameraControl != null)
        {
            this.m_SpringCameraControl.gameObject.SetActive(!isShow);
        }
        if (this.m_PhotoModeCamera != null)
        {
            this.m_PhotoModeCamera.gameObject.SetActive(isShow);
            if (this.m_SceneCamera != null)
            {
                this.m_PhotoModeCamera.transform.position = this.m_SceneCamera.transform.position;
                this.m_PhotoModeCamera.transform.rotation = this.m_SceneCamera.transform.rotation;
            }
        }
        if (this.m_SceneCamera != null)
        {
            if (isShow)
            {
                this.m_SceneCamera.cullingMask = this.m_SceneCullingMask & (~this.m_PhotoModeCullingMask);
            }
            else
            {
                this.m_SceneCamera.cullingMask = this.m_SceneCullingMask;
            }
        }
    }
    public void RefreshPickUpItem()
    {
        RefreshModelPoint();
    }

    /// <summary>
    /// The message body is ignored; RefreshModelPoint reads AmusementData.m_PickUpItemRefreshInfo
    /// instead.
    /// </summary>
    void OnPickUpItemRefreshInfo(GameMsgBase Msg)
    {
        RefreshModelPoint();
    }

    /// <summary>
    /// Only these two events have transport handlers that GetCurDockTrans may create.
    /// </summary>
    private bool IsIsTransport(AmusementEvent eventType)
    {
        return eventType == AmusementEvent.MiniTrain || eventType == AmusementEvent.UnderseaBoat;
    }
}

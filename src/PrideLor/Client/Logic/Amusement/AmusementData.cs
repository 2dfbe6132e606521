/*
 * Holds the client-side state of the current amusement or catwalk room in static fields that every
 * caller shares. SerializeAmusementRoom fills it from a server snapshot: guest records in
 * m_dicGuest, characters in m_dicPlayer, join order in m_listIDs, plus cached actions, poses,
 * device occupancy, ride events and invite types. The DoAll… methods later replay those caches
 * onto the scene through SendMessage. The single-event methods keep guest records and device
 * occupancy in step as server messages arrive. Photo mode buffers incoming moves and rescales
 * characters, and a per-second callback makes distant players show default outfits. DestroyRoom
 * resets everything, and the quit coroutines wait for room creation to finish before calling it.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Data;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.Vehicle;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Amusement;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Pose;
using PrideLor.Client.Logic.ThemeCheck;

namespace PrideLor.Client.Logic.Amusement
{
    /// <summary>
    /// Everything here is static, so there is one room state per client. Message handlers and
    /// coroutines that call these methods all read and write the same fields.
    /// </summary>
    public class AmusementData
    {
        /// <summary>
        /// public 财源广进游戏是否是猫步的一个小游戏
        /// </summary>
        public static bool m_isCatWalk = false;

        /// <summary>
        /// Guest record of the local player, assigned in SerializeAmusementRoom when
        /// CommonLogicData.IsMainPlayer matches a listed guest. It is null after DestroyRoom.
        /// Several methods compare role IDs against it.
        /// </summary>
        public static AmusementPlayer m_MeInfo = null;
        /// <summary>
        /// Role IDs in the order the snapshot listed them, with later joiners appended. Seat index
        /// i in GetSeatDataByIndex is the i-th entry, and CreateAllAmusementPlayer walks the list
        /// in this order.
        /// </summary>
        static List<uint> m_listIDs = new List<uint>();
        /// <summary>
        /// Server guest record per role ID, holding each guest's current device index, pose ID,
        /// position and vehicle data. Dictionary.Add throws if the same role ID arrives twice.
        /// </summary>
        static Dictionary<uint, AmusementPlayer> m_dicGuest = new Dictionary<uint, AmusementPlayer>();

        /// <summary>
        /// Character per role ID, with the same keys as m_dicGuest. A value can be null when no
        /// UnityLogic was available to create the character, so readers null-check it.
        /// </summary>
        static Dictionary<uint, PlayerBase> m_dicPlayer = new Dictionary<uint, PlayerBase>();

        /// <summary>
        /// 场上实际存在的人数
        /// </summary>
        static int m_nViewPlayerCount = 0;

        /// <summary>
        /// 当前房间的交互动作缓存列表
        /// </summary>
        public static List<AmusementActionParam> m_ActionList = new List<AmusementActionParam>();
        /// <summary>
        /// 猫步猫秀/LC使用的物品缓存列表
        /// </summary>
        public static List<GameMsg_S2C_GroupAmuse_DoDeviceSuc> m_ActionListCatWalk = new List<GameMsg_S2C_GroupAmuse_DoDeviceSuc>();
        /// <summary>
        /// 猫步猫秀/LC姿势的缓存列表
        /// </summary>
        public static List<GameMsg_S2C_GroupAmuse_PosedSuc> m_PoseListCatWalk = new List<GameMsg_S2C_GroupAmuse_PosedSuc>();
        /// <summary>
        /// 设备索引-使用玩家列表<索引，ID列表>
        /// </summary>
        public static Dictionary<int, List<uint>> m_SceneItemState = new Dictionary<int, List<uint>>();

        /// <summary>
        /// 财源广进场景物体的特定事件,包括转盘，秋千，旋转木马等
        /// </summary>
        public static Dictionary<AmusementEvent, AmusementEventParam> m_EventDic = new Dictionary<AmusementEvent, AmusementEventParam>();
        /// <summary>
        /// 可双开物体缓存列表
        /// </summary>
        public static Dictionary<byte, byte> m_DeviceInviteType = new Dictionary<byte, byte>();
        #region 捡东西
        /// <summary>
        /// 是否拾取珍品时
        /// </summary>
        public static bool m_IsPickUping = false;
        /// <summary>
        /// 拾取情况刷新
        /// </summary>
        public static Dictionary<int, bool> m_PickUpItemRefreshInfo = null;
        /// <summary>
        /// 拾取状态改变
        /// </summary>
        public static Callback<bool> m_PickUpingEvent = null;
        #endregion
        #region 碰撞
        /// <summary>
        /// 是否正在交互中,该值不在同一种类型的不同小游戏中会有较高的状态保留，主要避免落草秒出结果，若需修改请再确认
        /// </summary>
        public static bool m_IsInteracting = false;
        /// <summary>
        /// 碰撞信息
        /// </summary>
        public static AmusementCollisionInfo s_CollisionInfo = null;
        /// <summary>
        /// 对方离你距离小于等于视距
        /// </summary>
        public static float s_VictorDistance = 0;
        /// <summary>
        /// 自己离对方的距离大于等于视距(该值与服务器无关，请保证该初始值为0)
        /// </summary>
        public static float s_LoserDistance = 0;
        #endregion
        /******************************************房间数据**************************************************/
        #region 房间数据
        /// <summary>
        /// 狂点创建房间按钮的控制符
        /// </summary>
        public static bool m_IsCreatingRoom = false;
        /// <summary>
        /// 携带扣子效果快消失的时间
        /// </summary>
        public static float s_CantOptTime = 0;
        /// <summary>
        /// 胜利者移动速度的速度衰减时间
        /// </summary>
        public static float s_VictorMoveTime = 0;
        /// <summary>
        /// 失败者移动速度的速度衰减时间
        /// </summary>
        public static float s_LoserMoveTime = 0;
        /// <summary>
        /// 玩家缓存RoomID
        /// </summary>
        public static uint m_RoomId = 0;
        /// <summary>
        /// 玩家缓存房间场景ID
        /// </summary>
        public static byte m_SceneId = 0;
        /// <summary>
        /// 玩家缓存房间称号ID
        /// </summary>
        public static byte m_TitelID = 0;
        /// <summary>
        /// 玩家缓存房间名称
        /// </summary>
        public static string m_RoomName = string.Empty;
        /// <summary>
        /// 玩家缓存是否有密码
        /// </summary>
        public static bool m_HasPwd = false;
        /// <summary>
        /// 玩家缓存房间密码
        /// </summary>
        public static string m_RoomPwd = string.Empty;
        /// <summary>
        /// 玩家缓存自己是不是主人
        /// </summary>
        public static bool m_IsHost = false;
        /// <summary>
        /// 玩家缓存初始化的容量
        /// </summary>
        public static byte m_RoomCapacity = 0;
        /// <summary>
        /// 玩家缓存最大容量
        /// </summary>
        public static int m_RoomCapacityMax = 0;
        /// <summary>
        /// 玩家缓存房间类型
        /// </summary>
        public static byte m_RoomType = 0;
        /// <summary>
        /// 玩家缓存房间颜色
        /// </summary>
        public static byte m_RoomColor = 0;
        /// <summary>
        /// 房间所有坐位
        /// </summary>
        static IList<int> s_AllSeatIndexList = null;
        /// <summary>
        /// 玩家缓存当前举的道具（猫步猫秀/龙船是IndexID)
        /// </summary>
        public static int m_MeItemIndex = 0;
        /// <summary>
        /// 玩家缓存当前做的姿势（猫步猫秀/龙船是PoseID)
        /// </summary>
        public static int m_MePoseID = 0;
        /// <summary>
        /// 当前场景对应的服装特效变换ID
        /// </summary>
        public static uint m_ClothEffectTransformID = 0;
        /// <summary>
        /// 玩家缓存进入房间时的时间
        /// </summary>
        private static uint m_EnterUnixTime = 0;
        /// <summary>
        /// 是否需要自己默认穿衣
        /// </summary>
        private static bool m_NeedShowDefault = false;
        /// <summary>
        /// 服务器记录服装的时间间隔
        /// </summary>
        private static int m_ComputeInterval = 0;
        /// <summary>
        /// 服务器判定穿服装的人数上限
        /// </summary>
        private static int m_LimitCount = 0;
        /// <summary>
        /// 服务器判定穿装最大数值
        /// </summary>
        private static int m_LimitFashion = 0;
        /// <summary>
        /// 与主角距离排序后的玩家列表
        /// </summary>
        private static List<KeyValuePair<float, PlayerBase>> m_PlayerDistance = null;
        /// <summary>
        /// 房间所有坐位,座位顺序为财源广进（服务端）1~4-》4~1，1-》5，6~9，按顺序依次取
        /// </summary>
        public static IList<int> AllSeatIndexList
        {
            get
            {
                // Built lazily as the indices 0 to m_RoomCapacityMax - 1 and cached until
                // DestroyRoom sets it back to null. Example: a maximum capacity of 6 gives 0, 1,
                // 2, 3, 4, 5. If read before SerializeAmusementRoom sets the capacity, the cached
                // list is empty and stays empty for the rest of the room.
                if (s_AllSeatIndexList == null)
                {
                    s_AllSeatIndexList = new List<int>();
                    for (int i = 0; i < m_RoomCapacityMax; i++)
                    {
                        s_AllSeatIndexList.Add(i);
                    }
                }
                return s_AllSeatIndexList;
            }
        }
        /// <summary>
        /// 玩家缓存房间成员个数
        /// </summary>
        public static int MemberCount
        {
            get
            {
                // Counts every listed member, the local player included.
                return m_listIDs.Count;
            }
        }
        /// <summary>
        /// 玩家缓存房间成员ID列表
        /// </summary>
        public static List<uint> ListIDs
        {
            get
            {
                // The live list is returned, not a copy, so a caller that changes it changes the
                // room state.
                return m_listIDs;
            }
        }
        /// <summary>
        /// 玩家缓存房间成员PlayerBase列表
        /// </summary>
        public static Dictionary<uint, PlayerBase> DicPlayer
        {
            get
            {
                // The live dictionary is returned; entries may hold null characters.
                return m_dicPlayer;
            }
        }
        #endregion
        #region 交互功能
        /// <summary>
        /// 可交互列表（小游戏列表仍然需要客户端根据Mgr的情况进行显示）
        /// </summary>
        static List<CAmusementInteractionInfo> s_InteractActionList = new List<CAmusementInteractionInfo>();
        /// <summary>
        /// 可交互列表
        /// </summary>
        public static List<CAmusementInteractionInfo> InteractActionList
        {
            get { return s_InteractActionList; }
        }

        /// <summary>
        /// 与角色相关的UI状态
        /// </summary>
        static EInteractPlayerUIStatus s_InteractPlayerUIStatus = EInteractPlayerUIStatus.None;
        /// <summary>
        /// 与角色相关的UI状态
        /// </summary>
        public static EInteractPlayerUIStatus InteractPlayerUIStatus
        {
            get
            {
                // Recomputed on every read, so a value written through the setter only lasts until
                // the next get. Checks run in priority order: a view type other than None means
                // Busyness, then photo mode means Photo, then an active pickup means Busyness,
                // then the room UI is examined. Example: photo mode on while a view type is set
                // still yields Busyness, because the view type is tested first.
                s_InteractPlayerUIStatus = EInteractPlayerUIStatus.None;
                List<UIFlag> showingIDList = CommonLogicData.UnityLogic.GetShowUIIDList();
                if (s_UIViewType != EUIViewType.None)
                {
                    s_InteractPlayerUIStatus = EInteractPlayerUIStatus.Busyness;
                }
                else if (s_IsPhotoMode)
                {
                    s_InteractPlayerUIStatus = EInteractPlayerUIStatus.Photo;
                }
                else if (m_IsPickUping)
                {
                    s_InteractPlayerUIStatus = EInteractPlayerUIStatus.Busyness;
                }
                else
                {
                    // With the amusement or catwalk room UI up, two or more shown UIs mean another
                    // panel is open. In that case the getter returns Busyness early and skips the
                    // check below.
                    if (CommonLogicData.UnityLogic.IsUIShowing(UIFlag.ui_amusementroom) == true
                        || CommonLogicData.UnityLogic.IsUIShowing(UIFlag.ui_catwalkroom) == true)
                    {
                        if (showingIDList.Count >= 2)
                        {
                            s_InteractPlayerUIStatus = EInteractPlayerUIStatus.Busyness;
                            return s_InteractPlayerUIStatus;
                        }
                    }
                    // When neither room UI is present the player counts as busy. When a room UI is
                    // the only one shown, the status stays None.
                    if (CommonLogicData.UnityLogic.IsInShowUI(UIFlag.ui_amusementroom) == false
                        && CommonLogicData.UnityLogic.IsUIShowing(UIFlag.ui_catwalkroom) == false)
                    {
                        s_InteractPlayerUIStatus = EInteractPlayerUIStatus.Busyness;
                    }
                }
                return s_InteractPlayerUIStatus;
            }
            set
            {
                s_InteractPlayerUIStatus = value;
            }
        }

        /// <summary>
        /// Written only through UIViewType. Any value other than None makes InteractPlayerUIStatus
        /// report Busyness until DestroyRoom resets it.
        /// </summary>
        static EUIViewType s_UIViewType = EUIViewType.None;
        /// <summary>
        /// UI类型
        /// </summary>
        public static EUIViewType UIViewType
        {
            set
            {
                s_UIViewType = value;
            }
        }
        #endregion
        #region 照相
        /// <summary>
        /// 是否处于照相模式中
        /// </summary>
        static bool s_IsPhotoMode = false;
        public static bool IsPhotoMode
        {
            get
            {
                return s_IsPhotoMode;
            }
            set
            {
                // On leaving photo mode, characters return to scale 1 and the moves buffered
                // during photo mode are applied. The buffer is cleared only after that, so
                // clearing it earlier would drop those moves. Head UI styling and title facing
                // follow the new value in both directions.
                s_IsPhotoMode = value;
                if (!s_IsPhotoMode)
                {
                    SetAllPlayersScale(1);
                    QuitPhotoModePlayerMoveTo();
                }
                SetAllPlayersStyle(value);
                SetTitleTowardsCamera(value);
                if (s_PlayerMoveToDic != null)
                    s_PlayerMoveToDic.Clear();
            }
        }
        /// <summary>
        /// Current shared character scale. ChangePlayerScale adds to it, and SetAllPlayersScale
        /// clamps it to the minimum and maximum below.
        /// </summary>
        static float s_RoleScale = 1f;
        static float s_MinScale = 0.5f; // 拍照时玩家的最小缩放比例
        static float s_MaxScale = 2.5f; // 拍照时玩家的最大缩放比例

        /// <summary>
        /// Tells each character's PlayerPivot, when it has one, whether its title should switch to
        /// the camera. Characters without the component are skipped.
        /// </summary>
        static void SetTitleTowardsCamera(bool isSwitch)
        {
            foreach (KeyValuePair<uint, PlayerBase> kvp in m_dicPlayer)
            {
                PlayerPivot playerPivot = kvp.Value.GetComponent<PlayerPivot>();
                if (playerPivot != null)
                {
                    playerPivot.SwitchCamera(isSwitch);
                }
            }
        }
        /// <summary>
        /// 退出拍照移动记录
        /// </summary>
        static void QuitPhotoModePlayerMoveTo()
        {
            PlayerBase player = null;
            AmusementPlayer ai = null;
            PlayerMoveToInfo info = null;
            // Replays the last buffered server move for each role, but only for guests that are
            // neither on a device nor posing, the same rule OnPlayerMoveResult uses outside photo
            // mode. The transform is snapped to the stored position only for stop entries, where
            // AddToPlayerMoveToDic recorded a position. For moving entries only the movement
            // direction is restored, and the motor carries the character from there.
            if (s_PlayerMoveToDic != null)
            {
                foreach (uint id in s_PlayerMoveToDic.Keys)
                {
                    info = s_PlayerMoveToDic[id];
                    if (info != null)
                    {
                        ai = GetAmusementGuestById(id);
                        if (ai != null && ai.m_ItemIndex == 0 && ai.m_PoseAniID == 0)
                        {
                            player = GetAmusementPlayerById(id);
                            if (player != null) player.RoleAttr.RolePosition = info.Pos;
                            if (player != null && player.MovementMotor != null)
                            {
                                if (info.IsDirctionXZEmpty == true)
                                {
                                    player.cachedTransform.position = info.Pos;
                                }
                                player.MovementMotor.movementDirection = info.Direction;
                            }
                        }
                    }
                }
            }
        }
        #endregion
        public static void OnUpdate(float deltaTime)
        {
            // Advances the elapsed time of each ride event still cached in m_EventDic by the frame
            // time. The durations the scene later receives from DoAllAmusementEvent therefore
            // include the time the events spent waiting. Once DoAllAmusementEvent clears the
            // cache, none of these branches run. MerryGoRound, PendulumRide and SwingCarousel all
            // share the merry-go-round parameter type.
            if (m_EventDic.ContainsKey(AmusementEvent.MerryGoRound))
            {
                AmusementEventParam_MerryGoRound evtMGR = m_EventDic[AmusementEvent.MerryGoRound] as AmusementEventParam_MerryGoRound;
                evtMGR.m_Duration += UnityEngine.Time.deltaTime;
            }

            if (m_EventDic.ContainsKey(AmusementEvent.PushSwing))
            {
                AmusementEventParam_PushSwing evt_PS = m_EventDic[AmusementEvent.PushSwing] as AmusementEventParam_PushSwing;
                evt_PS.m_Duration += UnityEngine.Time.deltaTime;
            }

            if (m_EventDic.ContainsKey(AmusementEvent.UnderseaBoat))
            {
                AmusementEventParam_UnderseaBoat evt_UB = m_EventDic[AmusementEvent.UnderseaBoat] as AmusementEventParam_UnderseaBoat;
                evt_UB.m_Duration += UnityEngine.Time.deltaTime;
            }

            if (m_EventDic.ContainsKey(AmusementEvent.MiniTrain))
            {
                // Mini train events are read as the undersea boat parameter type. The as cast
                // yields null if the stored type differs.
                AmusementEventParam_UnderseaBoat evt_UB = m_EventDic[AmusementEvent.MiniTrain] as AmusementEventParam_UnderseaBoat;
                evt_UB.m_Duration += UnityEngine.Time.deltaTime;
            }
            if (m_EventDic.ContainsKey(AmusementEvent.PendulumRide))
            {
                AmusementEventParam_MerryGoRound evtMGR = m_EventDic[AmusementEvent.PendulumRide] as AmusementEventParam_MerryGoRound;
                evtMGR.m_Duration += UnityEngine.Time.deltaTime;
            }
            if (m_EventDic.ContainsKey(AmusementEvent.SwingCarousel))
            {
                AmusementEventParam_MerryGoRound evtMGR = m_EventDic[AmusementEvent.SwingCarousel] as AmusementEventParam_MerryGoRound;
                evtMGR.m_Duration += UnityEngine.Time.deltaTime;
            }
        }
        /// <summary>
        /// Replaces the whole room state from a server snapshot. The room fields are copied first,
        /// then the guest, character and ID collections are emptied and rebuilt in snapshot order.
        /// The cached action, device, pose, event and invite-type collections follow.
        /// </summary>
        public static void SerializeAmusementRoom(AmusementRoomInfo roomInfo)
        {
            m_isCatWalk = roomInfo.m_isCatWalk;
            m_RoomId = roomInfo.m_RoomID;
            m_SceneId = roomInfo.m_SceneID;
            m_TitelID = roomInfo.m_TitelID;
            m_RoomName = roomInfo.m_RoomName;
            m_HasPwd = roomInfo.m_HasPwd;
            m_RoomPwd = roomInfo.m_RoomPwd;
            m_IsHost = roomInfo.m_IsHost;
            m_RoomCapacity = roomInfo.m_RoomCapacity;
            m_RoomCapacityMax = roomInfo.m_RoomCapacityMax;
            m_RoomType = roomInfo.m_RoomType;
            m_RoomColor = roomInfo.m_nRoomColor;
            m_dicGuest.Clear();
            m_dicPlayer.Clear();
            m_listIDs.Clear();

            // The fashion limits are loaded before needCache is computed, because needCache reads
            // m_NeedShowDefault.
            SetAmuseFashionLevel(PlayerSetting.AmuseFashionLevel);
            // Outfit caching is off in catwalk rooms whatever the limit config says, and off when
            // the limit is not switched on.
            bool needCache = !m_isCatWalk && m_NeedShowDefault;

            // Theme lookup for the scene ID just cached; the result is kept for the whole room.
            m_ClothEffectTransformID = new AmusementThemeCheck().GetClothEffectTransformID(m_SceneId);

            for (int i = 0; i < roomInfo.m_PlayerList.Count; i++)
            {
                AmusementPlayer guest = roomInfo.m_PlayerList[i];
                uint tempRoleID = guest.m_RoleId;
                m_listIDs.Add(tempRoleID);

                m_dicGuest.Add(tempRoleID, guest);
                // m_MeInfo is assigned only when a listed guest is the main player. A snapshot
                // without the local player leaves whatever value it already had.
                if (guest.m_RoleId > 0 && CommonLogicData.IsMainPlayer(tempRoleID))
                {
                    m_MeInfo = guest;
                }
                PlayerBase player = null;
                // The local player reuses the existing MainPlayer object. Every other guest gets a
                // new character created from its brief attributes and its item and gene packets.
                if (m_MeInfo == guest)
                {
                    player = CommonLogicData.MainPlayer;
                }
                else if (CommonLogicData.UnityLogic != null)
                {
                    player = CommonLogicData.UnityLogic.CreateRoleLogic(guest.GetBriefAttr(), true, guest.m_ItemPacket,guest.m_GenePacket);
                }
                if (player != null)
                {
                    // Spawn position, orientation and movement type come from the snapshot.
                    // Physics is not created here; CreateAllAmusementPlayer does that for the
                    // listed players.
                    player.NeedCacheDefault = needCache;
                    player.RoleAttr.RolePosition = new Vector3(guest.m_fPosX, guest.m_fPosY, guest.m_fPosZ);
                    player.RoleAttr.RoleOrient = guest.m_fOrient;
                    player.PlayerMoveType = (PlayerMoveType)guest.m_nMoveType;
                }
                // Added even when null, which keeps m_dicPlayer keyed exactly like m_dicGuest.
                m_dicPlayer.Add(tempRoleID, player);
            }
            // Device occupancy is emptied but not rebuilt here. DoAllAmusementAction and
            // DoAllCatWalkAmusementAction refill it when the cached actions are replayed.
            m_SceneItemState.Clear();
            m_ActionList.Clear();
            for (int i = 0; i < roomInfo.m_ActionList.Count; i++)
            {
                AmusementActionParam actionTemp = roomInfo.m_ActionList[i];
                m_ActionList.Add(actionTemp);
            }
            m_ActionListCatWalk.Clear();
            if (roomInfo.m_mapUsingDevice != null)
            {
                // Each role-to-device entry becomes a cached device message. Device 0 is stored as
                // a leave, so DoAllCatWalkAmusementAction stops that role's device use instead of
                // starting one.
                System.Collections.IEnumerator itor = roomInfo.m_mapUsingDevice.GetEnumerator();
                while (itor.MoveNext())
                {
                    KeyValuePair<uint, byte> kvp = ((KeyValuePair<uint, byte>)itor.Current);
                    GameMsg_S2C_GroupAmuse_DoDeviceSuc actionTemp = new GameMsg_S2C_GroupAmuse_DoDeviceSuc();
                    actionTemp.m_nRoleID = kvp.Key;
                    actionTemp.m_nDeviceID = kvp.Value;
                    actionTemp.m_bLeave = (actionTemp.m_nDeviceID == 0);
                    m_ActionListCatWalk.Add(actionTemp);
                }
            }
            m_PoseListCatWalk.Clear();
            if (roomInfo.m_mapPosing != null)
            {
                // Each role-to-pose entry becomes a cached pose message. Pose 0 later leads to
                // StopActionPose instead of a pose.
                System.Collections.IEnumerator itor = roomInfo.m_mapPosing.GetEnumerator();
                while (itor.MoveNext())
                {
                    KeyValuePair<uint, byte> kvp = ((KeyValuePair<uint, byte>)itor.Current);
                    GameMsg_S2C_GroupAmuse_PosedSuc actionTemp = new GameMsg_S2C_GroupAmuse_PosedSuc();
                    actionTemp.m_nRoleID = kvp.Key;
                    actionTemp.m_nPoseID = kvp.Value;
                    m_PoseListCatWalk.Add(actionTemp);
                }
            }
            m_EventDic.Clear();
            for (int i = 0; i < roomInfo.m_EventList.Count; i++)
            {
                AmusementEventParam eventTemp = roomInfo.m_EventList[i];
                // Keyed by event ID, so a snapshot carrying the same event twice throws on Add.
                m_EventDic.Add(eventTemp.EventID, eventTemp);
            }
            m_DeviceInviteType.Clear();
            {
                System.Collections.IEnumerator itor = roomInfo.m_DeviceInviteType.GetEnumerator();
                while (itor.MoveNext())
                {
                    KeyValuePair<byte, byte> kvp = ((KeyValuePair<byte, byte>)itor.Current);
                    m_DeviceInviteType.Add(kvp.Key, kvp.Value);
                }
            }
            // Only rooms with outfit caching start the per-second distance check. m_EnterUnixTime
            // anchors its interval, and DestroyRoom unregisters the callback.
            if (needCache)
            {
                InstanceBase<UpdateMgr>.Instance.RegisterUpdatePerSecond(OnComputePlayerPos);
                m_EnterUnixTime = GameUnixTime.Now;

            }
        }
        /// <summary>
        /// 设置服装显示限制等级
        /// </summary>
        /// <param name="level"></param>
        public static void SetAmuseFashionLevel(int level)
        {
            // Loads the outfit limits from the static amusement config; without a config the
            // previous values are kept. The player-count cap and the fashion cap are looked up
            // with PlayerSetting.AmuseFashionLevel. A negative cap switches that check off in
            // OnComputePlayerPos.
            AmusementLimitInfo levelInfo = StaticData.AmusementMgr.LimitInfo;
            if (levelInfo != null)
            {
                m_NeedShowDefault = levelInfo.IsOpen;
                m_ComputeInterval = levelInfo.Interval;
                m_LimitCount = levelInfo.GetPlayerCount(PlayerSetting.AmuseFashionLevel);
                m_LimitFashion = levelInfo.GetFashionValue(PlayerSetting.AmuseFashionLevel);
            }
        }
        /// <summary>
        /// 计算客户端距离，穿装
        /// </summary>
        /// <param name="unixTime"></param>
        static void OnComputePlayerPos(uint unixTime)
        {
            // Ranks the other characters by distance to the local player. Characters ranked too
            // far down, or pushing the running fashion total over its cap, are set to show their
            // default outfit.
            if (m_dicGuest != null)
            {
                // Runs every second when the interval is 0 or 1, otherwise only when the seconds
                // since entering are a multiple of it. Example: interval 5 with entry at second
                // 100 runs at 100, 105, 110 and so on.
                if (m_ComputeInterval <= 1 || ((unixTime - m_EnterUnixTime) % m_ComputeInterval) == 0)
                {
                    // The ranking list is created on the first run and only cleared on later runs.
                    if (m_PlayerDistance == null)
                    {
                        m_PlayerDistance = new List<KeyValuePair<float, PlayerBase>>();
                    }
                    else
                    {
                        m_PlayerDistance.Clear();
                    }
                    Vector3 mainPos = CommonLogicData.MainPlayer.cachedTransform.position;
                    KeyValuePair<float, PlayerBase> kvp;
                    PlayerBase temp = null;
                    foreach (uint id in m_dicPlayer.Keys)
                    {
                        temp = m_dicPlayer[id];
                        if (temp == null)
                        {
                            continue;
                        }
                        // The local player is left out, so rank 0 is the nearest other player.
                        // Characters without attributes are skipped too.
                        if (temp.RoleAttr == null || temp.RoleAttr.RoleID == CommonLogicData.MainPlayerID)
                        {
                            continue;
                        }
                        // Squared distance orders players the same as real distance, without a
                        // square root.
                        kvp = new KeyValuePair<float, PlayerBase>((temp.cachedTransform.position - mainPos).sqrMagnitude, temp);
                        m_PlayerDistance.Add(kvp);
                    }
                    // Ascending by squared distance, so the nearest player comes first.
                    m_PlayerDistance.Sort(SortKVP);
                    uint fashionTotal = 0;
                    for (int i = 0, j = m_PlayerDistance.Count; i < j; i++)
                    {
                        temp = m_PlayerDistance[i].Value;
                        if (temp == null)
                        {
                            continue;
                        }
                        // Players ranked at or beyond m_LimitCount show the default outfit
                        // whatever they wear. Example: a limit of 3 defaults ranks 3, 4 and
                        // onward, and keeps ranks 0 to 2 for the fashion check.
                        if (m_LimitCount >= 0 && i >= m_LimitCount)
                        {
                            temp.IsShowDefault = true;
                        }
                        else
                        {
                            if (temp.RoleItem == null)
                            {
                                continue;
                            }
                            // fashionTotal sums the equipped fashion of nearer players, including
                            // those already over the cap. As an unsigned sum it never decreases,
                            // so once it passes m_LimitFashion every later player within the count
                            // also shows default. Example: cap 100 with values 40, 50, 30 gives
                            // totals 40, 90, 120, so only the third nearest is defaulted. Players
                            // with no RoleItem are skipped and keep their previous flag.
                            fashionTotal += temp.RoleItem.GetEquipFashion();
                            if (m_LimitFashion >= 0 && fashionTotal > m_LimitFashion)
                            {
                                temp.IsShowDefault = true;
                            }
                            else
                            {
                                temp.IsShowDefault = false;
                            }
                        }
                    }
                }
            }
        }
        static int SortKVP(KeyValuePair<float, PlayerBase> x, KeyValuePair<float, PlayerBase> y)
        {
            // Ascending comparison on the distance key. List.Sort is not stable, so players at
            // equal distance have no fixed order.
            return x.Key.CompareTo(y.Key);
        }
        /// <summary>
        /// Adds a joining guest to all three collections and creates its character with the same
        /// outfit-caching rule as SerializeAmusementRoom. Physics is built across frames, one yield
        /// per step, only while fewer than m_RoomCapacityMax - 1 others are visible. Example:
        /// capacity 6 allows 5 visible others besides the local player, so a sixth other joiner
        /// gets no physics. A role ID already present throws on Dictionary.Add after it has been
        /// appended to m_listIDs.
        /// </summary>
        public static IEnumerator EnterAmusementPlayer(AmusementPlayer guest)
        {
            if (guest != null)
            {
                m_listIDs.Add(guest.m_RoleId);
                m_dicGuest.Add(guest.m_RoleId, guest);
                PlayerBase player = null;
                if (CommonLogicData.UnityLogic != null)
                {
                    player = CommonLogicData.UnityLogic.CreateRoleLogic(guest.GetBriefAttr(), true, guest.m_ItemPacket,guest.m_GenePacket);
                }
                if (player != null)
                {
                    player.NeedCacheDefault = m_NeedShowDefault && !m_isCatWalk;
                    player.RoleAttr.RolePosition = new Vector3(guest.m_fPosX, guest.m_fPosY, guest.m_fPosZ);
                    player.RoleAttr.RoleOrient = guest.m_fOrient;
                    player.PlayerMoveType = (PlayerMoveType)guest.m_nMoveType;
                }
                m_dicPlayer.Add(guest.m_RoleId, player);
                CommonLogicData.UnityLogic.CreatNewChild(player);
                // The visible count rises only after physics creation finishes, and only when the
                // current scene has an IAmusementScene component.
                IAmusementScene amusementScene = GetAmusementScene();
                if (amusementScene != null)
                {
                    amusementScene.NewPlayerEnter(player);
                    if (m_nViewPlayerCount < m_RoomCapacityMax - 1)
                    {
                        IEnumerator itor = player.CreatePhysics();
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                        ++m_nViewPlayerCount;
                    }
                }
            }
        }

        /// <summary>
        /// 有玩家退出房间
        /// </summary>
        /// <param name="roleId"></param>
        public static void QuitAmusementPlayer(uint roleId)
        {
            // Removes a leaving role from every structure. A guest still on a device first leaves
            // its occupancy list and then its device behaviour, so a partner still on the device
            // is made inviter. Each collection that lacks the role only logs. The character is
            // dropped from m_dicPlayer and then destroyed in a coroutine, and its vehicle state is
            // cleared.
            AmusementPlayer guest = GetAmusementGuestById(roleId);
            if (guest != null)
            {
                if (guest.m_ItemIndex != 0)
                {
                    RemoveItemUseState(roleId);
                    StopActionUseItem(roleId);
                }
                m_dicGuest.Remove(roleId);
            }
            else
            {
                Debug.Log("AmusementData QuitAmusementPlayer, m_dicGuest not Contains : " + roleId);
            }
            PlayerBase player = GetAmusementPlayerById(roleId);
            if (player != null)
            {
                m_dicPlayer.Remove(roleId);
                MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayer(player));
            }
            else
            {
                Debug.Log("AmusementData QuitAmusementPlayer, m_dicPlayer not Contains : " + roleId);
            }
            VehicleData.PlayerQuitRoom(roleId);
            if (m_listIDs.Contains(roleId))
            {
                m_listIDs.Remove(roleId);
            }
            else
            {
                Debug.Log("AmusementData QuitAmusementPlayer, m_listIDs not Contains : " + roleId);
            }
            // The visible count is decreased on every call; a negative result is only logged.
            --m_nViewPlayerCount;
            if (m_nViewPlayerCount < 0)
            {
                Debug.Log("AmusementPlayer's count is less than 0");
            }
        }
        /// <summary>
        /// 创建财源游戏的所有玩家
        /// </summary>
        /// <returns></returns>
        public static IEnumerator CreateAllAmusementPlayer()
        {
            // Queues physics creation for listed players other than the local one until
            // m_RoomCapacityMax - 1 are counted as visible. It then steps all creations together,
            // one MoveNext each per frame, until every one has finished. The count rises when a
            // creation is queued, not when it completes. A null character is logged and does not
            // count.
            List<IEnumerator> createlist = new List<IEnumerator>();
            for (int i = 0; i < m_listIDs.Count && m_nViewPlayerCount < m_RoomCapacityMax - 1; i++)
            {
                PlayerBase player = GetAmusementPlayerById(m_listIDs[i]);
                if (player != null)
                {
                    if (!CommonLogicData.IsMainPlayer(m_listIDs[i]))
                    {
                        ++m_nViewPlayerCount;
                        IEnumerator itor = player.CreatePhysics();
                        createlist.Add(itor);
                    }
                }
                else
                {
                    Debug.LogError("AmusementData CreateAllAmusementPlayer failed.PlayerBase can not be null.");
                }
            }
            while (createlist.Count != 0)
            {
                yield return null;
                for (int i = 0; i < createlist.Count; i++)
                {
                    if (!createlist[i].MoveNext())
                    {
                        // After RemoveAt, the next iterator shifts into slot i and is stepped on
                        // the following frame instead of this one.
                        createlist.RemoveAt(i);
                    }
                }
            }
        }
        /// <summary>
        /// 检查所有玩家的载具数量
        /// </summary>
        /// <returns></returns>
        public static IEnumerator CheckAllAmusePlayerVehicle()
        {
            // Restores vehicle riding for every guest whose record names a vehicle owner, and
            // registers each of them as a passenger of that owner. A guest riding someone else's
            // vehicle also follows the owner's transform, stops syncing its own moves, and gets
            // the vehicle animation. That animation is built across frames, one guest after
            // another. An owner riding its own vehicle only gets the passenger registration.
            IEnumerator itor = null;
            for (int i = 0; i < m_listIDs.Count; i++)
            {
                AmusementPlayer tempGuest = GetAmusementGuestById(m_listIDs[i]);
                if (tempGuest != null)
                {
                    PlayerBase tempPlayer = GetAmusementPlayerById(tempGuest.m_RoleId);
                    if (tempPlayer != null && tempGuest.m_nCurVehicleOwnerID != 0)
                    {
                        VehicleData.m_SceneID = 2;
                        VehicleData.AddPassenger(tempGuest.m_RoleId, tempGuest.m_nCurVehicleOwnerID);
						if(tempGuest.m_RoleId != tempGuest.m_nCurVehicleOwnerID)
						{
			                PlayerBase tempOwnerPlayer = GetAmusementPlayerById(tempGuest.m_nCurVehicleOwnerID);
			                if (tempOwnerPlayer != null && tempPlayer.MovementMotor != null)
			                {
			                    // The follow target is set only when the owner's character exists
			                    // and the rider has a movement motor; the scene call below runs in
			                    // the same case.
			                    tempPlayer.MovementMotor.SetFollowTarget(tempOwnerPlayer.cachedTransform, 0, 0, null);
			                    IAmusementScene tempScene = GetAmusementScene();
			                    if (tempScene != null)
			                    {
			                        tempScene.SetPlayerToOcean(tempOwnerPlayer.cachedTransform.position);
			                    }
			                }
			                PlayerMoveController tempCrtl = tempPlayer.gameObject.GetComponent<PlayerMoveController>();
			                if (tempCrtl != null)
			                {
			                    tempCrtl.SetSyncMoveInfo(false);
			                }
			                if (tempPlayer.RoleStyle != null)
			                {
			                    VehicleInfo tempInfo = StaticData.VehicleMgr.GetVehicleInfoByID(tempGuest.m_nCurVehicleID);
			                    if (tempInfo != null)
			                    {
			                        itor = tempPlayer.RoleStyle.AddVehicleAnimationWithInfo(tempGuest.m_nCurVehicleOwnerID, tempGuest.m_nCurVehiclePos, tempInfo);
			                        while (itor.MoveNext())
			                        {
			                            yield return null;
			                        }
			                    }
			                }
						}
                    }
                }
            }
        }
        /// <summary>
        /// 改变所有交互物体是否能双开的状态
        /// </summary>
        public static void SetAllDeviceInviteType()
        {
            // Pushes each cached device index and invite-type pair onto the matching scene item,
            // skipping indices with no scene object. The cache is not cleared, so it can be
            // applied again.
            SceneBehaviourBase sbb = CommonLogicData.CurrentSceneBehaviour;
            if (sbb != null)
            {
                System.Collections.IEnumerator itor = m_DeviceInviteType.GetEnumerator();
                while (itor.MoveNext())
                {
                    KeyValuePair<byte, byte> kvp = (KeyValuePair<byte, byte>)itor.Current;
                    ISceneItem temp = sbb.GetSceneObjByIndex(kvp.Key);
                    if (temp != null)
                    {
                        temp.InviteType = kvp.Value;
                    }
                }
            }
            else
            {
                Debug.Log("Set All Device Invite Type Error: SceneBehaviourBase is null");
            }
        }
        /// <summary>
        /// 处理财源广进的所有事件
        /// </summary>
        public static void DoAllAmusementEvent()
        {
            // Hands each cached ride event to the scene through SendMessage and then empties the
            // cache, so each event is applied once and OnUpdate stops advancing its duration. With
            // no scene behaviour the cache is kept and only a log is written.
            SceneBehaviourBase sbb = CommonLogicData.CurrentSceneBehaviour;
            if (sbb != null)
            {
                System.Collections.IEnumerator itor = m_EventDic.GetEnumerator();
                while (itor.MoveNext())
                {
                    KeyValuePair<AmusementEvent, AmusementEventParam> kvp = (KeyValuePair<AmusementEvent, AmusementEventParam>)itor.Current;
                    sbb.SendMessage("SetAmusementEvent", kvp.Value, SendMessageOptions.DontRequireReceiver);
                }
                m_EventDic.Clear();
            }
            else
            {
                Debug.Log("Do All Amusement Event Error: SceneBehaviourBase is null");
            }
        }
        /// <summary>
        /// 处理财源广进/猫步/猫秀/发廊/龙船的所有交互
        /// </summary>
        public static void DoAllCatWalkAmusementAction()
        {
            // Replays the cached device state from the snapshot. A non-leave entry records
            // occupancy and starts the device behaviour with partner type 0, zero duration and not
            // as inviter; a leave entry clears both. The cache is left filled.
            for (int i = m_ActionListCatWalk.Count, iIndex = 0; iIndex < i; iIndex++)
            {
                GameMsg_S2C_GroupAmuse_DoDeviceSuc tempCatWalkParam = m_ActionListCatWalk[iIndex];
                if (!tempCatWalkParam.m_bLeave)
                {
                    RecordItemUseState(tempCatWalkParam.m_nRoleID, tempCatWalkParam.m_nDeviceID);
                    DoActionUseItem(tempCatWalkParam.m_nRoleID, tempCatWalkParam.m_nDeviceID, 0, 0, false);
                }
                else
                {
                    RemoveItemUseState(tempCatWalkParam.m_nRoleID);
                    StopActionUseItem(tempCatWalkParam.m_nRoleID);
                }
            }
        }
        /// <summary>
        /// 处理财源广进/猫步/猫秀/发廊/龙船的所有姿势
        /// </summary>
        public static void DoAllCatWalkAmusementPose()
        {
            // Replays cached poses: a nonzero pose ID plays that pose, and zero stops any pose.
            // The cache is left filled.
            for (int i = m_PoseListCatWalk.Count, iIndex = 0; iIndex < i; iIndex++)
            {
                GameMsg_S2C_GroupAmuse_PosedSuc tempCatWalkParam = m_PoseListCatWalk[iIndex];
                if (tempCatWalkParam.m_nPoseID != 0)
                {
                    DoActionPose(tempCatWalkParam.m_nRoleID, tempCatWalkParam.m_nPoseID);
                }
                else
                {
                    StopActionPose(tempCatWalkParam.m_nRoleID);
                }
            }
        }
        /// <summary>
        /// 处理当前财源广进房间的所有交互
        /// </summary>
        public static void DoAllAmusementAction()
        {
			// Two passes over the same fixed count. The first only records who is on which device.
			// That way, when the second pass starts and stops device behaviour, StopActionUseItem
			// already sees every partner on a device and can hand over the inviter role. The
			// second pass applies poses, device use and stops in list order, and then the cache is
			// cleared. A null entry is logged in both passes.
			int countTemp = m_ActionList.Count;
            for (int i = 0; i < countTemp; i++)
            {
                AmusementActionParam tempParam = m_ActionList[i];
                if (tempParam != null)
                {
                    if (tempParam.ActionType == AmusementAction.UseItem)//道具
                    {
                        AmusementActionParam_UseItem temp = (AmusementActionParam_UseItem)tempParam;
                        RecordItemUseState(temp.m_RoleID, temp.m_ItemIndex);
                    }
                    else if (tempParam.ActionType == AmusementAction.StopUseItem)//取消道具交互
                    {
                        AmusementActionParam_StopUseItem temp = (AmusementActionParam_StopUseItem)tempParam;
                        RemoveItemUseState(temp.m_RoleID);
                    }
                }
                else
                {
                    Debug.LogError("AmusementData DoAllAmusementAction failed.AmusementActionParam can not be null.");
                }
            }
            for (int i = 0; i < countTemp; i++)
            {
                AmusementActionParam tempParam = m_ActionList[i];
                if (tempParam != null)
                {
                    if (tempParam.ActionType == AmusementAction.Pose)//姿势（暂时只有财源广进）
                    {
                        AmusementActionParam_Pose temp = (AmusementActionParam_Pose)tempParam;
                        DoActionPose(temp.m_RoleID, temp.m_PoseAniID);
                    }
                    else if (tempParam.ActionType == AmusementAction.StopPose)//取消姿势（暂时只有财源广进）
                    {
                        AmusementActionParam_StopPose temp = (AmusementActionParam_StopPose)tempParam;
                        StopActionPose(temp.m_RoleID);
                    }
                    else if (tempParam.ActionType == AmusementAction.UseItem)//道具
                    {
                        AmusementActionParam_UseItem temp = (AmusementActionParam_UseItem)tempParam;
                        DoActionUseItem(temp.m_RoleID, temp.m_ItemIndex, temp.m_PartnerType, temp.m_Duration, temp.m_bIsInviter);
                    }
                    else if (tempParam.ActionType == AmusementAction.StopUseItem)//取消道具交互
                    {
                        AmusementActionParam_StopUseItem temp = (AmusementActionParam_StopUseItem)tempParam;
                        StopActionUseItem(temp.m_RoleID);
                    }
                }
                else
                {
                    Debug.LogError("AmusementData DoAllAmusementAction failed.AmusementActionParam can not be null.");
                }
            }
            m_ActionList.Clear();
        }
        /// <summary>
        /// 玩家缓存做姿势
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="aniID"></param>
        public static void DoActionPose(uint roleID, int aniID)
        {
            // Plays a pose only when it differs from the guest's current one, and only for a
            // character that has a style and no vehicle; otherwise nothing is recorded. The pose
            // is looked up by the ID cast to a byte and by the character's sex. The stored pose ID
            // changes even when no pose info is found. Example: asking for pose 5 twice plays it
            // once.
            AmusementPlayer guest = GetAmusementGuestById(roleID);
            if (guest != null)
            {
                if (guest.m_PoseAniID != aniID)
                {
                    PlayerBase player = GetAmusementPlayerById(roleID);
                    if (player != null && player.RoleStyle != null && player.RoleStyle.HasVehicle == false)
                    {
                        PoseInfo poseInfo = StaticData.PoseMgr.GetPoseByID((byte)aniID, CommonLogic.GetPlayerSexType(player));
                        if (poseInfo != null)
                        {
                            player.SendMessage("PlayActionAnimation", poseInfo.StrAniName, SendMessageOptions.DontRequireReceiver);
                        }
                        guest.m_PoseAniID = aniID;
                        if (roleID == m_MeInfo.m_RoleId)
                        {
                            m_MePoseID = aniID;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 玩家缓存恢复姿势
        /// </summary>
        /// <param name="roleID"></param>
        public static void StopActionPose(uint roleID)
        {
            // Stops the animation when a character exists. The guest's pose is always zeroed, and
            // the local cache too when the role is the local player.
            AmusementPlayer guest = GetAmusementGuestById(roleID);
            if (guest != null)
            {
                PlayerBase player = GetAmusementPlayerById(roleID);
                if (player != null)
                {
                    player.SendMessage("StopActionAnimation", SendMessageOptions.DontRequireReceiver);
                }
                guest.m_PoseAniID = 0;
                if (roleID == m_MeInfo.m_RoleId)
                {
                    m_MePoseID = 0;
                }
            }
        }
        /// <summary>
        /// 玩家缓存进行物品交互
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="itemIndex"></param>
        /// <param name="isInviter"></param>
        public static void DoActionUseItem(uint roleID, int itemIndex, byte relationType, float duration, bool isInviter)
        {
            // Ignored when the guest already uses this device index. Otherwise the inviter flag is
            // stored, and DoBehaviour is sent with partner type and duration when both scene and
            // item exist. The device index is recorded on the guest, and mirrored to m_MeItemIndex
            // for the local player, even when the scene or item is missing. Occupancy in
            // m_SceneItemState is not touched; RecordItemUseState handles that separately.
            AmusementPlayer guest = GetAmusementGuestById(roleID);
            if (guest != null)
            {
                if (guest.m_ItemIndex != itemIndex)
                {
                    guest.m_IsInviter = isInviter;
                    PlayerBase player = GetAmusementPlayerById(roleID);
                    SceneBehaviourBase sbb = CommonLogicData.CurrentSceneBehaviour;
                    if (sbb != null)
                    {
                        ISceneItem temp = sbb.GetSceneObjByIndex(itemIndex);
                        if (player != null)
                        {
                            if (temp != null) //第一个人碰摩托车为空
                            {
                                if (player.MovementMotor != null)
                                {
                                    // The motor's direction is zeroed before the behaviour starts,
                                    // so it stops driving the character while it is on the device.
                                    player.MovementMotor.movementDirection = Vector3.zero;
                                }
                                SceneBehaviourParam param = new SceneBehaviourParam();
                                param.m_Player = player;
                                param.m_SceneItem = temp;
                                param.m_PartnerType = relationType;
                                param.m_Duration = duration;
                                sbb.SendMessage("DoBehaviour", param, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                    }
                    guest.m_ItemIndex = itemIndex;

                    if (m_MeInfo != null)
                    {
                        if (roleID == m_MeInfo.m_RoleId)
                        {
                            m_MeItemIndex = itemIndex;
                        }
                    }

                }
            }
        }
        /// <summary>
        /// 玩家缓存取消物品交互
        /// </summary>
        /// <param name="roleID"></param>
        public static void StopActionUseItem(uint roleID)
        {
            AmusementPlayer guest = GetAmusementGuestById(roleID);
            if (guest != null)
            {
                // The first other user still listed on this device becomes the inviter.
                // GetOtherPlayerOnItem leaves out this role by ID even if it is still listed.
                List<uint> idListTemp = GetOtherPlayerOnItem(guest.m_ItemIndex, roleID);
                if (idListTemp.Count > 0)
                {
                    AmusementPlayer guestTemp = GetAmusementGuestById(idListTemp[0]);
                    if (guestTemp != null)
                    {
                        guestTemp.m_IsInviter = true;
                    }
                }

                PlayerBase player = GetAmusementPlayerById(roleID);
                SceneBehaviourBase sbb = CommonLogicData.CurrentSceneBehaviour;
                if (sbb != null)
                {
                    ISceneItem temp = sbb.GetSceneObjByIndex(guest.m_ItemIndex);
                    if (player != null)
                    {
                        if (temp != null)
                        {
                            SceneBehaviourParam param = new SceneBehaviourParam();
                            param.m_Player = player;
                            param.m_SceneItem = temp;
                            sbb.SendMessage("StopBehaviour", param, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
                // Device index 0 marks a guest with no device. QuitAmusementPlayer and
                // OnPlayerMoveResult test for it.
                guest.m_ItemIndex = 0;

                if (m_MeInfo != null)
                {
                    if (roleID == m_MeInfo.m_RoleId)
                    {
                        m_MeItemIndex = 0;
                    }
                }
            }
        }
        /// <summary>
        /// 玩家缓存捡东西的状态(成功与否不是数据决定的，有点多余)
        /// </summary>
        /// <param name="res"></param>
        public static void PickUpItem(GameMsg_S2C_PickUpItemRes res)
        {
            // Acts on the scene's current item, not on anything named in the response. That item's
            // refresh entry, keyed by the absolute item index, is dropped. The server's rare type,
            // item lists and clothing feature are then forwarded to the scene as a pickup
            // behaviour for the local player. Nothing happens without a scene or a current item.
            SceneBehaviourBase sbb = CommonLogicData.CurrentSceneBehaviour;
            if (sbb != null)
            {
                ISceneItem temp = sbb.CurSceneItem;
                if (temp != null)
                {
                    if (m_PickUpItemRefreshInfo != null)
                        m_PickUpItemRefreshInfo.Remove(Mathf.Abs(temp.ItemIndex));
                    SceneBehaviourParam param = new SceneBehaviourParam();
                    param.m_Player = CommonLogicData.MainPlayer;
                    param.m_SceneItem = temp;
                    param.m_PartnerType = 0;
                    ScenePickUpParam pickUpParam = new ScenePickUpParam();
                    pickUpParam.m_Param = param;
                    pickUpParam.m_RareType = res.m_RareType;
                    pickUpParam.m_ItemList = res.m_ItemList;
                    pickUpParam.m_RareItemList = res.m_RareItemList;
                    pickUpParam.m_ClothId = res.m_Feature;
                    sbb.SendMessage("DoPickUpBehaviour", pickUpParam, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        /// <summary>
        /// 玩家缓存记录交互的物品和使用它的状态信息
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="itemIndex"></param>
        public static void RecordItemUseState(uint roleID, int itemIndex)
        {
            // Adds the role to the device's user list, creating the list on first use; a role
            // already listed is not added twice. The role is not removed from other devices' lists
            // here.
            if (!m_SceneItemState.ContainsKey(itemIndex))
            {
                List<uint> list = new List<uint>();
                list.Add(roleID);
                m_SceneItemState.Add(itemIndex, list);
            }
            else
            {
                if (!m_SceneItemState[itemIndex].Contains(roleID))
                {
                    m_SceneItemState[itemIndex].Add(roleID);
                }
            }
        }
        /// <summary>
        /// 玩家缓存删除交互的物品和使用它的状态信息
        /// </summary>
        /// <param name="roleID"></param>
        public static void RemoveItemUseState(uint roleID)
        {
            // Removes the role from the first device list that contains it and stops there, so a
            // role listed on two devices stays on the second. Emptied lists are kept as empty
            // entries.
            System.Collections.IEnumerator itor = m_SceneItemState.GetEnumerator();
            while (itor.MoveNext())
            {
                KeyValuePair<int, List<uint>> kvp = (KeyValuePair<int, List<uint>>)itor.Current;
                if (kvp.Value.Contains(roleID))
                {
                    kvp.Value.Remove(roleID);
                    break;
                }
            }
        }
        /// <summary>
        /// 玩家缓存获取谁在用浮标等7个交互物
        /// </summary>
        /// <param name="itemIndex"></param>
        /// <param name="roleID"></param>
        /// <returns></returns>
        public static List<uint> GetOtherPlayerOnItem(int itemIndex, uint roleID)
        {
            // Returns a new list, never null, of the device's users other than roleID, in
            // recording order; an unknown device gives an empty list. Example: device 3 with users
            // 10, 11 and 12, and roleID 11, returns 10 and 12.
            List<uint> idList = new List<uint>();
            if (m_SceneItemState.ContainsKey(itemIndex))
            {
                List<uint> list = m_SceneItemState[itemIndex];
                for (int i = list.Count, j = 0; j < i; j++)
                {
                    uint id = list[j];
                    if (id != roleID)
                    {
                        idList.Add(id);
                    }
                }
            }
            return idList;
        }
        public static bool IsPlayerOnDevice(int itemIndex, uint roleID)
        {
            // True only when the role appears in that device's user list; an unknown device gives
            // false.
            bool isOn = false;
            if (m_SceneItemState.ContainsKey(itemIndex))
            {
                List<uint> list = m_SceneItemState[itemIndex];
                for (int i = list.Count, j = 0; j < i; j++)
                {
                    if (list[j] == roleID)
                    {
                        isOn = true;
                        break;
                    }
                }
            }
            return isOn;
        }
        public static int CheckPosOnUsedItem(uint roleID, int itemIndex)
        {
            return 0;
        }
        /// <summary>
        /// 玩家缓存通过角色ID获取AmusementPlayer
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public static AmusementPlayer GetAmusementGuestById(uint roleId)
        {
            // Returns null instead of throwing for an unknown role ID.
            if (!m_dicGuest.ContainsKey(roleId))
            {
                return null;
            }
            return m_dicGuest[roleId];
        }
        /// <summary>
        /// 玩家缓存通过角色ID获取PlayerBase
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public static PlayerBase GetAmusementPlayerById(uint roleId)
        {
            // Returns null for an unknown role ID. A null result can also mean the role is present
            // but its character is null.
            if (!m_dicPlayer.ContainsKey(roleId))
            {
                return null;
            }
            return m_dicPlayer[roleId];
        }
        /// <summary>
        /// 迁移旧主人
        /// </summary>
        /// <param name="roleID"></param>
        public static void DismissOldHost(uint roleID)
        {
            // Clears the host flag on the guest record, and the room-level m_IsHost too when that
            // guest is the local player. An unknown role changes nothing.
            AmusementPlayer guest = GetAmusementGuestById(roleID);
            if (guest != null)
            {
                guest.m_IsHost = false;
                if (guest == m_MeInfo)
                {
                    m_IsHost = false;
                }
            }
        }
        /// <summary>
        /// 选举新房主
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="pwd"></param>
        public static void PromoteNewHost(uint roleID, string pwd)
        {
            // Marks the guest as host. m_IsHost and the cached password are set only when the new
            // host is the local player.
            AmusementPlayer guest = GetAmusementGuestById(roleID);
            if (guest != null)
            {
                guest.m_IsHost = true;
                if (guest == m_MeInfo)
                {
                    m_IsHost = true;
                    m_RoomPwd = pwd;
                }
            }
        }
        /// <summary>
        /// 修改房间信息
        /// </summary>
        /// <param name="roomName"></param>
        /// <param name="roomPwd"></param>
        /// <param name="hasPwd"></param>
        public static void ChangeAmusementRoomInfo(string roomName, string roomPwd, bool hasPwd)
        {
            // Overwrites the cached name, password and password flag exactly as given, with no
            // check between them.
            m_RoomName = roomName;
            m_RoomPwd = roomPwd;
            m_HasPwd = hasPwd;
        }
        /// <summary>
        /// 猫步猫秀/LC使用的场景物品数据同步
        /// </summary>
        /// <param name="itemIndex"></param>
        /// <param name="posX"></param>
        /// <param name="posY"></param>
        /// <param name="posZ"></param>
        /// <param name="ort"></param>
        public static void SyncAmusementItem(int itemIndex, float posX, float posY, float posZ, float ort)
        {
            // Moves a scene item to the server position and turns it about the world Y axis by ort
            // degrees, since Quaternion.Euler takes degrees. Example: ort 90 points the item's
            // forward along +X. Unknown indices are ignored.
            SceneBehaviourBase sbb = CommonLogicData.CurrentSceneBehaviour;
            if (sbb != null)
            {
                ISceneItem temp = sbb.GetSceneObjByIndex(itemIndex);
                if (temp != null)
                {
                    temp.Trans.position = new Vector3(posX, posY, posZ);
                    temp.Trans.rotation = Quaternion.Euler(Vector3.up * ort);
                }
            }
            else
            {
                Debug.Log("Sync Amusement Item Error: SceneBehaviourBase is null");
            }
        }
        #region Quit
        /// <summary>
        /// 玩家缓存主动自毁猫步猫秀／LC房间，做相应的场景切换
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static IEnumerator QuitCatWalkAmusementRoom(object obj)
        {
            // Coroutine for leaving a catwalk-type room. It waits for any room creation still in
            // progress, clears all room state, then routes by the quit destination. Back-stage and
            // world exits are driven to completion here across frames. Lantern, friend-room, photo
            // and PK exits only start a request, a style change or a scene switch. A destination
            // with no case does nothing after the cleanup.
            RoomQuitInfo res = obj as RoomQuitInfo;
            if (res != null)
            {
                byte quitType = res.m_nQuitType;
                uint kickerId = res.m_nRoleIDKicked;
                RoomQuitTo quitId = (RoomQuitTo)res.m_nQuitTo;
                // DestroyRoom clears m_IsCreatingRoom; until then this loop yields one frame at a
                // time.
                while (m_IsCreatingRoom)
                {
                    yield return null;
                }
                DestroyRoom();
                IUnityLogic mainLogic = CommonLogicData.UnityLogic;
                if (mainLogic != null)
                {
                    switch (quitId)
                    {
                        case RoomQuitTo.CatWalkBackStage:
                            {
                                IEnumerator itor = PrideLor.Client.Logic.Scene.SceneSwitchMgr.SwitchToScence(new PrideLor.Client.Logic.Scene.CatWalkMainSceneSwitch());
                                while (itor.MoveNext())
                                {
                                    yield return null;
                                }
                            }
                            break;
                        case RoomQuitTo.World:
                            // A world exit also releases all catwalk data and lets a catwalk scene
                            // release itself before returning to the world UI with the catwalk
                            // kick tip.
                            PrideLor.Client.Logic.CatWalk.CatWalkData.ReleaseCatWalkData();
                            PrideLor.Client.Logic.CatWalk.CatWalkBattleData.ReleaseCatWalkBattleData();
                            InstanceBase<PrideLor.Client.Logic.CatWalk.CatWalkBackStageData>.Instance.Release();
                            InstanceBase<PrideLor.Client.Logic.CatWalk.CatWalkStageTempoModeManage>.Instance.ReleaseCatWalkStageInfo();

							SceneBehaviourBase sceneBehavior = CommonLogicData.CurrentSceneBehaviour;
							if (sceneBehavior != null)
							{
								ICatWalkScene catwalkScene = sceneBehavior.CurScene as ICatWalkScene;
								if(catwalkScene != null)
								{
									catwalkScene.OnReleaseScene();
								}
							}

                            BackToWorldData dataBTW = new BackToWorldData();
                            dataBTW.m_strTips = "CatWalkRoomKick";
                            {
                                IEnumerator itor = mainLogic.BackToWorld(UIFlag.ui_world, dataBTW);
                                while (itor.MoveNext()) { yield return null; }
                            }
                            break;
                        case RoomQuitTo.Lantern:
                            {
                                PrideLor.Client.Logic.Lantern.LanternData.RequestGoToLantern();
                            }
                            break;
                        case RoomQuitTo.FriendRoom:
                            {
                                PlayerBase gtPlayer = CommonLogicData.MainPlayer;
                                if (gtPlayer != null)
                                {
                                    gtPlayer.CurrentStyle = PlayerStyleType.World;
                                }
                            }
                            break;
                        case RoomQuitTo.CatWalkPhoto:
                            {
                                GameMsg_C2S_TShow_GetPhotoInfo sendMsg = new GameMsg_C2S_TShow_GetPhotoInfo();
                                NetworkMgr.SendMsg(sendMsg);
                            }
                            break;
						case RoomQuitTo.CatWalkPK:
							{
								PrideLor.Client.Logic.Scene.SceneSwitchMgr.TrySwitch(new PrideLor.Client.Logic.Scene.CatWalkSceneSwitch());
							}
							break;
                    }
                }
            }
        }

        /// <summary>
        /// 玩家缓存自毁财源广进房间,回到财源主界面
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static IEnumerator QuitNormalAmusementRoom(object obj)
        {
            // Unpacks the quit message and runs the full overload with backToWorld set, stepping
            // it frame by frame. A message of any other type does nothing.
            RoomQuitInfo quitInfo = obj as RoomQuitInfo;
            if (quitInfo != null)
            {
                IEnumerator itor = QuitNormalAmusementRoom(quitInfo.m_nQuitType, quitInfo.m_nRoleIDKicked, (RoomQuitToOther)quitInfo.m_nQuitTo, true);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        /// <summary>
        /// Waits for room creation to finish, builds the return data with the quit tip, clears the
        /// room, and routes by destination when backToWorld is set. With backToWorld false only the
        /// cleanup runs.
        /// </summary>
        public static IEnumerator QuitNormalAmusementRoom(byte quitType, uint kickerId, RoomQuitToOther quitId, bool backToWorld)
        {
            while (m_IsCreatingRoom)
            {
                yield return null;
            }
            BackToWorldData dataBTW = new BackToWorldData();
            dataBTW.m_strTips = QuitTips(quitType);
            if (quitType == (byte)AmusementQuitType.HostKick)//kick
            {
                // The kicker's ID, name and VIP data are copied before DestroyRoom, because
                // DestroyRoom empties the guest records and this lookup would then return null.
                AmusementPlayer guest = GetAmusementGuestById(kickerId);
                if (guest != null)
                {
                    dataBTW.m_nRoleID = guest.m_RoleId;
                    dataBTW.m_strRoleName = guest.m_RoleName;
                    dataBTW.m_bIsVIP = guest.m_IsVIP;
                    dataBTW.m_nVIPLevel = guest.m_VIPLevel;
                }
            }
            DestroyRoom();
            if (backToWorld)
            {
                IUnityLogic mainLogic = CommonLogicData.UnityLogic;
                if (mainLogic != null)
                {
                    // The hall and world destinations are awaited here. The lantern, friend-follow
                    // and back-stage destinations only send a request or change the local player's
                    // style.
                    if (quitId == RoomQuitToOther.AmusementHall)
                    {
                        IEnumerator itor = mainLogic.BackToWorld(UIFlag.ui_amusementhall, dataBTW);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                    else if (quitId == RoomQuitToOther.World)
                    {
                        IEnumerator itor = mainLogic.BackToWorld(UIFlag.ui_world, dataBTW);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                    else if (quitId == RoomQuitToOther.Lantern)
                    {
                        PrideLor.Client.Logic.Lantern.LanternData.RequestCreatLanternRoom();
                    }
                    else if (quitId == RoomQuitToOther.FriendFollow)
                    {
                        PlayerBase gtPlayer = CommonLogicData.MainPlayer;
                        if (gtPlayer != null)
                        {
                            gtPlayer.CurrentStyle = PlayerStyleType.World;
                        }
                    }
                    else if (quitId == RoomQuitToOther.CatWalkBackStage)
                    {
                        GameMsg_C2S_TShow_EnterBackroom sendMsg = new GameMsg_C2S_TShow_EnterBackroom();
                        NetworkMgr.SendMsg(sendMsg);
                    }
                }
            }
        }
        /// <summary>
        /// 玩家缓存额外数据清空
        /// </summary>
        public static void DestroyRoom()
        {
            // Resets the room to empty. The per-second outfit check is unregistered even if it was
            // never registered. The camera is detached from its parent before the characters are
            // destroyed. m_IsCreatingRoom is cleared so later quit coroutines do not wait on it.
            // m_isCatWalk, m_RoomType, m_RoomColor and m_RoomCapacity keep their values, while
            // m_RoomCapacityMax returns to 0.
            InstanceBase<UpdateMgr>.Instance.UnRegisterUpdatePerSecond(OnComputePlayerPos);
            m_RoomId = 0;
            m_SceneId = 0;
            m_TitelID = 0;
            m_RoomName = string.Empty;
            m_HasPwd = false;
            m_RoomPwd = string.Empty;
            m_IsHost = false;
            m_MeItemIndex = 0;
            m_MePoseID = 0;
            s_AllSeatIndexList = null;
            m_ActionList.Clear();
            m_ActionListCatWalk.Clear();
            m_PoseListCatWalk.Clear();
            m_SceneItemState.Clear();
            m_EventDic.Clear();
            m_DeviceInviteType.Clear();
            m_IsCreatingRoom = false;
            ISceneCamera sceneCamera = null;
            SceneBehaviourBase sbb = CommonLogicData.CurrentSceneBehaviour;
            if (sbb != null)
            {
                sceneCamera = sbb.CameraControl;
            }
            if (sceneCamera != null)
            {
                sceneCamera.Trans.parent = null;
            }
            DestroyAmusementPlayer();
            s_InteractActionList.Clear();
            s_InteractPlayerUIStatus = EInteractPlayerUIStatus.None;
            s_UIViewType = EUIViewType.None;

            m_IsPickUping = false;
            m_PickUpingEvent = null;
            m_IsInteracting = false;

            m_EnterUnixTime = 0;
            m_NeedShowDefault = false;
            m_ComputeInterval = 0;
            m_LimitCount = 0;
            m_LimitFashion = 0;
            m_RoomCapacityMax = 0;
        }
        static string QuitTips(byte quitType)
        {
            // Maps the quit reason to a tip key for the return screen; any other reason gives an
            // empty string.
            string strTips = string.Empty;
            if (quitType == (byte)AmusementQuitType.Destroy)
            {
                strTips = "RoomKick_NoRoom";
            }
            else if (quitType == (byte)AmusementQuitType.HostKick)
            {
                strTips = "RoomKick_HostKick";
            }
            else if (quitType == (byte)AmusementQuitType.DestoryByHost)
            {
                strTips = "RoomKick_DestoryByHost";
            }
            return strTips;
        }
        /// <summary>
        /// 玩家缓存额外数据清空
        /// </summary>
        static void DestroyAmusementPlayer()
        {
            // Clears the local guest record and all guest entries, then handles each character.
            // Other characters are destroyed by coroutine. The local character is kept but
            // detached from the room, then all collections and the visible count are reset.
            m_MeInfo = null;
            m_dicGuest.Clear();
            foreach (KeyValuePair<uint, PlayerBase> kvp in m_dicPlayer)
            {
                if (kvp.Value != null)
                {
                    if (!CommonLogicData.IsMainPlayer(kvp.Value.RoleAttr.RoleID))
                    {
                        MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayer(kvp.Value));
                    }
                    else
                    {
                        // The local character is removed from the logic root and placed at the
                        // origin with zero rotation. It gets the system default movement type, its
                        // chat bubble and emoji are hidden, and it leaves the room's vehicle
                        // state.
                        CommonLogicData.UnityLogic.RemoveChild(kvp.Value);
                        kvp.Value.cachedTransform.parent = null;
                        kvp.Value.cachedTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                        kvp.Value.cachedTransform.position = Vector3.zero;
                        kvp.Value.PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;
                        kvp.Value.HideChatBubble();
                        kvp.Value.HidePlayerEmoji();
                        VehicleData.QuitRoomUnloard();
                        VehicleData.QuitRoom(6);
                    }
                }
            }
            m_dicPlayer.Clear();
            m_listIDs.Clear();
            m_nViewPlayerCount = 0;
        }
        /// <summary>
        /// 玩家缓存在包装AmusementPlayer里改玩家名字
        /// </summary>
        /// <param name="msg"></param>
        public static void OnChangeName(GameMsg_S2C_ChangeRoleName msg)
        {
            // Updates only the cached guest name; the character object is not touched here.
            AmusementPlayer guest = GetAmusementGuestById(msg.m_nRoleId);
            if (guest != null)
            {
                guest.m_RoleName = msg.m_str;
            }
        }
        /// <summary>
        /// 玩家缓存销毁联机指顶上时的特效
        /// </summary>
        /// <param name="player"></param>
        public static IEnumerator DestoryPlayer(PlayerBase player)
        {
            if (player != null)
            {
                // Detaches the character from the logic root first, then runs its own destroy
                // routine frame by frame. A null player does nothing.
                CommonLogicData.UnityLogic.RemoveChild(player);
                IEnumerator itor = player.DestroyPlayer();
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        #endregion
        /// <summary>
        /// 玩家缓存中获得当前场景的接口，这一部分的代码在猫步猫秀/财源广进/龙船中均有使用
        /// </summary>
        /// <returns></returns>
        private static IAmusementScene GetAmusementScene()
        {
            IAmusementScene iAmusementScene = null;
            if (CommonLogicData.CurrentSceneBehaviour != null)
            {
                // Looks up a component implementing IAmusementScene on the current scene
                // behaviour's object. It is null when there is no scene or no such component, and
                // callers then skip their scene work.
                iAmusementScene = CommonLogicData.CurrentSceneBehaviour.gameObject.GetComponent(typeof(IAmusementScene)) as IAmusementScene;
            }
            return iAmusementScene;
        }
        #region 照相及UI上调整玩家前后方缩放的功能,包括玩家的缩放测量单位比例更改
        /// <summary>
        /// 改变角色缩放比例
        /// </summary>
        /// <param name="scale"></param>
        public static void ChangePlayerScale(float scale)
        {
            // Adds a step to the current scale, and SetAllPlayersScale clamps the result. Example:
            // at 2.2, a step of 0.5 gives 2.7, which is clamped to 2.5; a later step of -0.5 then
            // gives 2.0. Negative steps shrink characters down to 0.5 at most.
            s_RoleScale += scale;
            SetAllPlayersScale(s_RoleScale);
        }
        /// <summary>
        /// 设置所有玩家的缩放比例
        /// </summary>
        /// <param name="scale"></param>
        static void SetAllPlayersScale(float scale)
        {
            // Stores the clamped value, so s_RoleScale stays between 0.5 and 2.5. It is then
            // applied to the body and title of every character, skipping null ones.
            s_RoleScale = Mathf.Clamp(scale, s_MinScale, s_MaxScale);
            foreach (KeyValuePair<uint, PlayerBase> kvp in m_dicPlayer)
            {
                SetPlayerScale(kvp.Value, s_RoleScale);
            }
        }
        /// <summary>
        /// 设置所有玩家为头上UI需要针对摄像机的样式
        /// </summary>
        /// <param name="value"></param>
        static void SetAllPlayersStyle(bool value)
        {
            foreach (KeyValuePair<uint, PlayerBase> kvp in m_dicPlayer)
            {
                SetPlayerStyle(kvp.Value, value);
            }
        }
        /// <summary>
        /// 设置某个玩家为头上UI需要针对摄像机的样式
        /// </summary>
        /// <param name="playerBase"></param>
        /// <param name="value"></param>
        static void SetPlayerStyle(PlayerBase playerBase, bool value)
        {
            if (playerBase != null)
            {
                // Only characters whose style is the amusement style switch photo mode; others
                // stay as they are.
                PlayerAmusementStyle playerStyle = playerBase.RoleStyle as PlayerAmusementStyle;
                if (playerStyle != null)
                {
                    playerStyle.SwithPhotoMode(value);
                }
            }
        }
        /// <summary>
        /// 设置某个玩家的缩放比例
        /// </summary>
        /// <param name="player"></param>
        /// <param name="scale"></param>
        static void SetPlayerScale(PlayerBase player, float scale)
        {
            if (player != null)
            {
                player.SetBodyScale(scale);
                if (player.RoleTitle != null)
                {
                    player.RoleTitle.ResetTransformTitleScale(scale);
                }
            }
        }
        /// <summary>
        /// 服务器到客户端玩家移动返回值处理函数
        /// </summary>
        /// <param name="msg"></param>
        public static PlayerBase OnPlayerMoveResult(GameMsg_S2C_PlayerMoveTo msg)
        {
            PlayerBase player = null;
            // In photo mode the move is only buffered and null is returned; a newer move for the
            // same role replaces the older one, and the buffer is applied when photo mode ends.
            // Otherwise the position goes only to a guest that is neither on a device nor posing.
            // Both the character and the guest record are updated, and that character is returned.
            // A busy or unknown guest gives null.
            if (s_IsPhotoMode)//拍照模式状态改变时，相应的广播指令在拍照模式中也是有效的
            {
                AddToPlayerMoveToDic(msg.m_nRoleID, new Vector3(msg.m_fPosX, msg.m_fPosY, msg.m_fPosZ), new Vector3(msg.m_fDirectionX, 0, msg.m_fDirectionZ));
            }
            else
            {
                AmusementPlayer ai = GetAmusementGuestById(msg.m_nRoleID);
                if (ai != null && ai.m_ItemIndex == 0 && ai.m_PoseAniID == 0)//玩家自生的状态不是道具交互，也不是姿势交互
                {
                    player = GetAmusementPlayerById(msg.m_nRoleID);
                    player.RoleAttr.RolePosition = new Vector3(msg.m_fPosX, msg.m_fPosY, msg.m_fPosZ);
                    ai.m_fPosX = msg.m_fPosX;
                    ai.m_fPosY = msg.m_fPosY;
                    ai.m_fPosZ = msg.m_fPosZ;
                }
            }
            return player;
        }
        #endregion
        /// <summary>
        /// 处理碰撞物品配置的解包
        /// </summary>
        /// <param name="config"></param>
        public static void OnProcessCollisionConfig(AsmusementCollisionConfig config)
        {
            // Copies the collision tuning values into the shared fields read during collisions;
            // nothing else is reset.
            s_VictorDistance = config.m_VictorDistance;
            s_LoserDistance = config.m_LoserDistance;
            s_CantOptTime = config.m_CantOptTime;
            s_VictorMoveTime = config.m_VictorMoveTime;
            s_LoserMoveTime = config.m_LoserMoveTime;
        }
        #region 记录上一次点击玩家的位置相关
        /// <summary>
        /// 记录上一次点击玩家的位置相关
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pos"></param>
        /// <param name="direction"></param>
        static void AddToPlayerMoveToDic(uint id, Vector3 pos, Vector3 direction)
        {
            // Keeps only the latest move per role. The position is stored only when the direction
            // has no X or Z part, meaning the character stopped; a moving entry keeps just its
            // direction. Example: direction (0,0,0) stores the stop position, while direction
            // (1,0,0) stores only the direction.
            PlayerMoveToInfo info = new PlayerMoveToInfo();
            if (direction.x == 0 && direction.z == 0)
            {
                info.Pos = pos;
            }
            info.Direction = direction;
            if (s_PlayerMoveToDic == null)
            {
                s_PlayerMoveToDic = new Dictionary<uint, PlayerMoveToInfo>();
            }
            if (s_PlayerMoveToDic.ContainsKey(id))
            {
                s_PlayerMoveToDic[id] = info;
            }
            else
            {
                s_PlayerMoveToDic.Add(id, info);
            }
        }
        /// <summary>
        /// Created on the first buffered move and cleared whenever photo mode is switched on or
        /// off.
        /// </summary>
        static Dictionary<uint, PlayerMoveToInfo> s_PlayerMoveToDic = null;
        #endregion
        #region 功能交互系统
        /// <summary>
        /// 同步当前可交互的内容（财源／龙船／猫步所有的交互功能）
        /// </summary>
        /// <param name="dataList"></param>
        public static void SyncInteractRecommend(List<AmusementInteractActionInfo> dataList)
        {
            // Rebuilds the interaction list from server usage data. dataList is sorted in place,
            // most used first, so the caller's list is reordered. Each action ID with a configured
            // entry is added in that order. IDs without one are left out of the list but still go
            // into scoreList.
            s_InteractActionList.Clear();
            List<byte> scoreList = new List<byte>();
            CAmusementInteractionInfo info = null;
            dataList.Sort((AmusementInteractActionInfo a, AmusementInteractActionInfo b) =>
            {
                return b.m_nUseCount.CompareTo(a.m_nUseCount);
            });
            for (int i = 0; i < dataList.Count; i++)
            {
                scoreList.Add(dataList[i].m_nActionId);
                info = StaticData.AmusementMgr.GetAmusementInteractInfoByID(dataList[i].m_nActionId);
                if (info != null)
                {
                    s_InteractActionList.Add(info);
                }
            }
            int countTemp = s_InteractActionList.Count;
            // With fewer than 10 entries, the manager's list for the collected IDs is appended.
            // Example: 4 configured actions from the server leave room, so the extra list is
            // added.
            if (countTemp < 10)
            {
                List<CAmusementInteractionInfo> otherlist = StaticData.AmusementMgr.GetAmusementInteractInfoList(scoreList);
                if (otherlist != null)
                {
                    s_InteractActionList.AddRange(otherlist);
                }
            }
        }
        #endregion
        #region UI上修改名字的座位列表需要显示玩家人物
        /// <summary>
        /// 获取某个位置的玩家信息
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static object GetSeatDataByIndex(int index)
        {
            object obj = null;
            // Returns the guest record for an occupied seat, otherwise a RoomPosState. Indices
            // below the member count map to m_listIDs in order. Beyond that, indices below
            // m_RoomCapacity are Open and the rest are Close. Example: 3 members and capacity 5
            // give guests at 0 to 2, Open at 3 and 4, and Close from 5 on. A negative index always
            // yields Open.
            if (m_listIDs != null && index >= 0 && index < m_listIDs.Count)
            {
                obj = GetAmusementGuestById(m_listIDs[index]);
            }
            else
            {
                if (index < m_RoomCapacity)
                {
                    obj = RoomPosState.Open;
                }
                else
                {
                    obj = RoomPosState.Close;
                }
            }
            return obj;
        }
        #endregion
    }
}

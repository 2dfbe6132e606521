/*
 * Tracks which players ride which vehicle in the current scene and applies those changes to scene
 * player records and visuals. Static state holds the local player's current vehicle, its owner and
 * the scene ID, plus a map from each owner ID to that vehicle's rider list. PlayerOnVehicle and
 * PlayerOffVehicle, called from the server sync in VehicleLogic, look the role up in wedding, map,
 * room or dance hall data by scene ID. They update that record and then call the private on/off
 * helpers and AddPassenger or RemovePassenger. A separate list merges owned vehicle items with
 * mall vehicles for paged display, and PrepareAllVehicleItemList must fill it before paging.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Data;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Logic.Vehicle {
    /// <summary>
    /// 载具数据
    /// </summary>
    public class VehicleData {
        // 场景ID
        private const ushort WEDDING_ID = 1;
        /// <summary>
        /// Scene IDs compared against m_SceneID and the sceneID arguments to choose which scene's
        /// player data to use; the dance hall is handled by on/off sync but not by animation sync.
        /// </summary>
        private const ushort MAP_ID = 2;
        private const ushort DANCE_HALL_ID = 3;
        private const ushort ROOM_ID = 6;
        private const ushort PREVIEW_ID = 7;
        private const ushort WATCHTOGETHER_ID = 8;

        // 当前载具ID
        private static uint m_nCurVehicle = 0;

        // 当前载具的主人ID
        private static uint m_nCurVehicleOwner = 0;

        // 是不是自己的载具
        private static bool m_bIsMyVehicle = false;

        // 当前所在场景ID
        public static ushort m_SceneID = 0;

        // 所有载具中的人员，0位置为载具的主人，以载具的主人ID作为索引
        private static Dictionary<uint, List<uint>> m_DicVehiclePassenger = new Dictionary<uint, List<uint>>();
        // 当前玩家拥有的载具道具ID
        private static List<uint> m_ListPlayerVehicleItemID = new List<uint>();
        // 当前玩家拥有的载具道具 + 商城出售的载具道具
        private static List<CItemBase> m_ListAllVehicleItem = new List<CItemBase>();

        /// <summary>
        /// 自己是否在载具上
        /// </summary>
        public static bool IsOnVehicle {
            // Any nonzero vehicle ID counts as riding; PlayerOnVehicle sets it only for the local
            // player, and PlayerOffVehicle or QuitRoom return it to 0.
            get { return (m_nCurVehicle == 0 ? false : true); }
        }

        /// <summary>
        /// 是不是自己的载具
        /// </summary>
        public static bool IsMyVehicle {
            get { return m_bIsMyVehicle; }
        }

        /// <summary>
        /// Count of the merged owned-plus-mall list; it stays 0 until PrepareAllVehicleItemList has
        /// filled the list.
        /// </summary>
        public static int AllVehicleItemCount {
            get { return m_ListAllVehicleItem.Count; }
        }

        /// <summary>
        /// 检查是否能把别人加入载具，自己在载具上并且载具容纳数 > 1
        /// </summary>
        public static bool CheckCanInvite() {
            bool bResult = false;
            // Only the local player riding their own vehicle may invite; a vehicle whose max
            // passengers is 1 carries only the owner, so inviting is refused.
            if (IsOnVehicle && IsMyVehicle) {
                VehicleInfo curVehicleInfo = StaticData.VehicleMgr.GetVehicleInfoByID(m_nCurVehicle);
                if (curVehicleInfo != null && curVehicleInfo.m_nMaxPassenger > 1) {
                    bResult = true;
                }
            }
            return bResult;
        }

        /// <summary>
        /// 检查自己的载具中，是否还有空间
        /// </summary>
        /// <returns></returns>
        public static bool CheckHaveSpace() {
            bool bResult = false;
            if (IsOnVehicle && IsMyVehicle) {
                VehicleInfo curVehicleInfo = StaticData.VehicleMgr.GetVehicleInfoByID(m_nCurVehicle);
                if (curVehicleInfo != null && curVehicleInfo.m_nMaxPassenger > 1 && m_DicVehiclePassenger.ContainsKey(m_nCurVehicleOwner)) {
                    List<uint> passengerList = m_DicVehiclePassenger[m_nCurVehicleOwner];
                    // The owner's list includes the owner, so for a vehicle with max 2 passengers
                    // a list of [owner] has space while [owner, guest] does not; with no entry for
                    // the owner the result is false.
                    if (passengerList != null && passengerList.Count < curVehicleInfo.m_nMaxPassenger) {
                        bResult = true;
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// 把当前玩家拥有的载具和商城出售的载具合在一起的东西进行分页后的结果
        /// </summary>
        public static List<CItemBase> GetVehicleItemListByPage(int page, int count) {
            List<CItemBase> resultList = new List<CItemBase>();
            int totalCount = m_ListAllVehicleItem.Count;
            // The page count rounds up: 25 items at 10 per page give 2 full pages plus a remainder
            // of 5, so 3 pages.
            int pageCount = totalCount / count;
            if ((totalCount % count) > 0) {
                pageCount ++;
            }
            
            // An empty list still has one page, so page 0 gives begin 0 and num 0 and returns an
            // empty range.
            if (pageCount == 0) {
                pageCount = 1;
            }
            // Pages past the end clamp to the last one; asking for page 5 when there are 3 pages
            // yields page index 2.
            if (page >= pageCount) {
                page = pageCount - 1;
            }

            int begin = page * count;
            int num = count;
            // The last page may be short: with 25 items, page 2 starts at 20 and takes 25 - 20 = 5
            // items instead of 10.
            if (begin + count > totalCount) {
                num = totalCount - begin;
            }
            resultList = m_ListAllVehicleItem.GetRange(begin, num);
            return resultList;
        }

        /// <summary>
        /// 所有载具的数据的准备
        /// </summary>
        public static void PrepareAllVehicleItemList() {
            // Both lists are rebuilt from scratch on each call, so repeated calls do not duplicate
            // entries.
            m_ListAllVehicleItem.Clear();
            m_ListPlayerVehicleItemID.Clear();

            // Owned vehicles are added first, so paging shows them before mall offers; their type
            // IDs are recorded to filter the mall goods.
            List<CItemBase> vehicleItem = GetVehicleFromPlayerItem();
            for (int i = 0; i < vehicleItem.Count; i++) {
                CItemBase _item = vehicleItem[i];
                if (_item != null && _item.IsValid() && _item.IsVehicle()) {
                    m_ListAllVehicleItem.Add(_item);
                    m_ListPlayerVehicleItemID.Add(_item.ItemInfo.m_nType);
                }
            }

            List<MallGood> mallItem = GetVehicleFromMall();
            for (int j = 0; j < mallItem.Count; j++) {
                MallGood _good = mallItem[j];
                // A mall good is skipped when it is precious or when the player already owns an
                // item of the same type, so an owned type appears once, as the owned item.
                if (_good != null && !_good.IsPrecious && !m_ListPlayerVehicleItemID.Contains(_good.m_nType)) {
                    CItemInfo _info = _good.m_ItemInfo;
                    // Mall goods are wrapped as new item objects built from their item info, and
                    // only those the created item reports as a vehicle are kept.
                    CItemBase _base = CItemBase.CreateItem(_info);
                    if (_base != null && _base.IsVehicle()) {
                        m_ListAllVehicleItem.Add(_base);
                    }
                }
            }
        }

        /// <summary>
        /// 行为状态改变时 同步载具玩家动画状态
        /// <para>参数：owerID - 载具拥有者的ID，aniMoveState - 移动的动画状态</para>
        /// </summary>
        public static void SyncVehiclePlayerAnimation(uint ownerID, AniMoveState aniMoveState) {
            // Only map, wedding and room-type scenes are handled; in the dance hall or scene 0 the
            // call does nothing.
            if (m_SceneID == MAP_ID || m_SceneID == WEDDING_ID || m_SceneID == ROOM_ID || m_SceneID == PREVIEW_ID || m_SceneID == WATCHTOGETHER_ID) {
                if (m_DicVehiclePassenger.ContainsKey(ownerID)) {
                    PlayerBase player = null;
                    // Every rider in the owner's list, the owner included, gets the same move
                    // animation, so the whole vehicle animates together.
                    List<uint> list = m_DicVehiclePassenger[ownerID];
                    for (int i = 0; i < list.Count; ++i) {
                        if (m_SceneID == MAP_ID) {
                            player = AmusementData.GetAmusementPlayerById(list[i]);
                        } else if (m_SceneID == WEDDING_ID) {
                            player = MyWeddingRoomData.GetWeddingPlayerById(list[i]);
                        } else if (m_SceneID == ROOM_ID || m_SceneID == PREVIEW_ID || m_SceneID == WATCHTOGETHER_ID) {
                            player = RoomData.GetRoomPlayerByID(list[i]);
                        }

                        if (player != null && player.RoleStyle != null) {
                            player.RoleStyle.PlayMoveAnimation(aniMoveState);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 玩家退出房间
        /// </summary>
        public static void PlayerQuitRoom(uint roleID) {
            List<uint> passengerList = null;
            // When the leaving role owns a vehicle, every rider including the owner is taken off
            // with checkDic false, so the list being iterated is not changed, and the owner's
            // entry is then dropped whole. A role that is only a passenger has no key here, so
            // nothing happens.
            if (m_DicVehiclePassenger.ContainsKey(roleID)) {
                passengerList = m_DicVehiclePassenger[roleID];
                if (passengerList != null) {
                    for (int i = 0; i < passengerList.Count; i++) {
                        PlayerOffVehicle(passengerList[i], m_SceneID, false);
                    }
                }
                m_DicVehiclePassenger.Remove(roleID);
            }
        }

        /// <summary>
        /// 退出房间
        /// </summary>
        public static void QuitRoom(ushort sceneID) {
            // The rider map is cleared on every room exit, but the local player's vehicle state
            // and RoleAttr fields are reset only when they were riding.
            m_DicVehiclePassenger.Clear();
            // No vehicle visuals are hidden here; QuitRoomUnloard does that and has to run first,
            // because this block zeroes the owner and RoleAttr values it checks.
            if (IsOnVehicle) {
                m_nCurVehicle = 0;
                m_nCurVehicleOwner = 0;
                m_bIsMyVehicle = false;
                m_SceneID = 0;
                PlayerBase _player = CommonLogicData.MainPlayer;
                if (_player != null && _player.RoleAttr != null) {
                    if (_player.RoleAttr.VehicleID != 0 || _player.RoleAttr.VehiclePos != 0) {
                        _player.RoleAttr.VehicleID = 0;
                        _player.RoleAttr.VehiclePos = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Undoes the local player's vehicle visuals: as owner the model is hidden, as passenger
        /// following and synced movement are cleared. It has effect only while RoleAttr still holds
        /// a vehicle or seat.
        /// </summary>
        public static void QuitRoomUnloard() {
            PlayerBase _player = CommonLogicData.MainPlayer;
            if (_player != null && _player.RoleAttr != null) {
                if (_player.RoleAttr.VehicleID != 0 || _player.RoleAttr.VehiclePos != 0) {
                    if (_player.RoleAttr.RoleID == m_nCurVehicleOwner) {
                        OffSelfVehicle(_player);
                    } else {
                        OffOtherVehicle(_player);
                    }
                }
            }
        }

        /// <summary>
        /// 同步玩家上载具开始一起开车
        /// </summary>
        public static void PlayerOnVehicle(uint roleID, uint ownerID, uint vehicleID, int vehiclePos, ushort sceneID) {
            // The scene ID is stored first so OnOtherVehicle and later animation syncs see the
            // current scene.
            m_SceneID = sceneID;

            PlayerBase player = null;
            // Each scene has its own player lookup and record; the record keeps vehicle, owner and
            // seat so PlayerOffVehicle can read the owner back later.
            if (sceneID == WEDDING_ID) {
                player = MyWeddingRoomData.GetWeddingPlayerById(roleID);
                WeddingRoomPlayer guestData = MyWeddingRoomData.GetWeddingGuestById(roleID);
                if (guestData != null) {
                    guestData.m_nCurVehicleID = vehicleID;
                    guestData.m_nCurVehicleOwnerID = ownerID;
                    guestData.m_nCurVehiclePos = vehiclePos;
                }
            } else if (sceneID == MAP_ID) {
                AmusementPlayer amusementData = AmusementData.GetAmusementGuestById(roleID);
                // On the map a role is not boarded while m_ItemIndex or m_PoseAniID is nonzero;
                // player then stays null and the rest of the method does nothing.
                if (amusementData != null && amusementData.m_ItemIndex == 0 && amusementData.m_PoseAniID == 0) {
                    amusementData.m_nCurVehicleID = vehicleID;
                    amusementData.m_nCurVehicleOwnerID = ownerID;
                    amusementData.m_nCurVehiclePos = vehiclePos;
                    player = AmusementData.GetAmusementPlayerById(roleID);
                }
            } else if (sceneID == ROOM_ID || sceneID == PREVIEW_ID || sceneID == WATCHTOGETHER_ID) {
                player = RoomData.GetRoomPlayerByID(roleID);
                // Room roles are searched among dancers first, then among the audience.
                RoomPlayer roomPlayer = RoomData.GetPlayerInfoByID(RoleRoomType.Dancer, roleID);
                if (roomPlayer != null) {
                    roomPlayer.m_nCurVehicleID = vehicleID;
                    roomPlayer.m_nCurVehicleOwnerID = ownerID;
                    roomPlayer.m_nCurVehiclePos = vehiclePos;
                } else {
                    roomPlayer = RoomData.GetPlayerInfoByID(RoleRoomType.Audience, roleID);
                    if (roomPlayer != null) {
                        roomPlayer.m_nCurVehicleID = vehicleID;
                        roomPlayer.m_nCurVehicleOwnerID = ownerID;
                        roomPlayer.m_nCurVehiclePos = vehiclePos;
                    }
                }
            } else if (sceneID == DANCE_HALL_ID) {
                player = DanceGroupCeremonyData.GetCeremonyPlayerById(roleID);
                CeremonyPlayerShowInfo data = DanceGroupCeremonyData.GetCeremonyGuestById(roleID);
                if (data != null) {
                    data.m_nCurVehicleID = vehicleID;
                    data.m_nCurVehicleOwnerID = ownerID;
                    data.m_nCurVehiclePos = vehiclePos;
                }
            }
            // Without a resolved player view nothing is added to the rider map and no visuals
            // change, as with an unknown scene ID or a role not found in the scene.
            if (player != null) {
                PlayerBase _player = CommonLogicData.MainPlayer;
                // Local vehicle state changes only when the synced role is the local player; as a
                // passenger the UI switches to the vehicle UI.
                if (_player != null && _player.RoleAttr != null && _player.RoleAttr.RoleID == roleID) {
                    m_nCurVehicle = vehicleID;
                    m_nCurVehicleOwner = ownerID;
                    if (roleID == ownerID) {
                        m_bIsMyVehicle = true;
                    } else {
                        m_bIsMyVehicle = false;
                        // 隐藏掉车的按钮，只显示离开，因为走路时会把车急刹掉
                        AmusementMgr.ChangeToDeviceUI(BehaviourUIType.OneShotAniUI);
                        AmusementMgr.ChangeVehicleUI(true);
                    }
                }
                // Rider lists fill in arrival order, so the owner sits at index 0 only when the
                // owner's own sync arrives before any passenger's.
                AddPassenger(roleID, ownerID);
                // The owner gets the vehicle model; a passenger is attached to the owner's player
                // view, which is looked up in the same scene.
                if (roleID == ownerID) {
                    OnSelfVehicle(vehicleID, vehiclePos, player);
                } else {
                    PlayerBase owner = null;
                    if (sceneID == WEDDING_ID) {
                        owner = MyWeddingRoomData.GetWeddingPlayerById(ownerID);
                    } else if (sceneID == MAP_ID) {
                        owner = AmusementData.GetAmusementPlayerById(ownerID);
                    } else if (sceneID == ROOM_ID || sceneID == PREVIEW_ID || sceneID == WATCHTOGETHER_ID) {
                        owner = RoomData.GetRoomPlayerByID(ownerID);
                    } else if (sceneID == DANCE_HALL_ID) {
                        owner = DanceGroupCeremonyData.GetCeremonyPlayerById(ownerID);
                    }
                    OnOtherVehicle(vehicleID, vehiclePos, ownerID, player, owner);
                }
            }
        }

        /// <summary>
        /// 同步玩家退出载具
        /// </summary>
        public static void PlayerOffVehicle(uint roleID, ushort sceneID, bool checkDic) {
            // The owner ID is read from the role's scene record before that record is zeroed, and
            // stays 0 when no record is found.
            uint ownerID = 0;

            PlayerBase player = null;
            if (sceneID == WEDDING_ID) {
                player = MyWeddingRoomData.GetWeddingPlayerById(roleID);
                WeddingRoomPlayer guestData = MyWeddingRoomData.GetWeddingGuestById(roleID);
                if (guestData != null) {
                    ownerID = guestData.m_nCurVehicleOwnerID;
                    guestData.m_nCurVehicleID = 0;
                    guestData.m_nCurVehicleOwnerID = 0;
                    guestData.m_nCurVehiclePos = 0;
                }
            } else if (sceneID == MAP_ID) {
                AmusementPlayer amusementData = AmusementData.GetAmusementGuestById(roleID);
                // The same map rule as boarding: a role with a nonzero m_ItemIndex or m_PoseAniID
                // is left untouched.
                if (amusementData != null && amusementData.m_ItemIndex == 0 && amusementData.m_PoseAniID == 0) {
                    ownerID = amusementData.m_nCurVehicleOwnerID;
                    amusementData.m_nCurVehicleID = 0;
                    amusementData.m_nCurVehicleOwnerID = 0;
                    amusementData.m_nCurVehiclePos = 0;
                    player = AmusementData.GetAmusementPlayerById(roleID);
                }
            } else if (sceneID == ROOM_ID || sceneID == PREVIEW_ID || sceneID == WATCHTOGETHER_ID) {
                player = RoomData.GetRoomPlayerByID(roleID);
                RoomPlayer roomPlayer = RoomData.GetPlayerInfoByID(RoleRoomType.Dancer, roleID);
                if (roomPlayer != null) {
                    ownerID = roomPlayer.m_nCurVehicleOwnerID;
                    roomPlayer.m_nCurVehicleID = 0;
                    roomPlayer.m_nCurVehicleOwnerID = 0;
                    roomPlayer.m_nCurVehiclePos = 0;
                } else {
                    roomPlayer = RoomData.GetPlayerInfoByID(RoleRoomType.Audience, roleID);
                    if (roomPlayer != null) {
                        ownerID = roomPlayer.m_nCurVehicleOwnerID;
                        roomPlayer.m_nCurVehicleID = 0;
                        roomPlayer.m_nCurVehicleOwnerID = 0;
                        roomPlayer.m_nCurVehiclePos = 0;
                    }
                }
            } else if (sceneID == DANCE_HALL_ID) {
                player = DanceGroupCeremonyData.GetCeremonyPlayerById(roleID);
                // In a fake dance hall room a role without a guest record is treated as the owner,
                // so its vehicle is still removed.
                CeremonyPlayerShowInfo data = DanceGroupCeremonyData.GetCeremonyGuestById(roleID);
                if (data != null) {
                    ownerID = data.m_nCurVehicleOwnerID;
                    data.m_nCurVehicleID = 0;
                    data.m_nCurVehicleOwnerID = 0;
                    data.m_nCurVehiclePos = 0;
                } else if (DanceGroupCeremonyData.IsFakeRoom) {
                    // 车主退出
                    ownerID = roleID;
                }
            }
            if (player != null) {
                PlayerBase _player = CommonLogicData.MainPlayer;
                // For the local player, the current vehicle is cleared and the UI switched back to
                // the room UI, the latter only while UnityLogic exists.
                if (_player != null && _player.RoleAttr != null && _player.RoleAttr.RoleID == roleID) {
                    m_nCurVehicle = 0;
                    m_nCurVehicleOwner = 0;
                    m_bIsMyVehicle = false;
                    // 界面显示
                    if (CommonLogicData.UnityLogic != null) {
                        AmusementMgr.ChangeToRoomUI();
                        AmusementMgr.ChangeVehicleUI(false);
                    }
                }

                // Visuals are undone only when an owner was found, with separate paths for owner
                // and passenger.
                if (ownerID != 0) {
                    if (roleID == ownerID) {
                        OffSelfVehicle(player);
                    } else {
                        OffOtherVehicle(player);
                    }
                }

                // PlayerQuitRoom passes false here because it removes the whole owner entry itself
                // after its loop.
                if (checkDic) {
                    RemovePassenger(roleID, ownerID);
                }
            }
        }

        /// <summary>
        /// 判断玩家是否在某个载具上
        /// </summary>
        public static bool CheckOnVehicle(uint roleID) {
            // Keys of the rider map are owner IDs, so this is true for a role that owns a vehicle
            // with a rider entry and false for a role riding only as a passenger.
            bool result = false;
            if (m_DicVehiclePassenger.ContainsKey(roleID)) {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 添加载客
        /// </summary>
        public static void AddPassenger(uint roleID, uint ownerID) {
            // Entries are appended without a duplicate check, so a repeated sync for the same role
            // adds it again; a new owner key starts with this role as its first entry.
            if (m_DicVehiclePassenger.ContainsKey(ownerID)) {
                m_DicVehiclePassenger[ownerID].Add(roleID);
            } else {
                List<uint> list = new List<uint>();
                list.Add(roleID);
                m_DicVehiclePassenger.Add(ownerID, list);
            }
        }

        /// <summary>
        /// 移除载客
        /// </summary>
        public static void RemovePassenger(uint roleID, uint ownerID) {
            if (m_DicVehiclePassenger.ContainsKey(ownerID)) {
                // An owner leaving dissolves the whole vehicle through PlayerQuitRoom, while a
                // passenger is removed from the list by its first occurrence.
                if (roleID == ownerID) {
                    PlayerQuitRoom(roleID);
                } else {
                    List<uint> list = m_DicVehiclePassenger[ownerID];
                    list.Remove(roleID);
                }
            }
        }

        /// <summary>
        /// Returns a new list of the owner's riders with the owner's first occurrence removed, or
        /// an empty list when the owner has no entry; changing the result does not touch the rider
        /// map.
        /// </summary>
        public static List<uint> GetPassengers(uint ownerID) {
            List<uint> passengers = new List<uint>();
            List<uint> list = null;
            if (m_DicVehiclePassenger.TryGetValue(ownerID, out list)) {
                passengers.AddRange(list);
                passengers.Remove(ownerID);
            }

            return passengers;
        }

        /// <summary>
        /// Owner boarding sets both vehicle ID and seat on RoleAttr and shows the vehicle model on
        /// the owner.
        /// </summary>
        private static void OnSelfVehicle(uint vehicleID, int vehiclePos, PlayerBase player) {
            if (player != null && player.RoleAttr != null) {
                player.RoleAttr.VehicleID = vehicleID;
                player.RoleAttr.VehiclePos = vehiclePos;
                player.ShowVehicle(true);
            }
        }

        /// <summary>
        /// Passenger boarding sets only the seat, makes the passenger follow the owner's transform,
        /// turns on synced movement and switches to the passenger vehicle animation; on the map the
        /// amusement scene is also given the owner's position through SetPlayerToOcean.
        /// </summary>
        private static void OnOtherVehicle(uint vehicleID, int vehiclePos, uint ownerID, PlayerBase player, PlayerBase owner) {
            if (player != null && player.RoleAttr != null) {
                player.RoleAttr.VehiclePos = vehiclePos;
                // 跟随主人移动
                if (player.MovementMotor != null && owner != null) {
                    player.MovementMotor.SetFollowTarget(owner.transform, 0f, 0f, null);
                    if (m_SceneID == MAP_ID) {
                        IAmusementScene _amusementScene = GetAmusementScene();
                        if (_amusementScene != null) {
                            _amusementScene.SetPlayerToOcean(owner.transform.position);
                        }
                    }
                }
                PlayerMoveController _playerMove = player.gameObject.GetComponent<PlayerMoveController>();
                if (_playerMove != null) {
                    _playerMove.SetSyncMoveInfo(true);
                }
                if (player.RoleStyle != null) {
                    player.RoleStyle.ChangeOtherVehicleAnimation(vehicleID, vehiclePos, ownerID);
                }
            }
        }

        /// <summary>
        /// Owner unloading clears RoleAttr, hides the model and sets the move speed to 0.
        /// </summary>
        private static void OffSelfVehicle(PlayerBase player) {
            if (player != null && player.RoleAttr != null) {
                player.RoleAttr.VehicleID = 0;
                player.RoleAttr.VehiclePos = 0;
                player.ShowVehicle(false);
                if (player.MovementMotor != null) {
                    player.MovementMotor.ChangeMoveSpeed(0);
                }
            }
        }

        /// <summary>
        /// Passenger unloading reverses OnOtherVehicle: it clears the follow target, stops
        /// movement, turns off synced movement and resets the animation with the no-argument
        /// overload.
        /// </summary>
        private static void OffOtherVehicle(PlayerBase player) {
            if (player != null && player.RoleAttr != null) {
                player.RoleAttr.VehicleID = 0;
                player.RoleAttr.VehiclePos = 0;
                if (player.MovementMotor != null) {
                    player.MovementMotor.SetFollowTarget(null, 0f, 0f, null);
                    player.MovementMotor.ChangeMoveSpeed(0);
                }
                PlayerMoveController _playerMove = player.gameObject.GetComponent<PlayerMoveController>();
                if (_playerMove != null) {
                    _playerMove.SetSyncMoveInfo(false);
                }
                if (player.RoleStyle != null) {
                    player.RoleStyle.ChangeOtherVehicleAnimation();
                }
            }
        }

        // 玩家拥有的载具
        private static List<CItemBase> GetVehicleFromPlayerItem() {
            // Starts from an empty list so a missing local player or item container yields no
            // owned vehicles.
            List<CItemBase> itemList = new List<CItemBase>();
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && player.RoleItem != null) {
                itemList = player.RoleItem.GetVehicleList();
            }
            return itemList;
        }

        // 商城出售的载具
        private static List<MallGood> GetVehicleFromMall() {
            // Asks mall data for vehicle-type goods across every coin category.
            List<MallGood> mallList = MallGoodsData.GetGoodsListByTypeArray(new GoodsType[] { GoodsType.VEHICLE }, GoodsCoinCategory.ALL);
            return mallList;
        }

        private static IAmusementScene GetAmusementScene() {
            IAmusementScene _scene = null;
            // The amusement scene is a component on the current scene behaviour's object; the
            // result is null when no scene behaviour is set or the component is absent.
            if (CommonLogicData.CurrentSceneBehaviour != null) {
                _scene = CommonLogicData.CurrentSceneBehaviour.gameObject.GetComponent<IAmusementScene>();
            }
            return _scene;
        }
    }
}

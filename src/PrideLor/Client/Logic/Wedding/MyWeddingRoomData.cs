/*
 * Keeps the client's view of the wedding room the local player is in, as static fields shared by
 * all callers: the room settings, a list of guest records and a parallel list of spawned player
 * objects for the outer scene. SerializeWeddingRoom fills both lists from a full room snapshot,
 * and EnterPlayer and QuitPlayer keep them in step as guests come and go. CreateAllWeddingPlayer
 * and CheckAllWeddingPlayerVehicle are coroutines that then build physics, titles and vehicle
 * passengers for players already listed. ReplacePlayer builds a second set of player objects, kept
 * in m_WeddingInPlayer. QuitRoom waits while m_IsCreatingRoom is set, then DestroyRoom clears the
 * room fields, tears down both player lists and releases the blessing effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Vehicle;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.Gene;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Vehicle;

namespace PrideLor.Client.Logic.Wedding
{
    /// <summary>
    /// All state is static, so there is one wedding room per client and every method reads and
    /// writes the same lists.
    /// </summary>
    public  class MyWeddingRoomData
    {
        //玩家信息
        public static uint m_WeddingRoomId = 0;
        public static string m_WeddingRoomName = string.Empty;
        public static uint m_GroomId = 0;
        public static uint m_BrideId = 0; 
        public static bool m_HasPwd = false;
        public static string  m_WeddingRoomPwd = string.Empty; 
        public static bool m_IsHost = false;
        public static byte m_WeddingType = 0;
        /// <summary>
        /// Copied from the snapshot's m_nWeddingTimeRemain and set back to 0 by WeddingRoomNotValid
        /// and DestroyRoom.
        /// </summary>
        public static float m_WeddingTimeRemain = 0;
        public static uint m_PairID = 0;		// 婚恋相互ID
		/// <summary>
		/// ReleaseEffect uses this value to look up which effect resource to release, and resets it
		/// to 0 only when an effect object exists.
		/// </summary>
		public static uint m_nBlessValue = 0;		    // 婚礼祝福值，用于客户端显示特效

        /// <summary>
        /// Destroyed, and its reference cleared, by ReleaseEffect when the room is destroyed.
        /// </summary>
        public static UnityEngine.GameObject m_WeddingEffect = null;        //祝福特效	

        /// <summary>
        /// The local main player's guest record, set while reading a snapshot and cleared by
        /// DestroyWeddingOutPlayer.
        /// </summary>
        public static WeddingRoomPlayer m_MeInfo = null;
        /// <summary>
        /// Guest records, appended by SerializeWeddingRoom, EnterPlayer and CreateNPCMinister;
        /// lookups by role ID return the first match.
        /// </summary>
        public static List<WeddingRoomPlayer> m_GuestList = new List<WeddingRoomPlayer>();
        /// <summary>
        /// Player objects for the outer scene, one appended per guest, so an entry is null when
        /// role creation did not happen. The main player sits in this list too, but teardown resets
        /// it instead of destroying it.
        /// </summary>
        public static List<PlayerBase> m_WeddingPlayer = new List<PlayerBase>();
        
        /// <summary>
        /// Objects built by ReplacePlayer; WeddingRoomLogic searches this list before
        /// m_WeddingPlayer, and DestroyWeddingInPlayer destroys them.
        /// </summary>
        public static List<PlayerBase> m_WeddingInPlayer = new List<PlayerBase>();
        /// <summary>
        /// QuitRoom waits while this is true; DestroyRoom sets it back to false.
        /// </summary>
        public static bool m_IsCreatingRoom = false;
        public static bool m_StartWedding = false;


        /// <summary>
        /// Copies the room fields from the snapshot, then appends each guest and a player object
        /// for it. The lists are appended to and not cleared here; DestroyRoom is what empties
        /// them. A null snapshot only logs and changes nothing.
        /// </summary>
        public static void SerializeWeddingRoom(WeddingRoomWholeInfo roomInfo)
        {
            if (roomInfo != null)
            {
                m_WeddingRoomId = roomInfo.m_nRoomID;   
				m_WeddingRoomName = roomInfo.m_strRoomName;
                m_GroomId = roomInfo.m_nGroomID;
                m_BrideId = roomInfo.m_nBrideID;
                m_HasPwd = roomInfo.m_bHasPwd;
                m_WeddingRoomPwd = roomInfo.m_strRoomPwd;
                m_IsHost = roomInfo.m_bIsHost;   
			    m_WeddingType = roomInfo.m_nWeddingType;
                m_WeddingTimeRemain = roomInfo.m_nWeddingTimeRemain;
                m_PairID = roomInfo.m_nPairID;
				
                for (int i = 0; i < roomInfo.m_GuestList.Count; i++)
                {
                    WeddingRoomPlayer tempGuest = roomInfo.m_GuestList[i];
                    if (tempGuest != null)
                    {
                        m_GuestList.Add(tempGuest);
						
						if (tempGuest.m_RoleId > 0 && CommonLogicData.IsMainPlayer(tempGuest.m_RoleId))
							 m_MeInfo = tempGuest;
						
						PlayerBase tempPlayer = null;
						// The local player reuses the existing MainPlayer instead of getting a new
						// role object. Other guests get a new object only when UnityLogic exists;
						// otherwise tempPlayer stays null.
						if (m_MeInfo == tempGuest)
                        {
                            tempPlayer = CommonLogicData.MainPlayer;
                        }
                        else if (CommonLogicData.UnityLogic != null)
                        {
                            tempPlayer = CommonLogicData.UnityLogic.CreateRoleLogic(tempGuest.GetBriefAttr(), true, tempGuest.m_ItemPacket, tempGuest.m_GenePacket);
                        }
                        
                        if (tempPlayer != null)
                        {
                            tempPlayer.RoleAttr.RolePosition = new Vector3(tempGuest.m_fPosX, tempGuest.m_fPosY, tempGuest.m_fPosZ);
                            tempPlayer.RoleAttr.RoleOrient = tempGuest.m_fOrient;
                            tempPlayer.PlayerMoveType = (PlayerMoveType)tempGuest.m_nMoveType;
                        }

                        // Appended even when null, so each guest adds exactly one entry to
                        // m_WeddingPlayer, and the guest record keeps a link back to it.
                        m_WeddingPlayer.Add(tempPlayer);
                        tempGuest.m_Player = tempPlayer;
                    }
                }
            }
            else
            {
                Debug.Log("Serialize Wedding Room Error: roomInfo is null");
            }
        }

        /// <summary>
        /// Coroutine for a guest who joins after the snapshot. The guest and its player are listed
        /// and attached at once. Physics, the scene's NewPlayerEnter call and the wedding title
        /// follow only when the current scene carries an IWeddingOutScene component.
        /// </summary>
        public static IEnumerator  EnterPlayer(WeddingRoomPlayer guest)
        {
            if (guest != null)
            {
                m_GuestList.Add(guest);
                PlayerBase player = null;
                if (CommonLogicData.UnityLogic != null)
                {
                    player = CommonLogicData.UnityLogic.CreateRoleLogic(guest.GetBriefAttr(), true, guest.m_ItemPacket, guest.m_GenePacket);
                }

                if (player != null)
                {
                    player.RoleAttr.RolePosition = new Vector3(guest.m_fPosX, guest.m_fPosY, guest.m_fPosZ);
                    player.RoleAttr.RoleOrient = guest.m_fOrient;
                    player.PlayerMoveType = (PlayerMoveType)guest.m_nMoveType;
                }

				m_WeddingPlayer.Add(player);
                guest.m_Player = player;
                CommonLogicData.UnityLogic.CreatNewChild(player);
                IWeddingOutScene weddingScene = GetWeddingOutScene();
                if (weddingScene != null)
                {
                    // The physics iterator is stepped by hand, one frame per step, so it finishes
                    // before the scene is told the player has entered.
                    IEnumerator itor = player.CreatePhysics(true);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
        
                    weddingScene.NewPlayerEnter(guest, player);
                    player.RoleTitle.SetWeddingPlayerType(guest.m_PlayerType, guest.m_RoleName);
                }
            }
            else
            {
                Debug.Log("Enter Player Error: guest is null");
            }
        }

        /// <summary>
        /// Builds a minister guest locally, with male sex and a name taken from the tips table, and
        /// lists it like any other guest. It gets no position or move type, and the record is
        /// returned to the caller.
        /// </summary>
        public static WeddingRoomPlayer CreateNPCMinister()
        {
            WeddingRoomPlayer guest = new WeddingRoomPlayer();
            guest.m_PlayerType = (byte)WeddingPlayerType.Minister;
            guest.m_RoleSex = (byte)Sex_Type.Male;
            guest.m_RoleName = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Wedding_MinisterName");
			m_GuestList.Add(guest);

            PlayerBase player = null;
            if (CommonLogicData.UnityLogic != null)
            {
                player = CommonLogicData.UnityLogic.CreateRoleLogic(guest.GetBriefAttr(), true, guest.m_ItemPacket, guest.m_GenePacket);
            }
            m_WeddingPlayer.Add(player);
            guest.m_Player = player;
            return guest;
         }

        /// <summary>
        /// The record and the player leave the lists at once, while the scene object is torn down
        /// over later frames by a coroutine on the shared runner. VehicleData is told of the exit
        /// even when no record or player was found.
        /// </summary>
        public static void QuitPlayer(uint roleId)
        {
            WeddingRoomPlayer guest = GetWeddingGuestById(roleId);
            if (guest != null)
            {
                m_GuestList.Remove(guest);
            }
            

            PlayerBase srcPlayer = GetWeddingPlayerById(roleId);
			if (srcPlayer!= null)
            {
                m_WeddingPlayer.Remove(srcPlayer);

                MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(srcPlayer));
            }

			VehicleData.PlayerQuitRoom (roleId);
        }

        /// <summary>
        /// Detaches the player from UnityLogic before stepping DestroyPlayer one frame at a time.
        /// </summary>
        private static IEnumerator DestoryPlayerAsync(PlayerBase newPlayer)
        {
            if (newPlayer != null)
            {
                CommonLogicData.UnityLogic.RemoveChild(newPlayer);
                IEnumerator itor = newPlayer.DestroyPlayer();
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Starts physics creation for every non-null player except the main player, and attaches
        /// each non-null player as a child. It then drives all physics iterators together and sets
        /// wedding titles only after every one has finished.
        /// </summary>
        public static IEnumerator CreateAllWeddingPlayer()
        {
            List<IEnumerator> createlist = new List<IEnumerator>();
            int weddingCount = m_WeddingPlayer.Count;
            for (int i = 0; i < weddingCount; i++)
            {
                PlayerBase player = m_WeddingPlayer[i];
                if (player != null)
                {
                    if (!CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
                    {
                        IEnumerator itor = player.CreatePhysics (true);
                        createlist.Add (itor);
                    }
                    CommonLogicData.UnityLogic.CreatNewChild(player);
                    
                }
                else
                {
                    Debug.LogError("MyWeddingRoomData CreateAllWeddingPlayer failed."
                        + "PlayerBase can not be null.");
                }
            }
			// Each frame, every remaining iterator is advanced once and dropped from the list when
			// MoveNext returns false. The loop ends when the list is empty.
			while (createlist.Count != 0) {
				yield return null;
				for (int i = 0; i < createlist.Count; i++) {
					if (!createlist[i].MoveNext())
						createlist.RemoveAt(i);
				}
			}

            // Titles are set only after physics creation ends. Guests whose player lookup returns
            // null are skipped.
            int listCount = m_GuestList.Count;
            for (int i = 0; i < listCount; i++)
            {
                WeddingRoomPlayer guest = m_GuestList[i];
                if (guest != null)
                {
                    PlayerBase player = GetWeddingPlayerById(guest.m_RoleId);
                    if (player != null && player.RoleTitle != null)
                    {
                        player.RoleTitle.SetWeddingPlayerType(guest.m_PlayerType, guest.m_RoleName);
                    }
                }
                else
                {
                    Debug.LogError("MyWeddingRoomData CreateAllWeddingPlayer failed."
                        + "WeddingRoomPlayer can not be null.");
                }
            }
        }

        /// <summary>
        /// Only guests with a non-zero vehicle owner ID are handled, and each is registered as a
        /// passenger in VehicleData under the WeddingOut scene. A guest who owns the vehicle is
        /// registered and nothing more. A passenger follows the owner's transform with zero
        /// offsets, stops syncing its own movement, and plays the mount animation. Each animation
        /// runs to the end before the next guest is checked.
        /// </summary>
        public static IEnumerator CheckAllWeddingPlayerVehicle()
        {
            IEnumerator itor = null;
            for (int i = 0; i < m_GuestList.Count; i++)
            {
                WeddingRoomPlayer tempGuest = m_GuestList[i];
                if (tempGuest != null)
                {
                    PlayerBase tempPlayer = GetWeddingPlayerById(tempGuest.m_RoleId);
                    if (tempPlayer != null && tempGuest.m_nCurVehicleOwnerID != 0)
                    {
                        VehicleData.m_SceneID = (ushort)SceneMove.WeddingOut;
                        VehicleData.AddPassenger(tempGuest.m_RoleId, tempGuest.m_nCurVehicleOwnerID);
                        if (tempGuest.m_RoleId != tempGuest.m_nCurVehicleOwnerID)
                        {
                            PlayerBase tempOwnerPlayer = GetWeddingPlayerById(tempGuest.m_nCurVehicleOwnerID);
                            if (tempOwnerPlayer != null && tempPlayer.MovementMotor != null)
                            {
                                tempPlayer.MovementMotor.SetFollowTarget(tempOwnerPlayer.transform, 0f, 0f, null);
                            }

                            PlayerMoveController tempCrtl = tempPlayer.gameObject.GetComponent<PlayerMoveController>();
                            if (tempCrtl != null)
                            {
                                tempCrtl.SetSyncMoveInfo( false);
                            }
                            
                            if (tempPlayer.RoleStyle != null)
                            {
                                VehicleInfo tempInfo = VehicleMgr.GetVehicleInfoByID(tempGuest.m_nCurVehicleID);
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
        /// Linear scan that returns the first record with this role ID, or null. Null entries are
        /// logged and skipped.
        /// </summary>
        public static WeddingRoomPlayer GetWeddingGuestById(uint roleId)
        {
            WeddingRoomPlayer guest = null;
            int listCount = m_GuestList.Count;
            for (int i = 0; i < listCount; i++)
            {
                WeddingRoomPlayer tempGuest = m_GuestList[i];
                if (tempGuest != null)
                {
                    if (tempGuest.m_RoleId == roleId)
                    {
                        guest = tempGuest;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("MyWeddingRoomData GetWeddingGuestById failed."
                         + "WeddingRoomPlayer can not be null.");
                }
            }
            return guest;
        }

        public static PlayerBase GetWeddingPlayerById(uint roleId)
        {
            PlayerBase player = null;
            int playerCount = m_WeddingPlayer.Count;
            for (int i = 0; i < playerCount; i++)
            {
                PlayerBase tempPlayer = m_WeddingPlayer[i];
                if (tempPlayer != null)
                {
                    if (tempPlayer.RoleAttr.RoleID == roleId)
                    {
                        player = tempPlayer;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("MyWeddingRoomData GetWeddingPlayerById failed."
                        + "PlayerBase can not be null.");
                }
            }
            return player;
        }

        /// <summary>
        /// True when a record with the groom's ID is listed. After WeddingRoomNotValid the ID is 0,
        /// so the lookup is for role ID 0.
        /// </summary>
        public static bool IsGroomInRoom()
        {
            bool isIn = false;
            WeddingRoomPlayer guest = null;
            guest = GetWeddingGuestById(m_GroomId);
            if (guest != null)
            {
                isIn = true;
            }
            return isIn;
        }

        public static bool IsBrideInRoom()
        {
            bool isIn = false;
            WeddingRoomPlayer guest = null;
            guest = GetWeddingGuestById(m_BrideId);
            if (guest != null)
            {
                isIn = true;
            }
            return isIn;
        }

        /// <summary>
        /// Counts listed records other than the couple. Example: 5 records with groom and bride
        /// present gives 5 - 1 - 1 = 3. A minister record is counted as a guest.
        /// </summary>
        public static int GetGuestCount()
        {
            int guestCount = m_GuestList.Count;
            if (IsGroomInRoom())
            {
                guestCount--;
            }
            if (IsBrideInRoom())
            {
                guestCount--;
            }
            return guestCount;
        }

        /// <summary>
        /// Null or empty turns the password flag off. The string is stored as given, so a null
        /// argument stores null.
        /// </summary>
        public static void ChangeWeddingRoomPwd(string roomPwd)
        {
            if (!string.IsNullOrEmpty(roomPwd))
            {
                m_HasPwd = true;
            }
            else
            {
                m_HasPwd = false;
            }

            m_WeddingRoomPwd = roomPwd;
        }

        /// <summary>
        /// Updates both the stored type and the shown title. The title takes its name from the
        /// player's RoleAttr, not from the guest record.
        /// </summary>
        public static void SetWeddingPlayerType(uint roleId, byte type)
        {
            WeddingRoomPlayer guest = GetWeddingGuestById(roleId);
            if (guest != null)
            {
                guest.m_PlayerType = type;
            }

            PlayerBase player = GetWeddingPlayerById(roleId);
            if (player != null && player.RoleTitle != null)
            {
                player.RoleTitle.SetWeddingPlayerType(type, player.RoleAttr.RoleName);
            }
        }

        /// <summary>
        /// Hides the chat bubble and emoji on each outer-scene player.
        /// </summary>
        public static void HidePlayerChatBubble()
        {
            for (int i = 0; i < m_WeddingPlayer.Count; i++)
            {
                m_WeddingPlayer[i].HideChatBubble();
                m_WeddingPlayer[i].HidePlayerEmoji();
            }
        }

        public static void WeddingStart()
        {
            m_StartWedding = true;
        }

        public static void WeddingEnd()
        {
            m_StartWedding = false;
        }

        /// <summary>
        /// The room stays open, but the couple IDs, host flag and timer are cleared, and every
        /// listed guest, its record and its title, is set to the plain Guest type.
        /// </summary>
        public static void WeddingRoomNotValid()
        {
            m_GroomId = 0;
            m_BrideId = 0;
            m_IsHost = false;
            m_WeddingTimeRemain = 0f;

            int listCount = m_GuestList.Count;
            for (int i = 0; i < listCount; i++)
            {
                WeddingRoomPlayer guest = m_GuestList[i];
                if (guest != null)
                {
                    SetWeddingPlayerType(guest.m_RoleId, (byte)WeddingPlayerType.Guest);
                }
                else
                {
                    Debug.LogError("MyWeddingRoomData WeddingRoomNotValid failed."
                        + "WeddingRoomPlayer can not be null.");
                }
            }
        }

        /// <summary>
        /// Entry point for callers that pass a boxed argument. obj must be a boxed byte; a boxed
        /// value of any other type throws InvalidCastException when unboxed.
        /// </summary>
        public static IEnumerator QuitRoom(object obj)
        {
            EWeddingRoomQuitTo hallId = (EWeddingRoomQuitTo)(byte)obj;
            IEnumerator itor = QuitRoom(hallId);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        /// <summary>
        /// Waits for room creation to finish, then tears the room down. FriendFollow only switches
        /// the main player back to the World style. Hall and LanternWorld go back to the world with
        /// their UI flag, and any other value goes back with UIFlag.none.
        /// </summary>
        public static IEnumerator QuitRoom(EWeddingRoomQuitTo hallId)
        {
            while (m_IsCreatingRoom)
            {
                yield return null;
            }

            DestroyRoom();
            
            if (hallId == EWeddingRoomQuitTo.QuitTo_FriendFollow)
            {
                PlayerBase gtPlayer = CommonLogicData.MainPlayer;
                if (gtPlayer != null)
                {
                    gtPlayer.CurrentStyle = PlayerStyleType.World;
                }
            }
            else 
            {
                UIFlag backToFlag = UIFlag.none;
                if (hallId == EWeddingRoomQuitTo.QuitTo_WeddingHall)
                {
                    backToFlag = UIFlag.ui_weddinghall;
                }
                else if (hallId == EWeddingRoomQuitTo.QuitTo_LanternWorld)
                {
                    backToFlag = UIFlag.ui_lanternworld;
                }

                if (CommonLogicData.UnityLogic != null)
                {
                    IEnumerator itor = CommonLogicData.UnityLogic.BackToWorld(backToFlag, new BackToWorldData());
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the room fields and both player lists and releases the effect. m_PairID is not
        /// changed here.
        /// </summary>
        public static void DestroyRoom()
        {
            m_WeddingRoomId = 0;
            m_WeddingRoomName = string.Empty;
            m_GroomId = 0;
            m_BrideId = 0;
            m_HasPwd = false;
            m_WeddingRoomPwd = string.Empty;
            m_IsHost = false;
            m_WeddingType = 0;
            m_WeddingTimeRemain = 0;
            m_IsCreatingRoom = false;
            m_StartWedding = false;
            DestroyWeddingOutPlayer();
            DestroyWeddingInPlayer();
            ReleaseEffect();
        }

        /// <summary>
        /// Non-main players are removed from their slot and destroyed over later frames. The main
        /// player is kept: it is detached, its plain name title is restored, it is placed at the
        /// origin with zero rotation, given the default move type, and the vehicle room state is
        /// unloaded. The list is cleared last.
        /// </summary>
        public static void DestroyWeddingOutPlayer()
        {
            m_MeInfo = null;
            m_GuestList.Clear();
            
			for (int i = 0; i < m_WeddingPlayer.Count; i++)
            {
				if (m_WeddingPlayer[i] != null)
                {
					bool isMainPlayer = CommonLogicData.IsMainPlayer(m_WeddingPlayer[i].RoleAttr.RoleID);
					if (!isMainPlayer) {
						PlayerBase srcPlayer = m_WeddingPlayer[i];
						m_WeddingPlayer[i] = null;					
						MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(srcPlayer));	
					}
					else{
						PlayerBase srcPlayer = m_WeddingPlayer[i];
                        CommonLogicData.UnityLogic.RemoveChild(srcPlayer);
						m_WeddingPlayer[i].RoleTitle.SetPlayerName(m_WeddingPlayer[i].RoleAttr.RoleName, isMainPlayer);
                        m_WeddingPlayer[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                        m_WeddingPlayer[i].transform.position = Vector3.zero;
                        m_WeddingPlayer[i].PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;
						m_WeddingPlayer[i].HideChatBubble();
            			m_WeddingPlayer[i].HidePlayerEmoji();
						
                        VehicleData.QuitRoomUnloard();
                        VehicleData.QuitRoom(1);
					}
                }
            }
			m_WeddingPlayer.Clear();
        }

        /// <summary>
        /// Objects in this list are destroyed without a main-player check, and each slot is cleared
        /// before its destroy coroutine starts.
        /// </summary>
        public static void DestroyWeddingInPlayer()
        {
            for (int i = 0; i < m_WeddingInPlayer.Count; i++)
            {
                PlayerBase tempPlayer = m_WeddingInPlayer[i];
                m_WeddingInPlayer[i] = null;
                if (tempPlayer != null)
                {

                    MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(tempPlayer));                 
                }
            }
            m_WeddingInPlayer.Clear();
        }

        /// <summary>
        /// Coroutine that removes and destroys one guest's outer-scene player and waits until
        /// destruction ends. The main player's object is left alone, and the guest record stays in
        /// m_GuestList.
        /// </summary>
        public static IEnumerator DestroyPlayer(WeddingRoomPlayer guest)
        {
            if (guest != null)
            {
                PlayerBase srcPlayer = (PlayerBase)guest.m_Player;
                if (srcPlayer != null)
                {
                    bool isMainPlayer = CommonLogicData.IsMainPlayer(srcPlayer.RoleAttr.RoleID);
                    if (!isMainPlayer)
                    {
                        m_WeddingPlayer.Remove(srcPlayer);
                        guest.m_Player = null;

                        IEnumerator itor = DestoryPlayerAsync(srcPlayer);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Affects only the objects built by ReplacePlayer, not the outer-scene players.
        /// </summary>
        public static void ShowPlayerTitle(bool bShow)
        {
            int playerCount = m_WeddingInPlayer.Count;
            for (int i = 0; i < playerCount; i++)
            {
                PlayerBase player = m_WeddingInPlayer[i];
                if (player != null && player.RoleTitle != null)
                {
                    player.RoleTitle.EnableTitle(bShow);
                }
            }
        }

        /// <summary>
        /// Builds a new player from the guest's existing player onto targetGO, with physics of type
        /// pType, the wedding title and unit scale. For groom, bride and minister it then strips
        /// the hand, shoulder, wing and hip items, every gene effect and the vehicle, and resets
        /// body size to 1. Each step is awaited in order. The result is appended even when null.
        /// guest is read at once, so it must not be null.
        /// </summary>
        public static IEnumerator ReplacePlayer(WeddingRoomPlayer guest, GameObject targetGO, PhysicsType pType)
        {
            PlayerBase tempPlayer = (PlayerBase)guest.m_Player;
            PlayerBase player = null;
            if (CommonLogicData.UnityLogic != null)
            {
                player = CommonLogicData.UnityLogic.CopyLogic(tempPlayer, targetGO);
            }

            if (player != null)
            {
                IEnumerator itor = player.CreatePhysics(true, pType);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                if (player.RoleTitle != null)
                {
                    player.RoleTitle.SetWeddingPlayerType(guest.m_PlayerType, guest.m_RoleName);
                }

                player.transform.localScale = Vector3.one;
                if (guest.m_PlayerType == (int)WeddingPlayerType.Groom
                    || guest.m_PlayerType == (int)WeddingPlayerType.Bride
                    || guest.m_PlayerType == (int)WeddingPlayerType.Minister)
                {
                    itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_LeftHand, true, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    
                    itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_RightHand, true, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Shoulders, true, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    
                    itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Wing, true, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    
                    itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Hip, true, false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    if (player.RoleGene != null)
                    {
                        // Each gene's effect is unloaded by its key, waiting for one to finish
                        // before starting the next.
                        Dictionary<ushort, GeneData> allGene = player.RoleGene.AllGene;
                        foreach (KeyValuePair<ushort, GeneData> kvp in allGene)
                        {
                            itor = player.UnloadEffectPartAsync(kvp.Key, false);
                            while (itor.MoveNext())
                            {
                                yield return null;
                            }
                        }
                    }

                    itor = player.UnloadVehicleAsync(false);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }

                    player.ChangeBodySizeScale(1);
                }
            }

            m_WeddingInPlayer.Add(player);
        }

        /// <summary>
        /// Renames every matching guest record, not just the first. The player object's RoleAttr
        /// name is not touched here.
        /// </summary>
        public static void OnChangeName(GameMsg_S2C_ChangeRoleName msg)
        {
            for (int i = 0; i < m_GuestList.Count; i ++ )
            {
                if (m_GuestList[i] != null && m_GuestList[i].m_RoleId == msg.m_nRoleId)
                {
                    m_GuestList[i].m_RoleName = msg.m_str;
                }
            }
        }

        /// <summary>
        /// The reference is cleared before Destroy. The effect resource is released by the name
        /// looked up from the current bless value, which is then reset.
        /// </summary>
        private static void ReleaseEffect()
        {
            if (m_WeddingEffect != null)
            {
                GameObject effect = m_WeddingEffect;
                m_WeddingEffect = null;
                GameObject.Destroy(effect);
                CWeddingSceneEffectInfo effectInfo = EffectInfoMgr.GetWeddingSceneEffectInfoByBlessValue(m_nBlessValue);
                if (effectInfo != null)
                {
                    EffectLoader.ReleaseEffect(effectInfo.m_EffectName, null);
                }

                m_nBlessValue = 0;
            }
        }

        /// <summary>
        /// Returns the component implementing IWeddingOutScene on the current scene's object, or
        /// null when there is no scene or no such component.
        /// </summary>
        private static IWeddingOutScene GetWeddingOutScene()
        {
            IWeddingOutScene iTemp = null;
            if (CommonLogicData.CurrentSceneBehaviour != null)
            {
                iTemp = CommonLogicData.CurrentSceneBehaviour.gameObject.GetComponent<IWeddingOutScene>();
            }
            return iTemp;
        }
    }
}

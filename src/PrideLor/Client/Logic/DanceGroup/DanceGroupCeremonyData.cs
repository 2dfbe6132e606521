/*
 * Keeps all ceremony state in static fields and drives the models of a ceremony room through
 * coroutines. The server's room info enters through SerializeCeremonyRoom, which passes each guest
 * to AddGuest to be sorted into applicant, rookie or plain guest and given a PlayerBase;
 * CreateAllCeremonyPlayer, or EnterCeremonyPlayer for a late arrival, then builds each model's
 * physics and attaches it to the scene. Two model lists are kept: m_ListShowPlayers for the
 * outside room and s_ListInPlayers for copies made by ReplacePlayer. Every teardown path skips the
 * main player's model, and removal goes through DestroyPlayerAsync, either stepped inline or
 * started on MainCoroutine without waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.DanceGroup;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// 舞团仪式: the ceremony's rules, the state of the player's group's ceremony and the line it is
    /// held on, and the ceremony room the player stands in: its guests (the room info), the models
    /// shown outside (m_ListShowPlayers), the applicant and the rookies, and the copies made for the
    /// ceremony inside.
    /// </summary>
    public class DanceGroupCeremonyData
    {
        /// <summary>
        /// None of these seven cost and allowance fields is read or written by any method of this
        /// class.
        /// </summary>
        public static int m_nFreeCeremonyCount = 0;
        public static byte m_nCeremonyMoneyType = 0;
        public static int m_nCeremonyMoneyCount = 0;
        public static int m_nFreePraiseCount = 0;
        public static byte m_nPraiseMoneyType = 0;
        public static int m_nPraiseMoneyCount = 0;
        public static int m_nPraiseCDTime = 0;

        /// <summary>
        /// Set together by SyncGroupCeremonyState and zeroed together by DestroyWholeRoom.
        /// </summary>
        public static byte m_nMyGroupCeremonyState = 0;
        public static int m_nMyGroupCeremonyLineID = 0;
        public static string m_strMyGroupCeremonyLineName = string.Empty;

        /// <summary>
        /// True after SerializeCeremonyRoom receives a non-null room, and false again after a null
        /// room or ClearRoom.
        /// </summary>
        public static bool m_bHasRoom = false;
        /// <summary>
        /// ClearRoom resets this to false; no other method of this class sets it.
        /// </summary>
        public static bool IsFakeRoom { get; set; }
        public static CeremonyRoomInfo m_CeremonyRoomInfo = null;
        public static CeremonyPlayerShowInfo m_ApplicantInfo = null;
        /// <summary>
        /// Holds the same CeremonyPlayerShowInfo objects as the room's guest list, which is why
        /// QuitCeremonyPlayer and SyncRookie can remove entries by reference.
        /// </summary>
        public static List<CeremonyPlayerShowInfo> m_ListRookieInfos = new List<CeremonyPlayerShowInfo>();
        public static List<CeremonyRookieInfo> m_ListRookiePraiseInfos = new List<CeremonyRookieInfo>();
        /// <summary>
        /// Outside models, which can include the main player; s_ListInPlayers holds the copies from
        /// ReplacePlayer and is emptied only by DestroyInPlayers.
        /// </summary>
        public static List<PlayerBase> m_ListShowPlayers = new List<PlayerBase>();
        private static List<PlayerBase> s_ListInPlayers = new List<PlayerBase>();

        public static void SyncGroupCeremonyState(GameMsg_S2C_SyncCeremonyState res)
        {
            // All three values come from the same message, so the state, line ID and line name
            // always describe the same ceremony.
            m_nMyGroupCeremonyState = res.m_nCeremonyState;
            m_nMyGroupCeremonyLineID = res.m_nLineID;
            m_strMyGroupCeremonyLineName = res.m_strLineName;
        }

        /// <summary>
        /// The room's cooldown runs down with the frames.
        /// </summary>
        public static void UpdateCDTime(float deltaTime)
        {
            // A float step is subtracted each frame: a cooldown of 1 with steps of 0.4 goes 0.6,
            // 0.2, then -0.2. It can end below zero, and the check then stops any further steps.
            if (m_CeremonyRoomInfo != null && m_CeremonyRoomInfo.m_nCeremontyCD > 0)
            {
                m_CeremonyRoomInfo.m_nCeremontyCD -= deltaTime;
            }
        }

        /// <summary>
        /// The room as the server sends it: the models of the room before are let go (the player's
        /// own is kept), and a model is made for each guest with show data (the player uses the
        /// main player).
        /// </summary>
        public static void SerializeCeremonyRoom(CeremonyRoomInfo roomInfo)
        {
            // The old models are released before the new room is stored; their destruction is only
            // started on MainCoroutine, not waited for.
            ReleaseShowPlayers();
            m_CeremonyRoomInfo = roomInfo;
            m_bHasRoom = roomInfo != null;
            // The applicant and rookies are rebuilt from the new guest list by AddGuest, so they
            // are cleared first. A null room leaves no room at all, but unlike ClearRoom it keeps
            // IsFakeRoom and the rookie praise list.
            m_ApplicantInfo = null;
            m_ListRookieInfos.Clear();
            if (roomInfo == null)
            {
                return;
            }
            for (int i = 0; i < roomInfo.m_ListCeremonyPlayers.Count; i++)
            {
                AddGuest(roomInfo.m_ListCeremonyPlayers[i]);
            }
        }

        /// <summary>
        /// Builds the physics of every model but the player's own, and shows them in the scene.
        /// </summary>
        public static IEnumerator CreateAllCeremonyPlayer()
        {
            // Meant to run after SerializeCeremonyRoom has filled the list. Each physics coroutine
            // is stepped to its end, yielding once per step, before its model is attached, so
            // models appear one at a time in list order; null entries and the main player are
            // skipped.
            for (int i = 0; i < m_ListShowPlayers.Count; i++)
            {
                PlayerBase player = m_ListShowPlayers[i];
                if (player != null && !CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
                {
                    IEnumerator itor = player.CreatePhysics(true);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    CommonLogicData.UnityLogic.CreatNewChild(player);
                }
            }
        }

        /// <summary>
        /// A guest came in: kept with the room, its model made and, in the ceremony's outside
        /// scene, placed at the entrance.
        /// </summary>
        public static IEnumerator EnterCeremonyPlayer(CeremonyPlayerShowInfo playerInfo)
        {
            // With no room the guest is dropped: it is neither recorded nor given a model.
            if (playerInfo == null || m_CeremonyRoomInfo == null)
            {
                yield break;
            }
            // The guest is recorded before AddGuest runs, so GetCeremonyGuestById finds it while
            // its physics is still building, and it stays recorded even when AddGuest makes no
            // model for it.
            m_CeremonyRoomInfo.m_ListCeremonyPlayers.Add(playerInfo);
            PlayerBase player = AddGuest(playerInfo);
            if (player != null)
            {
                IEnumerator itor = player.CreatePhysics(true);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                CommonLogicData.UnityLogic.CreatNewChild(player);
                // The scene is looked up only after the model is built; outside the ceremony's
                // outside scene the component lookup finds nothing and the entrance placement is
                // skipped.
                ICeremonyOutScene scene = GetCeremonyOutScene();
                if (scene != null)
                {
                    scene.NewPlayerEnter(player);
                }
            }
        }

        /// <summary>
        /// The guest record and the model are removed separately: the record by ID from the guest
        /// list, the rookie list and the applicant slot, and the model by RoleID from
        /// m_ListShowPlayers. An unknown ID changes nothing, the main player's model stays in the
        /// list, and the model's destruction is started on MainCoroutine without waiting.
        /// </summary>
        public static void QuitCeremonyPlayer(uint roleId)
        {
            CeremonyPlayerShowInfo info = GetCeremonyGuestById(roleId);
            if (info != null)
            {
                m_CeremonyRoomInfo.m_ListCeremonyPlayers.Remove(info);
                m_ListRookieInfos.Remove(info);
                if (m_ApplicantInfo == info)
                {
                    m_ApplicantInfo = null;
                }
            }
            PlayerBase player = GetCeremonyPlayerById(roleId);
            if (player != null && !CommonLogicData.IsMainPlayer(roleId))
            {
                m_ListShowPlayers.Remove(player);
                MainCoroutine.mainCoroutine.StartCoroutine(DestroyPlayerAsync(player));
            }
        }

        /// <summary>
        /// A guest became a rookie or stopped being one; its model stays.
        /// </summary>
        public static IEnumerator SyncRookie(uint roleId, bool isRookie, CeremonyPlayerShowInfo playerInfo)
        {
            // The new info takes over the old info's model and its slot in the guest list, so
            // guest order and model are kept. The rookie list drops the old object and gets the
            // new one appended only when isRookie, so SortRookieList is needed afterwards to
            // restore stand order. An unknown ID or a null playerInfo changes nothing, and the
            // coroutine ends without yielding.
            CeremonyPlayerShowInfo info = GetCeremonyGuestById(roleId);
            if (info != null && playerInfo != null)
            {
                playerInfo.m_Player = info.m_Player;
                m_CeremonyRoomInfo.m_ListCeremonyPlayers[m_CeremonyRoomInfo.m_ListCeremonyPlayers.IndexOf(info)] = playerInfo;
                m_ListRookieInfos.Remove(info);
                if (isRookie)
                {
                    m_ListRookieInfos.Add(playerInfo);
                }
            }
            yield break;
        }

        /// <summary>
        /// Rookies in the order of their stands.
        /// </summary>
        public static void SortRookieList()
        {
            // Ascending by m_nRookieIndex: indexes 2, 0, 1 become 0, 1, 2. List.Sort is not
            // stable, so rookies with equal indexes may swap places.
            m_ListRookieInfos.Sort((x, y) => x.m_nRookieIndex.CompareTo(y.m_nRookieIndex));
        }

        /// <summary>
        /// Returns the first match in the guest list, or null when there is no room or no match.
        /// </summary>
        public static CeremonyPlayerShowInfo GetCeremonyGuestById(uint roleId)
        {
            if (m_CeremonyRoomInfo != null)
            {
                for (int i = 0; i < m_CeremonyRoomInfo.m_ListCeremonyPlayers.Count; i++)
                {
                    if (m_CeremonyRoomInfo.m_ListCeremonyPlayers[i].m_nPlayerID == roleId)
                    {
                        return m_CeremonyRoomInfo.m_ListCeremonyPlayers[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Searches the models rather than the guest records, skipping null entries and models
        /// without RoleAttr, so it works even with no room.
        /// </summary>
        public static PlayerBase GetCeremonyPlayerById(uint roleId)
        {
            for (int i = 0; i < m_ListShowPlayers.Count; i++)
            {
                PlayerBase player = m_ListShowPlayers[i];
                if (player != null && player.RoleAttr != null && player.RoleAttr.RoleID == roleId)
                {
                    return player;
                }
            }
            return null;
        }

        /// <summary>
        /// A copy of a model on the ceremony's stand (targetGO), for the ceremony inside.
        /// </summary>
        public static IEnumerator ReplacePlayer(PlayerBase srcPlayer, GameObject targetGO, PhysicsType physicsType)
        {
            // CopyLogic makes the copy; with no UnityLogic or a null copy nothing is tracked or
            // built.
            PlayerBase player = null;
            if (CommonLogicData.UnityLogic != null)
            {
                player = CommonLogicData.UnityLogic.CopyLogic(srcPlayer, targetGO);
            }
            if (player != null)
            {
                // The copy joins s_ListInPlayers before its physics is built, so DestroyInPlayers
                // still releases it if this coroutine is not stepped to the end.
                s_ListInPlayers.Add(player);
                IEnumerator itor = player.CreatePhysics(true, physicsType);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                // The scale is set to one only after the physics build, so the copy ends at unit
                // scale whatever the build left it at.
                player.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Lets a guest's outside model go (its copy inside stays); the player's own is kept.
        /// </summary>
        public static IEnumerator DestroyGuest(CeremonyPlayerShowInfo guest)
        {
            // The guest record itself stays in the room's guest list; only its model goes.
            PlayerBase player = guest != null ? (PlayerBase)guest.m_Player : null;
            if (player != null && !CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
            {
                m_ListShowPlayers.Remove(player);
                // Clearing m_Player keeps a later SyncRookie from handing the destroyed model on
                // to the new info.
                guest.m_Player = null;
                IEnumerator itor = DestroyPlayerAsync(player);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Lets every outside model go; the player's own is only detached.
        /// </summary>
        public static IEnumerator DestroyCeremonyOutPlayer()
        {
            // The list is copied and cleared before the first yield, so while destruction is in
            // progress no lookup can find a model being destroyed. The main player's model is only
            // removed from the scene's children.
            List<PlayerBase> players = new List<PlayerBase>(m_ListShowPlayers);
            m_ListShowPlayers.Clear();
            for (int i = 0; i < players.Count; i++)
            {
                PlayerBase player = players[i];
                if (player == null)
                {
                    continue;
                }
                if (CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
                {
                    CommonLogicData.UnityLogic.RemoveChild(player);
                    continue;
                }
                IEnumerator itor = DestroyPlayerAsync(player);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Leaves the room as the server's quit info says (m_nQuitTo an ECeremonyRoomQuitTo).
        /// </summary>
        public static IEnumerator QuitCeremonyRoom(object data)
        {
            // A missing or wrongly typed data object becomes a default RoomQuitInfo, so the quit
            // still runs with that object's default values; m_nQuitTo is cast to the enum without
            // a range check.
            RoomQuitInfo quitInfo = data as RoomQuitInfo;
            if (quitInfo == null)
            {
                quitInfo = new RoomQuitInfo();
            }
            return QuitCeremonyRoom(quitInfo.m_nQuitType, quitInfo.m_nRoleIDKicked, (ECeremonyRoomQuitTo)quitInfo.m_nQuitTo);
        }

        /// <summary>
        /// Leaves the room: a friend followed keeps the scene (the player walks the world again),
        /// anything else goes back to the world, to the lantern world if asked.
        /// </summary>
        public static IEnumerator QuitCeremonyRoom(byte quitType, uint roleIdKicked, ECeremonyRoomQuitTo quitTo)
        {
            // Outside models are destroyed and waited for, inside copies are started on their way,
            // and the room data is cleared, all before any scene change, so BackToWorld begins
            // with no room state left.
            IEnumerator itor = DestroyCeremonyOutPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            DestroyInPlayers();
            ClearRoom();

            if (quitTo == ECeremonyRoomQuitTo.QuitTo_FriendFollow)
            {
                PlayerBase mainPlayer = CommonLogicData.MainPlayer;
                if (mainPlayer != null)
                {
                    mainPlayer.CurrentStyle = PlayerStyleType.World;
                }
            }
            else if (CommonLogicData.UnityLogic != null)
            {
                // Only QuitTo_LanternWorld picks a UI; any other value that reaches this branch
                // returns to the plain world with UIFlag.none.
                UIFlag backTo = quitTo == ECeremonyRoomQuitTo.QuitTo_LanternWorld ? UIFlag.ui_lanternworld : UIFlag.none;
                itor = CommonLogicData.UnityLogic.BackToWorld(backTo, new BackToWorldData());
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// On leaving the character: nothing of the room or the group's ceremony is kept.
        /// </summary>
        public static void DestroyWholeRoom()
        {
            // Clearing the list after ReleaseShowPlayers also drops the main player's reference,
            // which ReleaseShowPlayers keeps.
            ReleaseShowPlayers();
            m_ListShowPlayers.Clear();
            DestroyInPlayers();
            ClearRoom();
            m_nMyGroupCeremonyState = 0;
            m_nMyGroupCeremonyLineID = 0;
            m_strMyGroupCeremonyLineName = string.Empty;
        }

        /// <summary>
        /// The guest's role comes from m_nPlayerType. The main player reuses MainPlayer even when
        /// its type is None; other guests of type None, or any guest when UnityLogic is null, get
        /// no model and end with m_Player set to null. A new model takes its position, orientation
        /// and move type from the info, and the model or null is returned.
        /// </summary>
        private static PlayerBase AddGuest(CeremonyPlayerShowInfo info)
        {
            PlayerBase player = null;
            if (info.m_nPlayerType == (byte)CeremonyPlayerType.Applicant)
            {
                m_ApplicantInfo = info;
            }
            else if (info.m_nPlayerType == (byte)CeremonyPlayerType.Rookie)
            {
                m_ListRookieInfos.Add(info);
            }
            if (CommonLogicData.IsMainPlayer(info.m_nPlayerID))
            {
                player = CommonLogicData.MainPlayer;
            }
            else if (info.m_nPlayerType != (byte)CeremonyPlayerType.None && CommonLogicData.UnityLogic != null)
            {
                player = CommonLogicData.UnityLogic.CreateRoleLogic(info.GetBriefAttr(), true, info.m_ItemPacket, info.m_GenePacket);
                if (player != null)
                {
                    player.RoleAttr.RolePosition = new Vector3(info.m_fPosX, info.m_fPosY, info.m_fPosZ);
                    player.RoleAttr.RoleOrient = info.m_fOrient;
                    player.PlayerMoveType = (PlayerMoveType)info.m_nMoveType;
                }
            }
            if (player != null)
            {
                m_ListShowPlayers.Add(player);
            }
            info.m_Player = player;
            return player;
        }

        private static void ReleaseShowPlayers()
        {
            // Runs backwards so RemoveAt does not skip entries: on [a, b] with both removed, a
            // forward loop would remove a at index 0 and then stop, because index 1 is past the
            // new end.
            for (int i = m_ListShowPlayers.Count - 1; i >= 0; i--)
            {
                PlayerBase player = m_ListShowPlayers[i];
                if (player != null && !CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
                {
                    m_ListShowPlayers.RemoveAt(i);
                    MainCoroutine.mainCoroutine.StartCoroutine(DestroyPlayerAsync(player));
                }
            }
        }

        private static void DestroyInPlayers()
        {
            // All destructions are started without waiting, and the list is emptied at once.
            for (int i = 0; i < s_ListInPlayers.Count; i++)
            {
                if (s_ListInPlayers[i] != null)
                {
                    MainCoroutine.mainCoroutine.StartCoroutine(DestroyPlayerAsync(s_ListInPlayers[i]));
                }
            }
            s_ListInPlayers.Clear();
        }

        private static void ClearRoom()
        {
            m_bHasRoom = false;
            IsFakeRoom = false;
            m_CeremonyRoomInfo = null;
            m_ApplicantInfo = null;
            m_ListRookieInfos.Clear();
            // A fresh list is assigned, so anyone still holding the old one keeps its entries.
            m_ListRookiePraiseInfos = new List<CeremonyRookieInfo>();
        }

        /// <summary>
        /// The model is detached from the scene first, then DestroyPlayer is stepped to its end;
        /// with no UnityLogic only DestroyPlayer runs.
        /// </summary>
        private static IEnumerator DestroyPlayerAsync(PlayerBase player)
        {
            if (CommonLogicData.UnityLogic != null)
            {
                CommonLogicData.UnityLogic.RemoveChild(player);
            }
            IEnumerator itor = player.DestroyPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        /// <summary>
        /// Returns null when there is no current scene or its object has no ICeremonyOutScene
        /// component.
        /// </summary>
        private static ICeremonyOutScene GetCeremonyOutScene()
        {
            if (CommonLogicData.CurrentSceneBehaviour != null)
            {
                return CommonLogicData.CurrentSceneBehaviour.gameObject.GetComponent<ICeremonyOutScene>();
            }
            return null;
        }
    }
}

/*
 * Holds the current studio in static fields shared by the studio logic and scene. SerializeStudio
 * clears and refills everything from a server record. AddPlayer keeps s_Players, used for lookup
 * by role id, in step with s_PlayerMsgs, the arrival-ordered messages that characters are built
 * from. m_IsCreatingStudio splits a player's arrival: while the studio is being built, a new
 * player is only recorded and gets a character later from CreateStudioPlayer or
 * CreateCacheRoomPlayer; otherwise the character is made at once. Scene work goes through
 * GetStudioScene, which finds nothing until the scene switch has set the current scene, so such
 * calls do nothing before then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Pose;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network.Studio;

namespace PrideLor.Client.Logic.Studio
{
    /// <summary>
    /// The studio the local player is in. Entering fills it from the server's studio record; the
    /// players are kept by role id with their seat, host flag and ready state, and their characters
    /// are made when the studio scene loads. The studio logic's messages change the state,
    /// backdrop, group action and players.
    /// </summary>
    public class StudioData
    {
        public static uint m_StudioId;
        public static string m_StudioName = string.Empty;
        public static StudioType m_StudioType = StudioType.None;
        /// <summary>
        /// m_StudioBegin is derived from this in SerializeStudio and SwitchState, so StudioState
        /// must be set before SwitchState is called.
        /// </summary>
        public static StudioState StudioState = StudioState.None;
        public static ushort m_StudioCurtainID;
        public static int m_StudioTimeRemain;
        public static bool m_StudioBegin;
        public static bool m_ShowTitle = true;
        /// <summary>
        /// While true, entering players get no character right away, and QuitStudio waits for it to
        /// turn false.
        /// </summary>
        public static bool m_IsCreatingStudio;
        /// <summary>
        /// The local player's entry, set by AddPlayer when the role id is the main player's and
        /// cleared on a new record or on quit.
        /// </summary>
        public static StudioPlayerInfo m_Me;

        /// <summary>
        /// Both collections change together in AddPlayer and OutStudioPlayer. The message list
        /// keeps arrival order and the data each character is made from.
        /// </summary>
        private static Dictionary<uint, StudioPlayerInfo> s_Players = new Dictionary<uint, StudioPlayerInfo>();
        private static List<StudioPlayerMsgInfo> s_PlayerMsgs = new List<StudioPlayerMsgInfo>();
        /// <summary>
        /// Group action ids the studio owns, kept free of duplicates by AddOwnedGroupAction.
        /// </summary>
        private static List<byte> s_OwnedGroupActions = new List<byte>();

        /// <summary>
        /// Group actions, invitations and the begin button belong to the studios for more than one
        /// player; a single studio only has its own poses.
        /// </summary>
        public static bool BeginGroup
        {
            get { return m_StudioType != StudioType.Single; }
        }

        public static Dictionary<uint, StudioPlayerInfo> GetStudioPlayers()
        {
            // The live dictionary is returned, so callers see later adds and removes.
            return s_Players;
        }

        public static StudioPlayerInfo GetStudioPlayer(uint roleId)
        {
            StudioPlayerInfo info = null;
            // An unknown role id gives null.
            s_Players.TryGetValue(roleId, out info);
            return info;
        }

        public static void SerializeStudio(StudioMsgInfo studio)
        {
            m_StudioId = studio.m_nStudioID;
            m_StudioName = studio.m_strStudioName;
            m_StudioType = (StudioType)studio.m_nStudioType;
            StudioState = (StudioState)studio.m_nStudioState;
            m_StudioBegin = StudioState == StudioState.Begin;
            m_StudioCurtainID = studio.m_nCurtainID;
            m_StudioTimeRemain = studio.m_nRemainTime;
            // Everything kept per studio is emptied before refilling, so a second record replaces
            // the first rather than adding to it.
            s_OwnedGroupActions.Clear();
            s_OwnedGroupActions.AddRange(studio.m_OwnedGroupActions);
            s_Players.Clear();
            s_PlayerMsgs.Clear();
            // m_Me is cleared first and set again only if the main player is in the record's list.
            m_Me = null;
            for (int i = 0; i < studio.m_PlayerList.Count; i++)
            {
                AddPlayer(studio.m_PlayerList[i]);
            }
        }

        private static StudioPlayerInfo AddPlayer(StudioPlayerMsgInfo msg)
        {
            StudioPlayerInfo info = new StudioPlayerInfo();
            info.m_Position = msg.m_nPosition;
            info.m_bHost = msg.m_bHost;
            info.m_State = msg.m_nState;
            info.m_strRoleName = msg.m_strRoleName;
            // A role id already present has its entry overwritten while its message is added a
            // second time. CreateStudioPlayer still builds only one character, because its second
            // pass finds m_Player already set.
            s_Players[msg.m_nRoleID] = info;
            s_PlayerMsgs.Add(msg);
            if (CommonLogicData.IsMainPlayer(msg.m_nRoleID))
            {
                m_Me = info;
            }
            return info;
        }

        /// <summary>
        /// The local player keeps its own character; the others are made from their clothes and
        /// genes, with physics built as the other rooms build them.
        /// </summary>
        private static PlayerBase CreatePlayer(StudioPlayerMsgInfo msg)
        {
            // The main player object is reused, never made anew.
            if (CommonLogicData.IsMainPlayer(msg.m_nRoleID))
            {
                return CommonLogicData.MainPlayer;
            }
            // Without a UnityLogic, no character is made and null is returned.
            return CommonLogicData.UnityLogic != null ? CommonLogicData.UnityLogic.CreateRoleLogic(msg.GetBriefAttr(), true, msg.m_ItemPacket, msg.m_GenePacket) : null;
        }

        public static IEnumerator CreateStudioPlayer()
        {
            for (int i = 0; i < s_PlayerMsgs.Count; i++)
            {
                StudioPlayerInfo info = GetStudioPlayer(s_PlayerMsgs[i].m_nRoleID);
                // Entries whose player has left, or who already have a character, are skipped,
                // which lets this run again after the scene loads.
                if (info == null || info.m_Player != null)
                {
                    continue;
                }
                info.m_Player = CreatePlayer(s_PlayerMsgs[i]);
                // Physics is built only for characters made here, not for the reused main player.
                if (info.m_Player != null && !CommonLogicData.IsMainPlayer(s_PlayerMsgs[i].m_nRoleID))
                {
                    IEnumerator itor = info.m_Player.CreatePhysics(true);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        /// <summary>
        /// The studio has no characters of its own besides its players.
        /// </summary>
        public static IEnumerator CreateStudioNPC()
        {
            yield break;
        }

        /// <summary>
        /// Players who entered while the scene was still loading get their characters now.
        /// </summary>
        public static void CreateCacheRoomPlayer()
        {
            // This reruns CreateStudioPlayer, so only players still without a character, those who
            // entered while m_IsCreatingStudio was true, get one.
            IEnumerator itor = CreateStudioPlayer();
            if (MainCoroutine.mainCoroutine != null)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(itor);
            }
        }

        public static void EnterStudioPlayer(StudioPlayerMsgInfo msg)
        {
            StudioPlayerInfo info = AddPlayer(msg);
            // While the studio is still being built, only the record is added, and the character
            // waits for CreateCacheRoomPlayer.
            if (!m_IsCreatingStudio && MainCoroutine.mainCoroutine != null)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(EnterPlayerAsync(msg, info));
            }
        }

        private static IEnumerator EnterPlayerAsync(StudioPlayerMsgInfo msg, StudioPlayerInfo info)
        {
            info.m_Player = CreatePlayer(msg);
            if (info.m_Player != null)
            {
                IEnumerator itor = info.m_Player.CreatePhysics(true);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            // The scene is told only after the physics steps have run, and it is told even when no
            // character could be made.
            IStudioScene scene = GetStudioScene();
            if (scene != null)
            {
                scene.NewPlayerEnter(info, true);
            }
        }

        public static IEnumerator OutStudioPlayer(uint roleId)
        {
            StudioPlayerInfo info = GetStudioPlayer(roleId);
            if (info != null)
            {
                // The entry is removed before the character is destroyed, so lookups during the
                // destroy frames already miss this role.
                s_Players.Remove(roleId);
                s_PlayerMsgs.RemoveAll(m => m.m_nRoleID == roleId);
                // The main player's character is kept, and only other players' characters are
                // destroyed. An unknown role id does nothing.
                if (info.m_Player != null && !CommonLogicData.IsMainPlayer(roleId))
                {
                    IEnumerator itor = info.m_Player.DestroyPlayer();
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        public static void UpdatePlayerState(uint roleId, byte state)
        {
            StudioPlayerInfo info = GetStudioPlayer(roleId);
            if (info != null)
            {
                // An unknown role id is ignored.
                info.m_State = state;
            }
        }

        /// <summary>
        /// A studio that has begun plays its group action; one that has not puts every player back
        /// on their seat.
        /// </summary>
        public static void SwitchState()
        {
            // Reads the StudioState set beforehand and brings m_StudioBegin in line with it before
            // the players move.
            m_StudioBegin = StudioState == StudioState.Begin;
            ChangePlayerPosition(StudioState);
        }

        public static void ChangePlayerPosition(StudioState state)
        {
            IStudioScene scene = GetStudioScene();
            // Without a current studio scene, nothing moves.
            if (scene == null)
            {
                return;
            }
            if (state == StudioState.Begin)
            {
                scene.PlayGroupActionPostion();
            }
            else
            {
                scene.ResetPlayerPostion();
            }
        }

        /// <summary>
        /// Back from another screen while the studio has begun: the players take their places
        /// for the group action again.
        /// </summary>
        public static void ReturnToStudio()
        {
            ChangePlayerPosition(StudioState);
        }

        public static void SetAllGuestLayer()
        {
            // Every player's character changes layer, the local one included.
            foreach (StudioPlayerInfo info in s_Players.Values)
            {
                if (info.m_Player != null)
                {
                    info.m_Player.ChangeCurrentLayer(GameLayer.StudioPlayer, GameLayer.NONE);
                }
            }
        }

        public static void ShowPlayerTitles(bool show)
        {
            // The flag is kept even when no characters exist yet.
            m_ShowTitle = show;
            foreach (StudioPlayerInfo info in s_Players.Values)
            {
                if (info.m_Player != null && info.m_Player.RoleTitle != null)
                {
                    info.m_Player.RoleTitle.EnableTitle(show);
                }
            }
        }

        public static Sex_Type GetPlayerSexType(PlayerBase player)
        {
            if (player == null || player.RoleAttr == null)
            {
                // A missing player or attribute set gives None.
                return Sex_Type.None;
            }
            return player.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
        }

        public static void AddOwnedGroupAction(byte actionId)
        {
            // Adding an id that is already owned changes nothing.
            if (!s_OwnedGroupActions.Contains(actionId))
            {
                s_OwnedGroupActions.Add(actionId);
            }
        }

        public static bool HasGroupAction(ushort actionId)
        {
            return s_OwnedGroupActions.Contains((byte)actionId);
        }

        /// <summary>
        /// Every player takes the group action at their seat, and the scene moves them into the
        /// group's places.
        /// </summary>
        public static IEnumerator PlayGroupAnimation(int actionId)
        {
            foreach (StudioPlayerInfo info in s_Players.Values)
            {
                PlayerStudioStyle style = info.m_Player != null ? info.m_Player.RoleStyle as PlayerStudioStyle : null;
                if (style != null)
                {
                    // Each player's studio style first adds the action's clips, then plays them,
                    // given the player's seat info and the studio type. Players without a studio
                    // style are passed over.
                    style.AddGroupAnimation(actionId, info, m_StudioType);
                    style.PlayerGroupAnimation(actionId, info, m_StudioType);
                }
            }
            IStudioScene scene = GetStudioScene();
            if (scene != null)
            {
                scene.PlayGroupActionPostion();
            }
            // The single yield makes the caller's loop wait one frame after the moves are started.
            yield return null;
        }

        public static IEnumerator ChangeIndividualAction(PoseInfo pose)
        {
            // Only the local player's pose changes, and a null pose or no studio style does
            // nothing.
            PlayerStudioStyle style = m_Me != null && m_Me.m_Player != null ? m_Me.m_Player.RoleStyle as PlayerStudioStyle : null;
            if (style != null && pose != null)
            {
                style.PlaySingleAnimation(pose.StrAniName);
            }
            yield return null;
        }

        /// <summary>
        /// Takes the camera off the group shot: every player goes back to their seat and their
        /// stand animation.
        /// </summary>
        public static void ResetMulitCamera()
        {
            foreach (StudioPlayerInfo info in s_Players.Values)
            {
                PlayerStudioStyle style = info.m_Player != null ? info.m_Player.RoleStyle as PlayerStudioStyle : null;
                if (style != null)
                {
                    style.PlayerDefaultAnimation();
                }
            }
            IStudioScene scene = GetStudioScene();
            if (scene != null)
            {
                scene.ResetPlayerPostion();
            }
        }

        public static void ChangeCurtain(ushort curtainId)
        {
            // The id is stored even when no scene is there to show it.
            m_StudioCurtainID = curtainId;
            IStudioScene scene = GetStudioScene();
            if (scene != null)
            {
                scene.ChangeCurtain(m_StudioType, curtainId);
            }
        }

        public static ushort GetNextCurtainID()
        {
            IStudioScene scene = GetStudioScene();
            // 0 is returned when no studio scene is current.
            return scene != null ? scene.GetNextCurtainID() : (ushort)0;
        }

        /// <summary>
        /// Waits for a studio still being made, takes the other players' characters down, forgets
        /// the studio and goes back to the world.
        /// </summary>
        public static IEnumerator QuitStudio()
        {
            // Waiting until m_IsCreatingStudio is false keeps the teardown from running while the
            // studio is still being built.
            while (m_IsCreatingStudio)
            {
                yield return null;
            }
            // The keys are copied first because OutStudioPlayer removes each entry from s_Players,
            // and changing a dictionary while enumerating it throws.
            List<uint> roleIds = new List<uint>(s_Players.Keys);
            for (int i = 0; i < roleIds.Count; i++)
            {
                IEnumerator itor = OutStudioPlayer(roleIds[i]);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            // s_PlayerMsgs is already empty here, since OutStudioPlayer removed every message
            // along with its entry.
            m_Me = null;
            m_StudioId = 0;
            m_StudioName = string.Empty;
            m_StudioType = StudioType.None;
            StudioState = StudioState.None;
            m_StudioBegin = false;
            s_OwnedGroupActions.Clear();
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null)
            {
                // The main player's style goes back to World before the return to the world
                // starts.
                mainPlayer.CurrentStyle = PlayerStyleType.World;
            }
            if (CommonLogicData.UnityLogic != null)
            {
                IEnumerator back = CommonLogicData.UnityLogic.BackToWorld(UIFlag.ui_world, new BackToWorldData());
                while (back.MoveNext())
                {
                    yield return null;
                }
            }
        }

        private static IStudioScene GetStudioScene()
        {
            // The scene switch sets this, and any current scene that is not a studio scene also
            // gives null.
            return CSceneBehaviour.Current != null ? CSceneBehaviour.Current.CurScene as IStudioScene : null;
        }
    }
}

/*
 * Holds the client's current room as static state: room identity and password, the chosen song and
 * the song being played, lantern stage values, dancer and audience records, an eight-slot avatar
 * array, per-slot curtains, heartbeat teams and replayed interaction actions. The Serialize*
 * methods fill this state from server room packets, building RoomPlayer records into mDancerList
 * and mAudienceList and placing avatars in mRoomPlayer. Dancer positions 0–3 map to slots 0–3 and
 * audience positions 0–3 map to slots 4–7. Event methods such as EnterPlayer, QuitPlayer,
 * ChangeType and the host changes keep the lists, the slot array, mCurtains and
 * s_FinishedLoadRolePosList in step. Coroutines like CreateAllRoomPlayer, PrepareCurtain and
 * QuitRoom build or tear down avatar physics and curtains once a room scene is present, and
 * DestroyRoom resets the state and detaches or destroys the avatars.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network.Pose;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.LWStar;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Amusement;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Amusement;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Pose;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Logic.Reward;


namespace PrideLor.Client.Logic.Room
{
    public class RoomData
    {
        #region VALUE

        //Room
        private static CreateRoomType m_RoomType = CreateRoomType.Normal;
        /// <summary>
        /// Scene ID of the waiting room. Only Serialize sets it from the packet, and DestroyRoom
        /// sets it back to 0. It drives IsVIPWaitingRoom, IsTransformWaitingRoom and, for Normal
        /// rooms, RoomSceneName.
        /// </summary>
        private static int mWaitRoomSceneId = 0;
        /// <summary>
        /// Set from the packet by Serialize and SerializeLanternRoom. SerializeBigMamaRoom and
        /// SerializeLWStarPVERoom set it to 1, and DestroyRoom clears it to 0.
        /// </summary>
        private static uint mRoomID = 0;
        private static string mRoomName = string.Empty;
        private static byte mRoomColor = 0;
        private static string mRoomPwd = string.Empty;
        private static string mCheckKey = string.Empty;
        /// <summary>
        /// Kept separately from mRoomPwd. Serialize, SerializeLanternRoom and ChangeInfo write both
        /// fields together from what the server sends.
        /// </summary>
        private static bool mHasPwd = false;
        /// <summary>
        /// Written by the serializers. DismissOldHost and ReassignHost also flip it, but only when
        /// the affected record is mMeInfo.
        /// </summary>
        private static bool mIsHost = false;
        /// <summary>
        /// RoomStart sets this to true and RoomEnd sets it to false. DestroyRoom also clears it,
        /// while ResetRoom leaves it unchanged.
        /// </summary>
        private static bool mHasStart = false;
        /// <summary>
        /// QuitRoom reads this together with mAlreadyInEquip and the local role type. When they
        /// hold, QuitRoom keeps the local avatar in place instead of leaving the room entirely.
        /// </summary>
        private static bool mAlreadyInMatch = false;
        private static bool mAlreadyInEquip = false;
        /// <summary>
        /// While this is true, QuitRoom's full-exit path yields every frame and waits before it
        /// tears the room down.
        /// </summary>
        private static bool mIsCreatingRoom = false;
        /// <summary>
        /// Records why the room is being left. HasQuit and QuitTips read it, and both ResetRoom and
        /// DestroyRoom reset it to None.
        /// </summary>
        private static RoomQuitType mAlreadyQuitType = RoomQuitType.None;

        //Choose Song
        private static int mChoosedSceneID = 0;
        /// <summary>
        /// A value of 0 means no particular song was chosen. In that case _GenerateSongName shows
        /// the "Room_Random" tip instead of a music name.
        /// </summary>
        private static int mChoosedSongID = 0;
        private static string mChoosedSongName = string.Empty;
        /// <summary>
        /// IsSuperMode tests this mode's byte value: only values from 11 to 19 count as super mode.
        /// </summary>
        private static SongMode mChoosedSongMode = SongMode.None;
        private static SongLevel mChoosedSongLevel = SongLevel.None;

        //Lantern
        private static bool m_bSingle = false;
        /// <summary>
        /// Together with m_bSingle, this is set by SerializeLanternRoom or by the public setters,
        /// and it is read back by lantern logic.
        /// </summary>
        private static bool m_bTenTimes = false;
        /// <summary>
        /// Set by SerializeLanternRoom and ChangeLanternStage together with the zone, stage and
        /// crystal values that follow.
        /// </summary>
        private static uint m_nTargetScore = 0;
        private static ushort m_nCrystalNeed = 0;
        private static byte m_nZoneID = 0;
        private static byte m_nStageID = 0;

        //Play Scene
        private static int mPlaySceneID = 0;
        /// <summary>
        /// Stored as a ushort, so PrepareRoom truncates the int song ID it receives. This value
        /// keys the PlayMusciInfo lookup.
        /// </summary>
        private static ushort mPlaySongID = 0;
        private static SongMode mPlaySongMode = SongMode.None;
        private static SongLevel mPlaySongLevel = SongLevel.None;
        private static float mPlayerSongBPM = 0f;
        /// <summary>
        /// Cache for PlayMusciInfo. It is reloaded whenever its m_nMusicID no longer matches
        /// mPlaySongID.
        /// </summary>
        private static CMusicInfo m_PlayMusciInfo = null;
        /// <summary>
        /// The loader whose clip PlaySongAC exposes. LoadPlayerMusic creates it, and RealeseMusic
        /// releases it and sets it back to null.
        /// </summary>
        private static MusicLoader mPlayMusicLoader = null;

        //Player
        private static RoomPlayer mMeInfo = null;
        /// <summary>
        /// Holds one RoomPlayerData per dancer. AddDancer reuses an entry that already has the same
        /// role ID, so repeated serializes update entries rather than duplicating them.
        /// </summary>
        private static List<RoomPlayerData> mDancerList = new List<RoomPlayerData>();
        private static List<RoomPlayerData> mAudienceList = new List<RoomPlayerData>();
        /// <summary>
        /// Four position states per side, indexed by room position. Serialize copies them from the
        /// packet, and ChangeRoomPosState and GetRoomPosState read or write them within 0–3.
        /// </summary>
        private static RoomPosState[] mDancerPos = new RoomPosState[4];
        private static RoomPosState[] mAudiencePos = new RoomPosState[4];

        //PlayerBase
        private static PlayerBase[] mRoomPlayer = new PlayerBase[8];
        /// <summary>
        /// Maps a slot index to an avatar that joined while no room scene was present.
        /// CreateCacheRoomPlayer drains it, and the photo-mode helpers iterate over it.
        /// </summary>
        private static Dictionary<int, PlayerBase> mCachePlayer = new Dictionary<int, PlayerBase>();

        //room path end.................................

        //Game Play
        private static RoomDanceMode m_DanceMode = RoomDanceMode.SINGLE;
        private static List<RoleTeamMarkInfo> m_TeamMarkInfo = new List<RoleTeamMarkInfo>();
        /// <summary>
        /// Three team totals indexed by the RoomTeamColor byte. UpdateTeamScore writes them only
        /// for colors above NONE.
        /// </summary>
        private static uint[] m_TeamScore = new uint[3];

        //HeartBeat
        private static Dictionary<byte, HeartBeatTeamInfo> m_HeartBeatTeamMap = new Dictionary<byte, HeartBeatTeamInfo>();
        /// <summary>
        /// Holds the latest heartbeat mark per team byte. SetHeartBeatMark replaces any earlier
        /// entry for the same team.
        /// </summary>
        private static Dictionary<byte, HeartBeatMarkInfo> m_HeartBeatMarkMap = new Dictionary<byte, HeartBeatMarkInfo>();
        /// <summary>
        /// SetHeartBeatTeamInfo is the only code in this class that changes this flag, and it sets
        /// it to true. DestroyRoom and ResetRoom clear the maps but leave the flag as it is.
        /// </summary>
        private static bool m_hasHeartBeatTeamInfo = false;

        //DanceEnd
        private static RewardWndParam m_RoomEndReward = null;
        
        //Scene
        private static byte[] m_byteStage = null;
		
		//Curtain
        private static PlayerSceneCurtainMgr[] mCurtains = new PlayerSceneCurtainMgr[8];

        //Cache for Second Game
        public static uint m_ClothEffectTransformID = 0;

        //Photo Mode
        private static EInteractPlayerUIStatus s_InteractPlayerUIStatus = EInteractPlayerUIStatus.None;
        /// <summary>
        /// Any value other than None makes InteractPlayerUIStatus report Busyness before any other
        /// check is made.
        /// </summary>
        private static EUIViewType s_UIViewType = EUIViewType.None;
        /// <summary>
        /// The backing field for IsPhotoMode. Its setter uses the new value to rescale, restyle and
        /// re-aim every cached avatar.
        /// </summary>
        private static bool s_IsPhotoMode = false;
        /// <summary>
        /// SetAllPlayersScale clamps this into the range from s_MinScale to s_MaxScale, which is
        /// 0.5 to 2.5.
        /// </summary>
        private static float s_RoleScale = 1f;
        private static float s_MinScale = 0.5f;
        private static float s_MaxScale = 2.5f;
        /// <summary>
        /// Starts as null and is not assigned anywhere in this class. QuitPhotoModePlayerMoveTo and
        /// the IsPhotoMode setter both check for null before using it.
        /// </summary>
        private static Dictionary<uint, PlayerMoveToInfo> s_PlayerMoveToDic = null;
        #endregion Value

        #region Properties
        public static uint RoomID { get { return mRoomID; } }
        public static string RoomName { get { return mRoomName; } }
        public static byte RoomColor { get { return mRoomColor; } }
        public static string CheckKey { get { return mCheckKey; } }
        public static string RoomPwd { get { return mRoomPwd; } }
        public static bool HasPwd { get { return mHasPwd; } }
        public static bool IsHost { get { return mIsHost; } }
        public static bool IsSingle { get { return m_bSingle; } set { m_bSingle = value; } }
        public static bool IsTenTimes { get { return m_bTenTimes; } set { m_bTenTimes = value; } }
        public static uint TargetScore { get { return m_nTargetScore; } set { m_nTargetScore = value; } }
        public static ushort CrystalNeed { get { return m_nCrystalNeed; } }
        public static byte CurZoneID { get { return m_nZoneID; } }
        public static byte CurStageID { get { return m_nStageID; } }
        public static bool HasStart { get { return mHasStart; } }
        /// <summary>
        /// True from the moment QuitRoom stores a quit type until ResetRoom or DestroyRoom puts it
        /// back to None.
        /// </summary>
        public static bool HasQuit { get { return (mAlreadyQuitType != RoomQuitType.None); } }
        public static bool HasInMatch { get { return mAlreadyInMatch; } set { mAlreadyInMatch = value; } }
        public static bool HasInEquip { get { return mAlreadyInEquip; } set { mAlreadyInEquip = value; } }
        public static bool IsCreatingRoom { get { return mIsCreatingRoom; } set { mIsCreatingRoom = value; } }
        public static int ChoosedScene { get { return mChoosedSceneID; } }
        public static int ChoosedSongID { get { return mChoosedSongID; } }
        public static string ChoosedSongName { get { return mChoosedSongName; } }
        public static SongMode ChoosedSongMode { get { return mChoosedSongMode; } }
        public static SongLevel ChoosedSongLevel { get { return mChoosedSongLevel; } }
        public static int PlayScene { get { return mPlaySceneID; } }
        public static int PlaySongID { get { return mPlaySongID; } }
        /// <summary>
        /// The raw stage bytes that PrepareRoom received. DestroyRoom does not clear them.
        /// </summary>
        public static byte[] byteStage { get { return m_byteStage; } }
        public static SongMode PlaySongMode { get { return mPlaySongMode; } }
        public static SongLevel PlaySongLevel { get { return mPlaySongLevel; } }
        public static float PlaySongBPM { get { return mPlayerSongBPM; } set { mPlayerSongBPM = value; } }
        /// <summary>
        /// Returns null until LoadPlayerMusic has created mPlayMusicLoader, and again after
        /// RealeseMusic has dropped it.
        /// </summary>
        public static AudioClip PlaySongAC
        {
            get
            {
                AudioClip ac = null;
                if (mPlayMusicLoader != null)
                {
                    ac = mPlayMusicLoader.audioClip;
                }
                return ac;
            }
        }
        public static CMusicInfo PlayMusciInfo
        {
            get
            {
                // The music is looked up again on a miss or when the play song has changed. For
                // example, with a cached ID of 12 and PrepareRoom setting song 305, the next read
                // fetches 305. If the lookup returns null, each read tries again.
                if (m_PlayMusciInfo == null || m_PlayMusciInfo.m_nMusicID != mPlaySongID)
                {
                    m_PlayMusciInfo = CMusicInfoManager.MusicDataMgr.GetMusicByID(mPlaySongID);
                }
                return m_PlayMusciInfo;
            }
        }
        /// <summary>
        /// Returns a fresh list built from all eight slots, empty slots included as nulls. Changing
        /// the returned list has no effect on mRoomPlayer.
        /// </summary>
        public static List<PlayerBase> RoomPlayers { get { return new List<PlayerBase>(mRoomPlayer); } }
        public static RoomPlayer Me { get { return mMeInfo; } }
        public static CreateRoomType RoomType { get { return m_RoomType; } }
        /// <summary>
        /// Counts the non-null slots among the eight. Dancers and audience are both included, along
        /// with the local avatar if it is placed.
        /// </summary>
        public static int PlayerCount
        {
            get
            {
                int count = 0;
                if (null != mRoomPlayer)
                {
                    for (int i = 0; i < mRoomPlayer.Length; i++)
                    {
                        if (mRoomPlayer[i] != null)
                        {
                            count++;
                        }
                    }
                }
                return count;
            }
        }
        /// <summary>
        /// Normal and Lantern rooms report 8 and Fairy rooms report 4. Any other room type, such as
        /// BigMama or LWStarPVERoom, reports 0.
        /// </summary>
        public static int MaxCapacity
        {
            get
            {
                switch (RoomType)
                {
                    case CreateRoomType.Normal:
                    case CreateRoomType.Lantern:
                        return 8;
                    case CreateRoomType.Fairy:
                        return 4;
                    default:
                        return 0;
                }
            }
        }
        /// <summary>
        /// Downloads the current play song through a temporary MusicLoader. It advances the
        /// download one step per frame and releases the loader afterwards, so mPlayMusicLoader and
        /// PlaySongAC are not affected.
        /// </summary>
        public static IEnumerator DownLoadPlayerMusic()
        {
            CMusicInfo mi = RoomData.PlayMusciInfo;
            if (mi != null)
            {
                MusicLoader musicLoader = new MusicLoader(mi.m_strMusicSource, PrideLor.Client.Common.CommonValue.AudioExtensionType, PrideLor.Client.Common.CommonValue.AudioType);
                IEnumerator itor = musicLoader.DownLoadMusicSync(false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                musicLoader.Realease();
            }
        }
        /// <summary>
        /// Loads the play song into mPlayMusicLoader, releasing any earlier loader first. The
        /// loader is kept afterwards so that PlaySongAC can return its clip until RealeseMusic or
        /// DestroyRoom drops it.
        /// </summary>
        public static IEnumerator LoadPlayerMusic()
        {
            CMusicInfo mi = RoomData.PlayMusciInfo;
            if (mi != null)
            {
                if (mPlayMusicLoader != null)
                {
                    RealeseMusic();
                }
                mPlayMusicLoader = new MusicLoader(mi.m_strMusicSource, PrideLor.Client.Common.CommonValue.AudioExtensionType, PrideLor.Client.Common.CommonValue.AudioType);
                IEnumerator itor = mPlayMusicLoader.LoadMusicSync(false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        public static RoomDanceMode DanceMode { get { return m_DanceMode; } }
        public static List<RoleTeamMarkInfo> TeamMarkInfo { get { return m_TeamMarkInfo; } }
        /// <summary>
        /// Safe to call more than once: after the first call the loader is null and later calls do
        /// nothing.
        /// </summary>
        public static void RealeseMusic()
        {
            if (mPlayMusicLoader != null)
            {
                mPlayMusicLoader.Realease(); 
                mPlayMusicLoader = null;
            }
        }
        /// <summary>
        /// Serialize, SerializeLanternRoom, ResetRoom and DestroyRoom all set this back to null, so
        /// a reward only lasts until the next room load or reset.
        /// </summary>
        public static RewardWndParam RoomEndReward 
        { 
            get 
            { 
                return m_RoomEndReward; 
            }
            set
            {
                m_RoomEndReward = value;
            }
        }
        /// <summary>
        /// Read-only view of the public m_ClothEffectTransformID. Serialize copies it from the
        /// packet and SerializeLanternRoom sets it to 0.
        /// </summary>
        public static uint ClothEffectTransformID { get { return m_ClothEffectTransformID; } }
        #endregion Properties

        #region PublicMethod
        /// <summary>
        /// 是否是VIP等候室
        /// </summary>
        public static bool IsVIPWaitingRoom
        {
            get
            {
                // Looks up the waiting-room scene in VIPRoomMgr. It is true only when an entry
                // exists and its m_vipRank is above 0.
                PrideLor.Client.Data.VIP.VIPRoomDataInfo vipRoomData = PrideLor.Client.Data.StaticData.VIPRoomMgr.GetSceneInfoByID((uint)RoomData.mWaitRoomSceneId);
                return null != vipRoomData && vipRoomData.m_vipRank > 0;
            }
        }

        /// <summary>
        /// 是否是变身等待室
        /// </summary>
        public static bool IsTransformWaitingRoom
        {
            get
            {
                // Delegates to TransfomrInfoMgr with the same waiting-room scene ID that
                // IsVIPWaitingRoom uses.
                return PrideLor.Client.Data.StaticData.TransfomrInfoMgr.IsThemeWaitRoom(mWaitRoomSceneId);
            }
        }

        public static bool IsSuperMode()
        {
            // The bounds are exclusive, so a chosen mode byte of 10 or 20 is not super, while 11
            // and 19 are.
            if (10 < (byte)RoomData.mChoosedSongMode && (byte)RoomData.mChoosedSongMode < 20)
                return true;
            return false;
        }

        /// <summary>
        /// The same 11-to-19 test as IsSuperMode, but applied to the mode PrepareRoom stored for
        /// the match being played.
        /// </summary>
        public static bool IsPlaySuperMode
        {
            get
            {
                return 10 < (byte)RoomData.mPlaySongMode && (byte)RoomData.mPlaySongMode < 20;
            }
        }

        /// <summary>
        /// Searches dancers only and returns the first record flagged as host. GetHostPlayer also
        /// looks at audience positions.
        /// </summary>
        public static RoomPlayer HostRoomPlayer
        {
            get
            {
                RoomPlayer rpi = null;
                RoomPlayerData dpd = null;
                for (int i = 0; i < mDancerList.Count; i++)
                {
                    dpd = mDancerList[i];
                    if (dpd != null)
                    {
                        RoomPlayer info = dpd.mRoomPlayer;
                        if (info != null && info.IsHost)
                        {
                            rpi = info;
                            break;
                        }
                    }
                }
                return rpi;
            }
        }

        /// <summary>
        /// CreateAllRoomPlayer casts this to a byte for VehicleData.m_SceneID. Room types without a
        /// case here map to SceneMove.None.
        /// </summary>
        public static SceneMove MoveType
        {
            get
            {
                switch (RoomData.RoomType)
                {
                    case CreateRoomType.Normal:
                        return SceneMove.CommonRoom;
                    case CreateRoomType.Lantern:
                        return SceneMove.MagicClamp;
                    case CreateRoomType.Fairy:
                        return SceneMove.Fairyland;
                    default:
                        return SceneMove.None;
                }
            }
        }

        public static bool HasHeartBeatTeamInfo { get { return m_hasHeartBeatTeamInfo; } }

        public static EUIViewType UIViewType { set { s_UIViewType = value; } }

        /// <summary>
        /// Leaving photo mode first resets every cached avatar to scale 1 and restores saved
        /// positions. After that, and on entering as well, it switches avatar styles and title
        /// facing, then empties the move-to dictionary.
        /// </summary>
        public static bool IsPhotoMode
        {
            get
            {
                return s_IsPhotoMode;
            }
            set
            {
                s_IsPhotoMode = value;
                if (!s_IsPhotoMode)
                {
                    SetAllPlayersScale(1f);
                    QuitPhotoModePlayerMoveTo();
                }
                SetAllPlayersStyle(value);
                SetTitleTowardsCamera(value);
                // The dictionary is cleared on every assignment. Because of this,
                // QuitPhotoModePlayerMoveTo must run before it, as it does in the branch above.
                if (s_PlayerMoveToDic != null)
                {
                    s_PlayerMoveToDic.Clear();
                }
            }
        }

        /// <summary>
        /// Acts only on avatars held in mCachePlayer, not on the eight room slots. Avatars without
        /// a PlayerPivot component are skipped.
        /// </summary>
        private static void SetTitleTowardsCamera(bool isSwitch)
        {
            foreach (KeyValuePair<int, PlayerBase> pair in mCachePlayer)
            {
                PlayerPivot pivot = pair.Value.GetComponent<PlayerPivot>();
                if (pivot != null)
                {
                    pivot.SwitchCamera(isSwitch);
                }
            }
        }

        private static void SetAllPlayersStyle(bool value)
        {
            foreach (KeyValuePair<int, PlayerBase> pair in mCachePlayer)
            {
                SetPlayerStyle(pair.Value, value);
            }
        }

        /// <summary>
        /// Photo mode can only be toggled on a PlayerAmusementStyle. Any other style logs an error
        /// and is left unchanged.
        /// </summary>
        private static void SetPlayerStyle(PlayerBase playerBase, bool value)
        {
            if (playerBase != null)
            {
                PlayerAmusementStyle amusementStyle = playerBase.RoleStyle as PlayerAmusementStyle;
                if (amusementStyle != null)
                {
                    amusementStyle.SwithPhotoMode(value);
                }
                else
                {
                    Debug.LogError("AmusementData.SetPlayerStyle amusementStyle can not be null");
                }
            }
        }

        /// <summary>
        /// Applies the given scale to each cached avatar. Separately, it keeps s_RoleScale within
        /// its bounds; for example, a stored 3.0 becomes 2.5 and a stored 0.2 becomes 0.5.
        /// </summary>
        private static void SetAllPlayersScale(float scale)
        {
            s_RoleScale = Mathf.Clamp(s_RoleScale, s_MinScale, s_MaxScale);
            foreach (KeyValuePair<int, PlayerBase> pair in mCachePlayer)
            {
                SetPlayerScale(pair.Value, scale);
            }
        }

        /// <summary>
        /// Scales the body and then the title, so that the name title follows the new avatar size.
        /// </summary>
        private static void SetPlayerScale(PlayerBase player, float scale)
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
        /// Restores each recorded dancer to its saved position and direction. Dancers who are using
        /// an item or holding a pose are left where they are.
        /// </summary>
        private static void QuitPhotoModePlayerMoveTo()
        {
            PlayerBase player = null;
            RoomPlayer playerInfo = null;
            PlayerMoveToInfo moveToInfo = null;
            if (s_PlayerMoveToDic != null)
            {
                foreach (uint roleID in s_PlayerMoveToDic.Keys)
                {
                    moveToInfo = s_PlayerMoveToDic[roleID];
                    if (moveToInfo != null)
                    {
                        playerInfo = GetPlayerInfoByID(RoleRoomType.Dancer, roleID);
                        // Only dancers are looked up, and only those with m_ItemIndex 0 and
                        // m_PoseAniID 0 qualify. Audience members in the dictionary are ignored.
                        if (playerInfo != null && playerInfo.m_ItemIndex == 0 && playerInfo.m_PoseAniID == 0)
                        {
                            player = GetRoomPlayerByID(roleID);
                            if (player != null)
                            {
                                player.RoleAttr.RolePosition = moveToInfo.Pos;
                                if (player.MovementMotor != null)
                                {
                                    // The transform is snapped to the saved point only when the
                                    // saved XZ direction is empty. Otherwise the motor is given
                                    // the direction and the avatar moves there.
                                    if (moveToInfo.IsDirctionXZEmpty)
                                    {
                                        player.cachedTransform.position = moveToInfo.Pos;
                                    }
                                    player.MovementMotor.movementDirection = moveToInfo.Direction;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the status on every read. The checks run in order: a UI view type set gives
        /// Busyness, photo mode gives Photo, the room UI open alongside other UIs gives Busyness,
        /// and the room UI not shown gives Busyness. Anything else gives None, so a value assigned
        /// through the setter only lasts until the next read.
        /// </summary>
        public static EInteractPlayerUIStatus InteractPlayerUIStatus
        {
            get
            {
                s_InteractPlayerUIStatus = EInteractPlayerUIStatus.None;
                List<UIFlag> showUIList = CommonLogicData.UnityLogic.GetShowUIIDList();
                if (s_UIViewType != EUIViewType.None)
                {
                    s_InteractPlayerUIStatus = EInteractPlayerUIStatus.Busyness;
                }
                else if (s_IsPhotoMode)
                {
                    s_InteractPlayerUIStatus = EInteractPlayerUIStatus.Photo;
                }
                else if (CommonLogicData.UnityLogic.IsUIShowing(UIFlag.ui_room) && showUIList.Count >= 2)
                {
                    // Reached when ui_room is showing and at least two UIs are shown in total, for
                    // example the room UI plus one popup.
                    s_InteractPlayerUIStatus = EInteractPlayerUIStatus.Busyness;
                }
                else if (!CommonLogicData.UnityLogic.IsInShowUI(UIFlag.ui_room))
                {
                    // Also Busyness when ui_room is not among the shown UIs at all, as happens
                    // when the player is outside the room screen.
                    s_InteractPlayerUIStatus = EInteractPlayerUIStatus.Busyness;
                }
                return s_InteractPlayerUIStatus;
            }
            set
            {
                s_InteractPlayerUIStatus = value;
            }
        }

        public static void RefreshRoomColor(byte color)
        {
            mRoomColor = color;
        }

        /// <summary>
        /// Indexes outside 0–3 and role types other than Dancer or Audience are ignored without any
        /// error.
        /// </summary>
        public static void ChangeRoomPosState(RoleRoomType type, int nPos, RoomPosState state)
        {
            if (nPos >= 0)
            {
                if (type == RoleRoomType.Dancer && nPos < 4 && nPos < mDancerPos.Length)
                {
                    mDancerPos[nPos] = state;
                }
                else if (type == RoleRoomType.Audience && nPos < 4 && nPos < mAudiencePos.Length)
                {
                    mAudiencePos[nPos] = state;
                }
            }
        }

        public static RoomPosState GetRoomPosState(RoleRoomType type, int nPos)
        {
            // The default for an out-of-range position or an unknown role type is Open, not an
            // error value.
            RoomPosState posState = RoomPosState.Open;
            if (nPos >= 0)
            {
                if (type == RoleRoomType.Dancer && nPos < 4 && nPos < mDancerPos.Length)
                {
                    posState = mDancerPos[nPos];
                }
                else if (type == RoleRoomType.Audience && nPos < 4 && nPos < mAudiencePos.Length)
                {
                    posState = mAudiencePos[nPos];
                }
            }
            return posState;
        }

        #endregion PublicMethod

        #region PlayerLookup
        /// <summary>
        /// Looks up positions 0–3 on either side and returns null when the position is empty or out
        /// of range.
        /// </summary>
        public static RoomPlayer GetPlayerInfoByPos(RoleRoomType type, int nPos)
        {
            if (type == RoleRoomType.Dancer && nPos >= 0 && nPos < 4)
            {
                RoomPlayerData dpd = GetDancerPlayerByPos(nPos);
                if (dpd != null && dpd.mRoomPlayer != null)
                {
                    return dpd.mRoomPlayer;
                }
            }
            else if (type == RoleRoomType.Audience && nPos >= 0 && nPos < 4)
            {
                RoomPlayerData apd = GetAudiencePlayerByPos(nPos);
                if (apd != null && apd.mRoomPlayer != null)
                {
                    return apd.mRoomPlayer;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates a RoomPlayerData entry only when the role ID is new. Otherwise it swaps the
        /// record on the existing entry, which keeps its nProgress.
        /// </summary>
        private static void AddDancer(uint roleID, RoomPlayer player)
        {
            RoomPlayerData playerData = GetDancerPlayerByID(roleID);
            if (playerData == null)
            {
                playerData = new RoomPlayerData(roleID);
                mDancerList.Add(playerData);
            }
            playerData.mRoomPlayer = player;
        }

        /// <summary>
        /// The entry's record is cleared before removal, so any code still holding the
        /// RoomPlayerData sees null instead of a departed player.
        /// </summary>
        private static void RemoveDancerByID(uint roleID)
        {
            RoomPlayerData playerData = GetDancerPlayerByID(roleID);
            if (playerData != null)
            {
                playerData.mRoomPlayer = null;
                mDancerList.Remove(playerData);
            }
        }

        /// <summary>
        /// Removes the first dancer whose record is at the given position. The entry's record is
        /// nulled first, the same way RemoveDancerByID does it.
        /// </summary>
        private static void RemoveDancerByPos(int pos)
        {
            RoomPlayerData playerData = GetDancerPlayerByPos(pos);
            if (playerData != null)
            {
                playerData.mRoomPlayer = null;
                mDancerList.Remove(playerData);
            }
        }

        /// <summary>
        /// Linear scan that returns the first dancer entry whose RolePos matches. Null entries are
        /// logged and skipped.
        /// </summary>
        public static RoomPlayerData GetDancerPlayerByPos(int nPos)
        {
            for (int count = mDancerList.Count, i = 0; i < count; i++)
            {
                RoomPlayerData playerData = mDancerList[i];
                if (playerData != null)
                {
                    if (playerData.mRoomPlayer.RolePos == nPos)
                    {
                        return playerData;
                    }
                }
                else
                {
                    Debug.LogError("RoomData GetDancerPlayerByPos failed.RoomPlayerData can not be null.");
                }
            }
            return null;
        }

        /// <summary>
        /// Linear scan of dancers by role ID that skips entries with no record. Audience members
        /// are never returned.
        /// </summary>
        public static RoomPlayerData GetDancerPlayerByID(uint roleId)
        {
            for (int count = mDancerList.Count, i = 0; i < count; i++)
            {
                RoomPlayerData playerData = mDancerList[i];
                if (playerData != null)
                {
                    if (playerData.mRoomPlayer != null && playerData.mRoomPlayer.RoleID == roleId)
                    {
                        return playerData;
                    }
                }
                else
                {
                    Debug.LogError("RoomData GetDancerPlayerByPos failed.RoomPlayerData can not be null.");
                }
            }
            return null;
        }

        /// <summary>
        /// Searches dancers and then audience from a combined copy. There is no early break, so
        /// when an ID is present in both lists the audience entry, being last, is returned.
        /// </summary>
        public static RoomPlayerData GetPlayerByID(uint roleID)
        {
            RoomPlayerData result = null;
            List<RoomPlayerData> allList = new List<RoomPlayerData>();
            if (mDancerList != null)
            {
                allList.AddRange(mDancerList);
            }
            if (mAudienceList != null)
            {
                allList.AddRange(mAudienceList);
            }
            for (int i = 0; i < allList.Count; i++)
            {
                RoomPlayerData playerData = allList[i];
                if (playerData != null)
                {
                    if (playerData.mRoomPlayer != null && playerData.mRoomPlayer.RoleID == roleID)
                    {
                        result = playerData;
                    }
                }
                else
                {
                    Debug.LogError("RoomData GetDancerPlayerByPos failed.RoomPlayerData can not be null.");
                }
            }
            return result;
        }

        /// <summary>
        /// The audience counterpart of AddDancer: it reuses an entry with the same role ID or
        /// appends a new one.
        /// </summary>
        private static void AddAudience(uint roleID, RoomPlayer player)
        {
            RoomPlayerData playerData = GetAudiencePlayerByID(roleID);
            if (playerData == null)
            {
                playerData = new RoomPlayerData(roleID);
                mAudienceList.Add(playerData);
            }
            playerData.mRoomPlayer = player;
        }

        /// <summary>
        /// Removes the first audience entry at the given position, clearing its record first.
        /// </summary>
        private static void RemoveAudienceByPos(int pos)
        {
            RoomPlayerData playerData = GetAudiencePlayerByPos(pos);
            if (playerData != null)
            {
                playerData.mRoomPlayer = null;
                mAudienceList.Remove(playerData);
            }
        }

        /// <summary>
        /// Entries without a record are skipped here, so a RoomPlayerData whose player was nulled
        /// is never matched by position.
        /// </summary>
        private static RoomPlayerData GetAudiencePlayerByPos(int nPos)
        {
            for (int count = mAudienceList.Count, i = 0; i < count; i++)
            {
                RoomPlayerData playerData = mAudienceList[i];
                if (playerData != null)
                {
                    if (playerData.mRoomPlayer != null && playerData.mRoomPlayer.RolePos == nPos)
                    {
                        return playerData;
                    }
                }
                else
                {
                    Debug.LogError("RoomData GetAudiencePlayerByPos failed.RoomPlayerData can not be null.");
                }
            }
            return null;
        }

        /// <summary>
        /// Like GetDancerPlayerByID but for the audience. SetPlayerDownLoadProgress uses it as a
        /// fallback.
        /// </summary>
        private static RoomPlayerData GetAudiencePlayerByID(uint roleId)
        {
            for (int count = mAudienceList.Count, i = 0; i < count; i++)
            {
                RoomPlayerData playerData = mAudienceList[i];
                if (playerData != null)
                {
                    if (playerData.mRoomPlayer != null && playerData.mRoomPlayer.RoleID == roleId)
                    {
                        return playerData;
                    }
                }
                else
                {
                    Debug.LogError("RoomData GetAudiencePlayerByPos failed.RoomPlayerData can not be null.");
                }
            }
            return null;
        }

        /// <summary>
        /// Role ID 0 always yields null. The search goes through positions 0–3 by position lookup,
        /// so a record whose RolePos lies outside that range is not found.
        /// </summary>
        public static RoomPlayer GetPlayerInfoByID(RoleRoomType type, uint roleID)
        {
            RoomPlayer playerInfo = null;
            if (roleID > 0)
            {
                if (type == RoleRoomType.Dancer)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        RoomPlayerData dpd = GetDancerPlayerByPos(i);
                        if (dpd != null && dpd.mRoomPlayer != null && dpd.mRoomPlayer.RoleID == roleID)
                        {
                            playerInfo = dpd.mRoomPlayer;
                        }
                    }
                }
                else if (type == RoleRoomType.Audience)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        RoomPlayerData apd = GetAudiencePlayerByPos(i);
                        if (apd != null && apd.mRoomPlayer != null && apd.mRoomPlayer.RoleID == roleID)
                        {
                            playerInfo = apd.mRoomPlayer;
                        }
                    }
                }
            }
            return playerInfo;
        }

        /// <summary>
        /// Covers all eight slots: dancers occupy 0–3 and audience 4–7. Out-of-range indexes return
        /// null.
        /// </summary>
        public static PlayerBase GetRoomPlayerByPos(int nPos)
        {
            int maxPos = 8;
            if (nPos >= 0 && nPos < maxPos && nPos < mRoomPlayer.Length)
            {
                return mRoomPlayer[nPos];
            }
            return null;
        }

        /// <summary>
        /// Checks the four dancer positions first and then the four audience positions, returning
        /// the first host found.
        /// </summary>
        public static RoomPlayer GetHostPlayer()
        {
            RoomPlayer playerInfo = null;
            for (int i = 0; i < 4; i++)
            {
                playerInfo = GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                if (playerInfo != null && playerInfo.IsHost)
                {
                    return playerInfo;
                }
            }
            for (int i = 0; i < 4; i++)
            {
                playerInfo = GetPlayerInfoByPos(RoleRoomType.Audience, i);
                if (playerInfo != null && playerInfo.IsHost)
                {
                    return playerInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Scans the eight avatar slots and matches on RoleAttr.RoleID, so it finds avatars even
        /// when their RoomPlayer record has been removed.
        /// </summary>
        public static PlayerBase GetRoomPlayerByID(uint nRoleID)
        {
            PlayerBase result = null;
            for (int i = 0; i < 8; i++)
            {
                PlayerBase player = mRoomPlayer[i];
                if (player != null && player.RoleAttr != null && player.RoleAttr.RoleID == nRoleID)
                {
                    result = player;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Counts entries that still carry a record. AudienceCount does the same for the audience
        /// list, and PrepareRoom reports both counts.
        /// </summary>
        public static int DancerCount()
        {
            int count = 0;
            for (int listCount = mDancerList.Count, i = 0; i < listCount; i++)
            {
                RoomPlayerData playerData = mDancerList[i];
                if (playerData != null && playerData.mRoomPlayer != null)
                {
                    count++;
                }
            }
            return count;
        }

        public static int AudienceCount()
        {
            int count = 0;
            for (int listCount = mAudienceList.Count, i = 0; i < listCount; i++)
            {
                RoomPlayerData playerData = mAudienceList[i];
                if (playerData != null && playerData.mRoomPlayer != null)
                {
                    count++;
                }
            }
            return count;
        }
        #endregion PlayerLookup

        #region Serialize
        /// <summary>
        /// Overload for ordinary rooms that passes CreateRoomType.Normal.
        /// </summary>
        public static void Serialize(RoomWholeInfo roomInfo)
        {
            Serialize(roomInfo, CreateRoomType.Normal);
        }

        public static void Serialize(RoomWholeInfo roomInfo, CreateRoomType roomType)
        {
            // The room type is set first because SerializeRoomPlayer reads RoomType to decide on
            // the StarMentor boss and whether to create audience avatars.
            m_RoomType = roomType;
            mWaitRoomSceneId = roomInfo.m_WaitRoomSceneId;
            mRoomID = roomInfo.m_nRoomID;
            mRoomName = roomInfo.m_strRoomName;
            mRoomColor = roomInfo.m_nRoomColor;
            mRoomPwd = roomInfo.m_strRoomPwd;
            mHasPwd = roomInfo.m_bHasPwd;
            mIsHost = roomInfo.m_bIsHost;
            mChoosedSceneID = roomInfo.m_nScene;
            mChoosedSongID = roomInfo.m_nMusic;
            mChoosedSongMode = (SongMode)roomInfo.m_nMode;
            mChoosedSongLevel = (SongLevel)roomInfo.m_nLevel;
            m_DanceMode = (RoomDanceMode)roomInfo.m_nRoomDanceMode;
            m_ClothEffectTransformID = roomInfo.m_ClothEffectTransformID;
            // Runs after mChoosedSongID is set, because it resolves the display name from that ID.
            _GenerateSongName();
            //Clear Player
            m_RoomEndReward = null;
            // The lists are not cleared beforehand. Existing role IDs are updated in place and new
            // ones are appended, and slots are overwritten by position.
            SerializeRoomPlayer(roomInfo.m_lstDancer, roomInfo.m_lstAudience);
            // Copies as many states as the packet provides. The fixed arrays hold four, so the
            // packet arrays are expected to have at most four entries.
            for (int i = 0; i < roomInfo.m_szPosDancer.Length; i++)
            {
                mDancerPos[i] = (RoomPosState)roomInfo.m_szPosDancer[i];
            }
            for (int i = 0; i < roomInfo.m_szPosAudience.Length; i++)
            {
                mAudiencePos[i] = (RoomPosState)roomInfo.m_szPosAudience[i];
            }

            //堆放道具,新建
            m_DeviceInviteType = roomInfo.m_lstDevices;
            // These device and pose maps are held until SetAllDeviceInviteType and DoAllAction
            // apply them, after which those methods set them to null.
            m_MapUsingDevices = roomInfo.m_MapUsingDevices;
            m_MapPosing = roomInfo.m_MapPosing;
        }

        /// <summary>
        /// 序列化拉霸机房间数据
        /// </summary>
        public static void SerializeLanternRoom(LanternRoomCompleteInfo roomInfo)
        {
            // Set to Lantern before SerializeRoomPlayer runs, so lantern audience members get
            // avatars in slots 4–7.
            m_RoomType = CreateRoomType.Lantern;
            mRoomID = roomInfo.m_nRoomID;
            mRoomName = roomInfo.m_strRoomName;
            mRoomPwd = roomInfo.m_strRoomPwd;
            mHasPwd = roomInfo.m_bHasPwd;
            mIsHost = roomInfo.m_bIsHost;
            m_bSingle = roomInfo.m_bSingle;
            m_bTenTimes = roomInfo.m_bTenTimes;
            m_nTargetScore = roomInfo.m_nTargetScore;
            m_nCrystalNeed = roomInfo.m_nCrystalNeed;
            m_nZoneID = roomInfo.m_nZoneID;
            m_nStageID = roomInfo.m_nStageID;
            mChoosedSceneID = roomInfo.m_SceneID;
            mChoosedSongID = roomInfo.m_SongID;
            mChoosedSongMode = (SongMode)roomInfo.m_Mode;
            mChoosedSongLevel = (SongLevel)roomInfo.m_Level;
            _GenerateSongName();

            SerializeRoomPlayer(roomInfo.m_lstDancer, roomInfo.m_lstAudience);
            for (int i = 0; i < roomInfo.m_szPosDancer.Length; i++)
            {
                mDancerPos[i] = (RoomPosState)roomInfo.m_szPosDancer[i];
            }
            for (int i = 0; i < roomInfo.m_szPosAudience.Length; i++)
            {
                mAudiencePos[i] = (RoomPosState)roomInfo.m_szPosAudience[i];
            }
            // Lantern packets do not carry these values, so they are forced to single mode, no
            // cloth effect, color 0 and no reward.
            m_DanceMode = RoomDanceMode.SINGLE;
            m_ClothEffectTransformID = 0;
            mRoomColor = 0;
            m_RoomEndReward = null;
            // Copies the local player's lantern counters into LanternData. This relies on
            // SerializeRoomPlayer having just set mMeInfo.
            if (mMeInfo != null && mMeInfo.m_LanternInfo != null)
            {
                LanternData.m_nFreeTenTimeCount = mMeInfo.m_LanternInfo.m_nFreeTenCount;
                LanternData.m_nTenTimeCount = mMeInfo.m_LanternInfo.m_nTenCount;
                LanternData.m_CurCrystalCount = mMeInfo.m_LanternInfo.m_nCurCrystalCount;
                LanternData.m_MaxCrystalCount = mMeInfo.m_LanternInfo.m_nMaxCrystalCount;
            }

            //堆放道具,新建
            m_DeviceInviteType = roomInfo.m_DeviceInviteType;
            m_MapUsingDevices = roomInfo.m_MapUsingDevices;
            m_MapPosing = roomInfo.m_MapPosing;
        }

        private static void SerializeRoomPlayer(List<RoomPlayerInfo> dancerList, List<RoomPlayerInfo> audienceList)
        {
            for (int i = 0; i < dancerList.Count; i++)
            {
                RoomPlayerInfo playerInfo = dancerList[i];
                // In StarMentor rooms the dancer at position 2 is treated as the boss. Its role ID
                // is set to 0, so it can never match the local player and it gets a fresh avatar.
                bool isBossID = (RoomType == CreateRoomType.StarMentor && playerInfo.m_nRolePos == 2);
                if (isBossID)
                {
                    playerInfo.m_bIsBoss = true;
                    playerInfo.m_RoleId = 0;
                }

                RoomPlayer gtPlayer = new RoomPlayer();
                gtPlayer.Serialize(playerInfo);
                // A MainPlayerID of 0 means no local player is known, and then no record becomes
                // mMeInfo.
                if (CommonLogicData.MainPlayerID > 0 && CommonLogicData.IsMainPlayer(gtPlayer.RoleID) && !isBossID)
                {
                    mMeInfo = gtPlayer;
                }
                int pos = gtPlayer.RolePos;
                // Dancers outside positions 0–3 are not added to the list and get no avatar.
                if (pos < 4 && pos >= 0 && pos < mRoomPlayer.Length)
                {
                    AddDancer(gtPlayer.RoleID, gtPlayer);
                    // The local player reuses the existing main avatar rather than having a new
                    // one created. Everyone else gets an avatar from CreateRoleLogic.
                    if (gtPlayer == mMeInfo)
                    {
                        mRoomPlayer[pos] = CommonLogicData.MainPlayer;
                    }
                    else if (CommonLogicData.UnityLogic != null)
                    {
                        BriefAttr bAttr = gtPlayer.GetBriefAttr();
                        if (isBossID && bAttr != null)
                        {
                            // The boss name is passed through the "StarMentor_MentorTitle" tip
                            // before the avatar is built, so the title shows the formatted name.
                            bAttr.m_strRoleName = Data.Tips.SystemTips.GetTipsContent("StarMentor_MentorTitle", bAttr.m_strRoleName);
                        }
                        mRoomPlayer[pos] = CommonLogicData.UnityLogic.CreateRoleLogic(bAttr, true, playerInfo.m_ItemPacket, playerInfo.m_GenePacket);
                    }
                    PlayerBase pb = mRoomPlayer[pos];
                    if (pb != null)
                    {
                        // Copies the server position, orientation and move type onto the avatar,
                        // whether it was newly created or reused.
                        pb.RoleAttr.RolePosition = new Vector3(playerInfo.m_fPosX, playerInfo.m_fPosY, playerInfo.m_fPosZ);
                        pb.RoleAttr.RoleOrient = playerInfo.m_fOrient;
                        pb.PlayerMoveType = (PlayerMoveType)playerInfo.m_nMoveType;
                    }
                    else
                    {
                        Debug.LogError("RoomData.SerializeRoomPlayer player can not find");
                    }
                }
            }
            for (int i = 0; i < audienceList.Count; i++)
            {
                RoomPlayerInfo playerInfo = audienceList[i];

                RoomPlayer gtPlayer = new RoomPlayer();
                gtPlayer.Serialize(playerInfo);
                // Audience records can also become mMeInfo. When the local player appears in both
                // lists, the record processed later wins.
                if (CommonLogicData.MainPlayerID > 0 && CommonLogicData.IsMainPlayer(gtPlayer.RoleID))
                {
                    mMeInfo = gtPlayer;
                }
                AddAudience(gtPlayer.RoleID, gtPlayer);
                // Audience records always go into mAudienceList, but only Normal and Lantern rooms
                // give them avatars. Audience position p goes to slot p+4, so position 1 goes to
                // slot 5.
                if (RoomType == CreateRoomType.Normal || RoomType == CreateRoomType.Lantern)
                {
                    if (gtPlayer.RolePos < 4 && gtPlayer.RolePos >= 0)
                    {
                        if (gtPlayer == mMeInfo)
                        {
                            int myPos = gtPlayer.RolePos + 4;
                            if (myPos < mRoomPlayer.Length)
                            {
                                mRoomPlayer[myPos] = CommonLogicData.MainPlayer;
                            }
                        }
                        else
                        {
                            int otherPos = gtPlayer.RolePos + 4;
                            if (otherPos < mRoomPlayer.Length && CommonLogicData.UnityLogic != null)
                            {
                                mRoomPlayer[otherPos] = CommonLogicData.UnityLogic.CreateRoleLogic(gtPlayer.GetBriefAttr(), true, playerInfo.m_ItemPacket, playerInfo.m_GenePacket);
                            }
                        }
                        // Reads slot p+4 without a length check. This is within bounds because
                        // positions were limited to 0–3 just above.
                        PlayerBase pb = mRoomPlayer[gtPlayer.RolePos + 4];
                        if (pb != null)
                        {
                            pb.RoleAttr.RolePosition = new Vector3(playerInfo.m_fPosX, playerInfo.m_fPosY, playerInfo.m_fPosZ);
                            pb.RoleAttr.RoleOrient = playerInfo.m_fOrient;
                            pb.PlayerMoveType = (PlayerMoveType)playerInfo.m_nMoveType;
                        }
                        else
                        {
                            Debug.LogError("RoomData.SerializeRoomPlayer player can not find");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Removes the avatar from UnityLogic's children first, then drives its DestroyPlayer
        /// iterator one step per frame.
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
        #endregion Serialize

        #region Action
        /// <summary>
        /// Has two paths. While the local player is in equip, or in a match as a dancer, it strips
        /// the room down to the local avatar. Otherwise it waits for room creation to finish,
        /// builds the back-to-world data, destroys the room and optionally returns to a world UI.
        /// </summary>
        public static IEnumerator QuitRoom(RoomQuitType quitType, RoomQuitTo quitTo, uint nRoleID, bool backToWorld)
        {
            // Stored first so that HasQuit is true for the whole coroutine, and so QuitTips can
            // read the reason later on.
            mAlreadyQuitType = quitType;
            IEnumerator itor = null;
            // Equip alone is enough to keep the local player. Being in a match only counts when
            // the local record is a dancer.
            if (mAlreadyInEquip || (mAlreadyInMatch && mMeInfo != null && mMeInfo.RoleType == RoleRoomType.Dancer))
            {
                //清理其他玩家，自己留下
                List<RoomPlayerData> mClearDancerList = new List<RoomPlayerData>();
                // Collected into a separate list first because RemoveDancerByID removes entries
                // from mDancerList, which would break an index loop over that list.
                for (int i = 0; i < mDancerList.Count; i++)
                {
                    RoomPlayerData rpd = mDancerList[i];
                    if (rpd != null && rpd.mRoomPlayer != null && rpd.mRoomPlayer != mMeInfo)
                    {
                        mClearDancerList.Add(rpd);
                    }
                }
                for (int i = 0; i < mClearDancerList.Count; i++)
                {
                    RoomPlayerData rpd = mClearDancerList[i];
                    RemoveDancerByID(rpd.RoleID);
                }
                mAudienceList.Clear();
                // Unparents the dancer-slot avatars before destruction so they are not tied to the
                // room scene hierarchy.
                for (int pos = 0; pos < 4; pos++)
                {
                    PlayerBase player = GetRoomPlayerByPos(pos);
                    if (player != null)
                    {
                        player.transform.parent = null;
                    }
                }
                // Each slot is cleared before its destroy coroutine is driven, and other players
                // are destroyed one after another. The local avatar is kept with its move type
                // reset and its bubbles hidden.
                for (int i = 0; i < mRoomPlayer.Length; i++)
                {
                    if (mRoomPlayer[i] != null)
                    {
                        if (!CommonLogicData.IsMainPlayer(mRoomPlayer[i].RoleAttr.RoleID))
                        {
                            PlayerBase player = mRoomPlayer[i];
                            mRoomPlayer[i] = null;

                            itor = DestoryPlayerAsync(player);
                            while (itor.MoveNext())
                            {
                                yield return null;
                            }
                        }
                        else
                        {
                            //player
                            mRoomPlayer[i].PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;
                            mRoomPlayer[i].HideChatBubble();
                            mRoomPlayer[i].HidePlayerEmoji();
                        }
                    }
                }
            }
            else
            {
                //等以下流程完了之后再执行退出
                while (mIsCreatingRoom)
                {
                    yield return null;
                }
                BackToWorldData dataBTW = new BackToWorldData();
                // Must run before DestroyRoom, because DestroyRoom resets mAlreadyQuitType to None
                // and QuitTips would then return an empty string.
                dataBTW.m_strTips = QuitTips();
                // For a host kick, the host's identity and VIP data are taken from the room
                // records. This has to happen before DestroyRoom clears them.
                if (mAlreadyQuitType == RoomQuitType.HostKick) 
                {
                    RoomPlayer roomPlayer = GetHostPlayer();
                    if (roomPlayer != null)
                    {
                        if (roomPlayer.IsHost)
                        {
                            dataBTW.m_nRoleID = roomPlayer.RoleID;
                            dataBTW.m_strRoleName = roomPlayer.RoleName;
                            dataBTW.m_bIsVIP = roomPlayer.IsVIP;
                            dataBTW.m_nVIPLevel = roomPlayer.VIPLevel;
                        }
                        else
                        {
                            Debug.LogError("The player is not host. RoleID = " + roomPlayer.RoleID +";RoleName = " + roomPlayer.RoleName);
                        }
                    }
                }
                else if (mAlreadyQuitType == RoomQuitType.KickedByVIP) 
                {
                    // For a VIP kick, the kicker is the nRoleID passed in, and the data comes from
                    // that player's avatar attributes.
                    PlayerBase roomPlayer = GetRoomPlayerByID(nRoleID);
                    if (roomPlayer != null)
                    {
                        dataBTW.m_nRoleID = roomPlayer.RoleAttr.RoleID;
                        dataBTW.m_strRoleName = roomPlayer.RoleAttr.RoleName;
                        dataBTW.m_bIsVIP = roomPlayer.RoleAttr.IsVIP;
                        dataBTW.m_nVIPLevel = roomPlayer.RoleAttr.VIPLevel;
                    }
                }
                DestroyRoom();

                if (backToWorld)
                {
                    // The room type becomes Unknown only when leaving to the world. Otherwise it
                    // survives DestroyRoom, which does not reset it.
                    RoomData.m_RoomType = CreateRoomType.Unknown; //重置房间类型
                    // Lobby is the default target. World, Lantern and Fairy destinations override
                    // it.
                    UIFlag backFalg = UIFlag.ui_lobby;                    
                    if (quitTo == RoomQuitTo.World) 
                    {
                        backFalg = UIFlag.ui_world;
                    }
                    else if (quitTo == RoomQuitTo.Lantern)
                    {
                        backFalg = UIFlag.ui_lanternworld;
                    }
                    else if (quitTo == RoomQuitTo.Fairy)
                    {
                        backFalg = UIFlag.ui_dancegroup_fairy;
                    }

                    // A Fairy destination hands off to DanceGroupFairyData and ends here. A
                    // friend-follow quit only switches the main avatar to World style, and every
                    // other case runs UnityLogic.BackToWorld.
                    if (backFalg == UIFlag.ui_dancegroup_fairy)
                    {
                        DanceGroupFairyData.RequestGoToFairy(dataBTW);
                        yield break;
                    }
                    else if (quitType == RoomQuitType.FriendFollow)
                    {
                        PlayerBase gtPlayer = CommonLogicData.MainPlayer;
                        if (gtPlayer != null)
                        {
                            gtPlayer.CurrentStyle = PlayerStyleType.World;
                        }
                    }
                    else if (CommonLogicData.UnityLogic != null)
                    {
                        itor = CommonLogicData.UnityLogic.BackToWorld(backFalg, dataBTW);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
            yield break;
        }
        /// <summary>
        /// Returns the localization key for the stored quit reason. Reasons without a branch,
        /// including None and FriendFollow, give an empty string.
        /// </summary>
        public static string QuitTips()
        {
            string strTips = string.Empty;
            if (mAlreadyQuitType == RoomQuitType.NoRoom)
            {
                strTips = "RoomKick_NoRoom";
            }
            else if (mAlreadyQuitType == RoomQuitType.HostKick)
            {
                strTips = "RoomKick_HostKick";
            }
            else if (mAlreadyQuitType == RoomQuitType.StartKick)
            {
                strTips = "RoomKick_StartKick";
            }
            else if (mAlreadyQuitType == RoomQuitType.EndKick)
            {
                strTips = "RoomKick_EndKick";
            }
            else if (mAlreadyQuitType == RoomQuitType.KickedByVIP)
            {
                strTips = "RoomKick_KickedByVIP";
            }
            else if (mAlreadyQuitType == RoomQuitType.KickedByGM)
            {
                strTips = "RoomKick_KickedByGM";
            }
            else if (mAlreadyQuitType == RoomQuitType.NoMusic)
            {
                strTips = "RoomKick_NoMusic";
            }
            else if (mAlreadyQuitType == RoomQuitType.OutDanceGroup)
            {
                strTips = "RoomKick_OutDanceGroup";
            }
            else if (mAlreadyQuitType == RoomQuitType.DestoryByHost) 
            {
                strTips = "RoomKick_RoomDestoryByHost";
            }

            return strTips;
        }
        #endregion Action

        #region Event
        /// <summary>
        /// Updates the name and password fields only. The room ID and host flag are unchanged.
        /// </summary>
        public static void ChangeInfo(string roomName, string roomPwd, bool hasPwd)
        {
            mRoomName = roomName;
            mRoomPwd = roomPwd;
            mHasPwd = hasPwd;
        }
        /// <summary>
        /// Refreshes the chosen song and recomputes its display name. The play fields that
        /// PrepareRoom sets are not affected.
        /// </summary>
        public static void ChangeChoosedMusic(int scene, int song, SongMode mode, SongLevel level)
        {
            mChoosedSceneID = scene;
            mChoosedSongID = song;
            mChoosedSongMode = mode;
            mChoosedSongLevel = level;
            _GenerateSongName();
        }
        /// <summary>
        /// Replaces all four lantern stage values together. The single and ten-times flags are left
        /// as they are.
        /// </summary>
        public static void ChangeLanternStage(byte zoneID, byte stageID, uint targetScore, ushort crystalNeed)
        {
            m_nZoneID = zoneID;
            m_nStageID = stageID;
            m_nTargetScore = targetScore;
            m_nCrystalNeed = crystalNeed;
        }
        /// <summary>
        /// Builds a record for a newcomer, adds it to the matching list, creates its avatar and
        /// places it in its slot. Audience position p maps to slot p+4, so position 2 becomes slot
        /// 6.
        /// </summary>
        public static void EnterPlayer(RoomPlayerInfo playerInfo)
        {
            RoomPlayer gtPlayerData = new RoomPlayer();
            gtPlayerData.Serialize(playerInfo);
            int pos = gtPlayerData.RolePos;
            if (gtPlayerData.RoleType == RoleRoomType.Dancer)
            {
                AddDancer(gtPlayerData.RoleID, gtPlayerData);
            }
            else if (gtPlayerData.RoleType == RoleRoomType.Audience)
            {
                AddAudience(gtPlayerData.RoleID, gtPlayerData);
                // Shifts audience positions into the upper half of the slot array.
                pos += 4;
            }
            // Positions that map beyond slot 7 get neither an avatar nor the later physics setup.
            if (pos < mRoomPlayer.Length)
            {
                if (CommonLogicData.UnityLogic != null)
                {
                    mRoomPlayer[pos] = CommonLogicData.UnityLogic.CreateRoleLogic(gtPlayerData.GetBriefAttr(), true, playerInfo.m_ItemPacket, playerInfo.m_GenePacket);
                }
                mRoomPlayer[pos].PlayerMoveType = (PlayerMoveType)playerInfo.m_nMoveType;
            }
            EnterPlayerCreatePhysics(pos);
        }
        /// <summary>
        /// With a room scene present, the scene is told about the avatar and physics are built in a
        /// coroutine. Without one, and only while the main avatar is in Stage style, the avatar is
        /// parked in mCachePlayer for CreateCacheRoomPlayer.
        /// </summary>
        private static void EnterPlayerCreatePhysics(int nPos)
        {
            PlayerBase me = CommonLogicData.MainPlayer;
            if (nPos < mRoomPlayer.Length)
            {
                IRoomScene gtRoomScene = GetRoomScene();
                if (gtRoomScene != null)
                {
                    gtRoomScene.NewPlayerEnter(nPos, mRoomPlayer[nPos]);
                    MainCoroutine.mainCoroutine.StartCoroutine(CreatePlayerPhysics(mRoomPlayer[nPos], nPos));
                }
                else if (me != null && (me.CurrentStyle == PlayerStyleType.Stage))
                {
                    // Dictionary.Add throws if the slot is already cached. QuitPlayer and
                    // CreateCacheRoomPlayer are what remove entries.
                    mCachePlayer.Add(nPos, mRoomPlayer[nPos]);
                }
            }
        }
        /// <summary>
        /// Builds physics for one slot's avatar and then its curtain. The slot is recorded in
        /// s_FinishedLoadRolePosList before any yield, so a second call for the same slot does
        /// nothing.
        /// </summary>
        private static IEnumerator CreatePlayerPhysics(PlayerBase player, int pos, PhysicsType physicsTyp)
        {
            if (player != null && !s_FinishedLoadRolePosList.Contains(pos))
            {
                s_FinishedLoadRolePosList.Add(pos);
                IEnumerator itor = player.CreatePhysics(true, physicsTyp);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                // NPCBigMama avatars get no curtain, and a slot that already has a curtain manager
                // keeps it.
                if (physicsTyp != PhysicsType.NPCBigMama && mCurtains[pos] == null)
                {
                    PlayerSceneCurtainMgr curtainMgr = new PlayerSceneCurtainMgr();
                    curtainMgr.Init(player, GameLayer.Scene);
                    mCurtains[pos] = curtainMgr;
                    itor = AddCurtain(player, pos);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
            yield break;
        }
        /// <summary>
        /// Overload that always uses PhysicsType.Player, used for ordinary joiners and audience
        /// avatars.
        /// </summary>
        private static IEnumerator CreatePlayerPhysics(PlayerBase player, int pos)
        {
            IEnumerator itor = CreatePlayerPhysics(player, pos, PhysicsType.Player);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        /// <summary>
        /// Goes through all eight slots and creates curtains one after another for avatars that
        /// have none, reusing AddCurtain for the scene placement.
        /// </summary>
        public static IEnumerator PrepareCurtain()
        {
            IEnumerator itor = null;
            PlayerBase playerBase = null;
            int count = 8;
            for (int i = 0; i < count; i++)
            {
                playerBase = mRoomPlayer[i];
                if (playerBase != null && mCurtains[i] == null)
                {
                    PlayerSceneCurtainMgr curtainMgr = new PlayerSceneCurtainMgr();
                    curtainMgr.Init(playerBase, GameLayer.Scene);
                    mCurtains[i] = curtainMgr;
                    itor = AddCurtain(playerBase, i);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        /// <summary>
        /// Prepares the slot's curtain and positions it at that slot's scene transform, facing the
        /// current camera if there is one. UpdatePlayerState runs at the end, whether or not a room
        /// scene was found.
        /// </summary>
        private static IEnumerator AddCurtain(PlayerBase player, int pos)
        {
            IEnumerator itor = null;
            IRoomScene roomScene = GetRoomScene();
            if (roomScene != null)
            {
                PlayerSceneCurtainMgr curtainMgr = mCurtains[pos];
                if (curtainMgr != null)
                {
                    itor = curtainMgr.PrepareCurtain();
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    
                    Transform t = roomScene.GetPosTransForm(pos);
                    if (CommonLogicData.CurrentSceneCamera != null)
                    {
                        curtainMgr.InitSceneCurtain(t, CommonLogicData.CurrentSceneCamera.transform);
                    }
                }
            }
            UpdatePlayerState();
        }
        /// <summary>
        /// Pushes each dancer position's state to the room scene. Occupied positions broadcast
        /// "ROOM_ENTER_EQUIP" or "ROOM_QUIT_EQUIP" for that role, and empty positions are set to
        /// None without a host flag.
        /// </summary>
        public static void UpdatePlayerState()
        {
            IRoomScene roomScene = GetRoomScene();
            if (roomScene != null)
            {
                for (int i = 0; i < 4; i++)
                {
                    RoomPlayer playerInfo = GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                    if (playerInfo != null)
                    {
                        // Every state other than Equip counts as quitting equip, so this message
                        // goes out for states such as Start as well.
                        string addStr = "ROOM_QUIT_EQUIP";
                        if (playerInfo.RoleState == RoleRoomState.Equip)
                        {
                            addStr = "ROOM_ENTER_EQUIP";
                        }
                        Messenger<object>.Broadcast(addStr, playerInfo.RoleID, MessengerMode.DONT_REQUIRE_LISTENER);
                        roomScene.ChangePlayerState(i, playerInfo.RoleState, playerInfo.IsHost, true);
                    }
                    else
                    {
                        roomScene.ChangePlayerState(i, RoleRoomState.None, false, false);
                    }
                }
            }
        }
        /// <summary>
        /// Starts physics building for every avatar except the local one and runs all of those
        /// builds in parallel. Vehicle passengers are registered along the way.
        /// </summary>
        public static IEnumerator CreateAllRoomPlayer()
        {
            List<IEnumerator> createlist = new List<IEnumerator>();
            // Tells VehicleData which scene these passengers belong to before AddPassenger is
            // called below.
            VehicleData.m_SceneID = (byte)RoomData.MoveType;

            int listCount = RoomData.mDancerList.Count;
            for (int i = 0; i < listCount; i++)
            {
                RoomPlayerData dancerData = RoomData.mDancerList[i];
                if (dancerData != null && dancerData.mRoomPlayer != null)
                {
                    if (dancerData.mRoomPlayer.m_nCurVehicleOwnerID != 0)
                    {
                        VehicleData.AddPassenger(dancerData.mRoomPlayer.RoleID, dancerData.mRoomPlayer.m_nCurVehicleOwnerID);
                    }
                    int dancerPos = dancerData.mRoomPlayer.RolePos;
                    if (dancerData.mRoomPlayer != RoomData.mMeInfo)
                    {
                        PlayerBase dancerPlayer = RoomData.mRoomPlayer[dancerPos];
                        if (dancerPlayer != null)
                        {
                            //统一成NPC type
                            PhysicsType pType = PhysicsType.Player;
                            // Only a BigMama boss with a non-zero role ID uses NPCBigMama physics.
                            // That type also skips the curtain in CreatePlayerPhysics.
                            if (dancerData.mRoomPlayer.IsBoss && dancerData.mRoomPlayer.RoleID != 0 && m_RoomType == CreateRoomType.BigMama)
                            {
                                pType = PhysicsType.NPCBigMama;
                            }
                            IEnumerator itor = CreatePlayerPhysics(dancerPlayer, dancerPos, pType);
                            createlist.Add(itor);
                        }
                    }
                }
            }

            // Only Normal and Lantern rooms have audience avatars, matching how
            // SerializeRoomPlayer fills slots 4–7.
            if ((RoomData.RoomType == CreateRoomType.Normal) || (RoomData.RoomType == CreateRoomType.Lantern))
            {
                int audienceCount = RoomData.mAudienceList.Count;
                for (int i = 0; i < audienceCount; i++)
                {
                    RoomPlayerData audienceData = RoomData.mAudienceList[i];
                    if (audienceData != null)
                    {
                        if (audienceData.mRoomPlayer != null && audienceData.mRoomPlayer.m_nCurVehicleOwnerID != 0)
                        {
                            VehicleData.AddPassenger(audienceData.mRoomPlayer.RoleID, audienceData.mRoomPlayer.m_nCurVehicleOwnerID);
                        }
                        if (audienceData.mRoomPlayer != null && audienceData.mRoomPlayer != RoomData.mMeInfo)
                        {
                            // Audience position p is shown in slot 4+p. Only positions 0–3 are
                            // accepted.
                            int audiencePos = 4 + audienceData.mRoomPlayer.RolePos;
                            if (audienceData.mRoomPlayer.RolePos >= 0 && audienceData.mRoomPlayer.RolePos < 4)
                            {
                                if (audiencePos < RoomData.mRoomPlayer.Length)
                                {
                                    PlayerBase audiencePlayer = RoomData.mRoomPlayer[audiencePos];
                                    if (audiencePlayer != null)
                                    {
                                        IEnumerator itor = CreatePlayerPhysics(audiencePlayer, audiencePos);
                                        createlist.Add(itor);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("RoomData CreateAllRoomPlayer failed.RoomPlayerData can not be null.");
                    }
                }
            }

            // Advances the pending builds together, one frame at a time, dropping each one once
            // MoveNext returns false, until none remain.
            while (createlist.Count != 0)
            {
                yield return null;
                for (int i = 0; i < createlist.Count; i++)
                {
                    if (!createlist[i].MoveNext())
                    {
                        createlist.RemoveAt(i);
                    }
                }
            }
        }
        /// <summary>
        /// Starts physics for LWStar dancers. The local avatar is included only when isPVEAvator is
        /// true, and entries are skipped while mMeInfo is unknown.
        /// </summary>
        public static IEnumerator CreateAllLWStarRoomPlayer(bool isPVEAvator)
        {
            List<IEnumerator> createlist = new List<IEnumerator>();
            RoomPlayerData dancerData = null;
            for (int i = 0; i < mDancerList.Count; i++)
            {
                dancerData = mDancerList[i];
                if (dancerData == null)
                {
                    continue;
                }
                else if (dancerData.mRoomPlayer == null)
                {
                    continue;
                }
                else
                {
                    if (mMeInfo == null)
                    {
                        Debug.LogError("RoomData.CreateAllLWStarRoomPlayer.mMeInfo is null");
                        continue;
                    }
                    if (!isPVEAvator && dancerData.mRoomPlayer == mMeInfo)
                    {
                        continue;
                    }
                    int dancerPos = dancerData.mRoomPlayer.RolePos;
                    PlayerBase dancerPlayer = mRoomPlayer[dancerPos];
                    if (dancerPlayer != null)
                    {
                        IEnumerator itor = CreatePlayerPhysics(dancerPlayer, dancerPos,PhysicsType.Player);
                        createlist.Add(itor);
                    }
                }
            }
            while (createlist.Count != 0)
            {
                yield return null;
                for (int i = 0; i < createlist.Count; i++)
                {
                    if (!createlist[i].MoveNext())
                    {
                        createlist.RemoveAt(i);
                    }
                }
            }
        }

        //处理拉霸机的缓存人
        public static void CreateCacheRoomPlayer() 
        {
            // Starts a physics coroutine for each avatar cached while no scene was present, then
            // empties the cache. The guard list in CreatePlayerPhysics keeps a slot from being
            // built twice.
            foreach (KeyValuePair<int,PlayerBase> pair in mCachePlayer)
            {
                PlayerBase pb = pair.Value;
                MainCoroutine.mainCoroutine.StartCoroutine(CreatePlayerPhysics(pb, pair.Key));
            }
            mCachePlayer.Clear();
        }

        /// <summary>
        /// Removes a leaving player's record, cache entry, avatar, curtain and load flag for its
        /// slot. Clearing the load flag lets a later player in the same slot get physics again.
        /// </summary>
        public static void QuitPlayer(RoleRoomType type, int pos)
        {
            int playerPos = pos;
            // A cached player never got physics of its own here, so besides the list, slot and
            // avatar cleanup its cache entry (keyed by slot index) is dropped as well.
            {
                if (type == RoleRoomType.Dancer && pos >= 0 && pos < 4)
                {
                    RemoveDancerByPos(pos);
                    mCachePlayer.Remove(playerPos);
                    DestroyPlayer(playerPos);
                }
                if (type == RoleRoomType.Audience && pos >= 0 && pos < 4)
                {
                    RemoveAudienceByPos(pos);
                    playerPos += 4;
                    mCachePlayer.Remove(playerPos);
                    DestroyPlayer(playerPos);
                }
            }
            // Runs even when the type or position was rejected above. In that case it acts on the
            // raw pos passed in.
            RemoveCurtain(playerPos);
            if (s_FinishedLoadRolePosList.Contains(playerPos))
            {
                s_FinishedLoadRolePosList.Remove(playerPos);
            }
        }
        /// <summary>
        /// Hides the curtain at the slot and clears the slot. Indexes of 8 or more are ignored.
        /// </summary>
        private static void RemoveCurtain(int pos)
        {
            if (pos < mCurtains.Length)
            {
                PlayerSceneCurtainMgr curtainMgr = mCurtains[pos];
                if (curtainMgr != null)
                {
                    curtainMgr.OnHide();
                    curtainMgr = null;
                }
                mCurtains[pos] = null;
            }
        }
        /// <summary>
        /// The slot is emptied at once, so lookups stop finding the avatar right away, while the
        /// actual destruction runs on MainCoroutine over several frames.
        /// </summary>
        private static void DestroyPlayer(int playerPos)
        {
            PlayerBase oldPlayer = mRoomPlayer[playerPos];
            mRoomPlayer[playerPos] = null;

            if (oldPlayer != null)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(oldPlayer));
            }
        }
        /// <summary>
        /// Clears the host flag on the record at the given position and applies the new state.
        /// mIsHost only changes when that record is the local player.
        /// </summary>
        public static void DismissOldHost(RoleRoomType type, int pos, RoleRoomState state)
        {
            RoomPlayer playerInfo = null;
            if (type == RoleRoomType.Dancer && pos >= 0 && pos < 4)
            {
                RoomPlayerData dpd = GetDancerPlayerByPos(pos);
                if (dpd != null && dpd.mRoomPlayer != null)
                {
                    playerInfo = dpd.mRoomPlayer;
                }
            }
            else if (type == RoleRoomType.Audience && pos >= 0 && pos < 4)
            {
                RoomPlayerData apd = GetAudiencePlayerByPos(pos);
                if (apd != null && apd.mRoomPlayer != null)
                {
                    playerInfo = apd.mRoomPlayer;
                }
            }

            if (playerInfo != null)
            {
                playerInfo.DismissHost();
                playerInfo.SetAsState(state);
                if (playerInfo == mMeInfo)
                {
                    mIsHost = false;
                }
            }
        }
        /// <summary>
        /// Marks the record at the position as host and applies the state. The room password is
        /// stored only when the new host is the local player, because only the host receives it.
        /// </summary>
        public static void ReassignHost(RoleRoomType type, int pos, RoleRoomState state, string pwd)
        {
            RoomPlayer playerInfo = null;
            if (type == RoleRoomType.Dancer && pos >= 0 && pos < 4)
            {
                RoomPlayerData dpd = GetDancerPlayerByPos(pos);
                if (dpd != null && dpd.mRoomPlayer != null)
                {
                    playerInfo = dpd.mRoomPlayer;
                }
            }
            else if (type == RoleRoomType.Audience && pos >= 0 && pos < 4)
            {
                RoomPlayerData apd = GetAudiencePlayerByPos(pos);
                if (apd != null && apd.mRoomPlayer != null)
                {
                    playerInfo = apd.mRoomPlayer;
                }
            }

            if (playerInfo != null)
            {
                playerInfo.SetAsHost();
                playerInfo.SetAsState(state);
                if (playerInfo == mMeInfo)
                {
                    mIsHost = true;
                    mRoomPwd = pwd;
                }
            }
        }
        /// <summary>
        /// Moves a player between the dancer and audience sides, for Normal and Lantern rooms only.
        /// The record, avatar slot, curtain and load flag all move together; for example, dancer 1
        /// becoming audience 3 moves everything from slot 1 to slot 7.
        /// </summary>
        public static void ChangeType(RoleRoomType srcType, int srcPos, RoleRoomType desType, int desPos, RoleRoomState state, RoomTeamColor teamColor)
        {
            if ((RoomData.RoomType == CreateRoomType.Normal) || (RoomData.RoomType == CreateRoomType.Lantern))
            {
                if (srcType == RoleRoomType.Dancer && srcPos >= 0 && srcPos < 4 && desType == RoleRoomType.Audience && desPos >= 0 && desPos < 4)
                {
                    RoomPlayer playerInfo = null;
                    RoomPlayerData dpd = GetDancerPlayerByPos(srcPos);
                    if (dpd != null && dpd.mRoomPlayer != null)
                    {
                        playerInfo = dpd.mRoomPlayer;
                    }
                    if (playerInfo != null)
                    {
                        RemoveDancerByPos(srcPos);
                        playerInfo.ChangeType(desType, desPos);
                        playerInfo.SetAsState(state);
                        // Audience members carry no team, so the color is reset. In the opposite
                        // direction, dancers get the teamColor argument.
                        playerInfo.SetTeamColor(RoomTeamColor.NONE);
                        AddAudience(playerInfo.RoleID, playerInfo);

                        // The same avatar object is moved to its new slot, so no recreation or
                        // physics rebuild is needed.
                        PlayerBase otherPlayer = mRoomPlayer[srcPos];
                        mRoomPlayer[srcPos] = null;
                        mRoomPlayer[desPos + 4] = otherPlayer;

                        IRoomScene gtRoomScene = GetRoomScene();
                        if (gtRoomScene != null)
                        {
                            // With RequireReceiver, Unity logs an error when no component on the
                            // scene object handles "PlayerEnterScene".
                            gtRoomScene.gameObject.SendMessage("PlayerEnterScene", false, SendMessageOptions.RequireReceiver);
                        }
                        //玩家
                        PlayerSceneCurtainMgr otherCurtain = mCurtains[srcPos];
                        mCurtains[srcPos] = null;
                        mCurtains[desPos + 4] = otherCurtain;

                        // Renames the slot in the load list so that CreatePlayerPhysics treats the
                        // new slot as already built.
                        int prePos = s_FinishedLoadRolePosList.IndexOf(srcPos);
                        if (prePos > -1)
                        {
                            s_FinishedLoadRolePosList[prePos] = desPos + 4;
                        }
                    }
                    else
                    {
                        Debug.LogError("ChangeType Logic Error");
                    }
                }
                else if (srcType == RoleRoomType.Audience && srcPos >= 0 && srcPos < 4 && desType == RoleRoomType.Dancer && desPos >= 0 && desPos < 4)
                {
                    RoomPlayer playerInfo = null;
                    RoomPlayerData apd = GetAudiencePlayerByPos(srcPos);
                    if (apd != null && apd.mRoomPlayer != null)
                    {
                        playerInfo = apd.mRoomPlayer;
                    }
                    if (playerInfo != null)
                    {
                        RemoveAudienceByPos(srcPos);
                        playerInfo.ChangeType(desType, desPos);
                        playerInfo.SetAsState(state);
                        playerInfo.SetTeamColor(teamColor);
                        AddDancer(playerInfo.RoleID, playerInfo);

                        PlayerBase otherPlayer = mRoomPlayer[srcPos + 4];
                        mRoomPlayer[srcPos + 4] = null;
                        mRoomPlayer[desPos] = otherPlayer;

                        IRoomScene gtRoomScene = GetRoomScene();
                        if (gtRoomScene != null)
                        {
                            gtRoomScene.gameObject.SendMessage("PlayerEnterScene", false, SendMessageOptions.RequireReceiver);
                        }
                        //玩家
                        PlayerSceneCurtainMgr otherCurtain = mCurtains[srcPos + 4];
                        mCurtains[srcPos + 4] = null;
                        mCurtains[desPos] = otherCurtain;

                        int prePos = s_FinishedLoadRolePosList.IndexOf(srcPos + 4);
                        if (prePos > -1)
                        {
                            s_FinishedLoadRolePosList[prePos] = desPos;
                        }
                    }
                    else
                    {
                        Debug.LogError("ChangeType Logic Error");
                    }
                }
                else
                {
                    Debug.LogError("Change type error, src type: " + srcType + ", pos: " + srcPos + ", des type: " + desType + ", pos: " + desPos);
                }
            }
        }
        /// <summary>
        /// Only dancer positions 0–3 with a state other than None are accepted. Anything else is
        /// logged as an error.
        /// </summary>
        public static void ChangeState(RoleRoomType type, int pos, RoleRoomState state)
        {
            if (type == RoleRoomType.Dancer && pos >= 0 && pos < 4 && state != RoleRoomState.None)
            {
                //玩家
                RoomPlayerData dancerData = GetDancerPlayerByPos(pos);
                if (dancerData != null)
                {
                    RoomPlayer roomPlayer = dancerData.mRoomPlayer;
                    if (roomPlayer != null)
                    {
                        roomPlayer.SetAsState(state);
                        // On Start, the new-player objects tied to this role are disabled through
                        // UnityLogic.
                        if (state == RoleRoomState.Start)
                        {
                            //新人逻辑
                            List<NewPlayer> newPlayerList = CommonLogicData.UnityLogic.GetNewPlayByID(roomPlayer.RoleID);
                            for (int i = 0; i < newPlayerList.Count; i++)
                            {
                                CommonLogicData.UnityLogic.DisableChild(newPlayerList[i],false);
                            }
                        }
                    }
                }
            }
            else
            {
                Debug.LogError("Change state error, type: " + type + ", pos: " + pos + ", state: " + state);
            }
        }

        /// <summary>
        /// Applies one state to all four dancer positions. Empty positions find no record and are
        /// skipped without error.
        /// </summary>
        public static void SyncState(RoleRoomType type, RoleRoomState state)
        {
            if (type == RoleRoomType.Dancer)
            {
                for (int i = 0; i < 4; i++)
                {
                    ChangeState(type, i, state);
                }
            }
            else
            {
                Debug.LogError("Sync state error, type: " + type);
            }
        }

        public static void ChangeMark(RoleRoomType type, int pos, int round, uint mark)
        {
            if (type == RoleRoomType.Dancer && pos >= 0 && pos < 4)
            {
                RoomPlayerData dancerData = GetDancerPlayerByPos(pos);
                if (dancerData != null)
                {
                    RoomPlayer roomPlayer = dancerData.mRoomPlayer;
                    if (roomPlayer != null)
                    {
                        // Stores the mark for one round on the dancer's MarkInfo. Positions
                        // outside 0–3 are logged instead.
                        roomPlayer.MarkInfo.SyncRoundMark(round, mark);
                    }
                }
            }
            else
            {
                Debug.LogError("Change mark error, type: " + type + ", pos: " + pos + ", mark: " + mark);
            }
        }

        /// <summary>
        /// Every array is indexed by dancer position 0–3, so each needs at least four entries. A
        /// missing intimacy array becomes zeros sized like the special array.
        /// </summary>
        public static void SyncMark(RoleRoomType type, byte[] szPlace, byte[] szGrade, uint[] szMark, uint[] szExp, int[] szPerfect, int[] szCool, int[] szGood, int[] szBad, int[] szMiss, int[] szSpecial, int[] szIntimacy)
        {
            if (type == RoleRoomType.Dancer)
            {
                if (szIntimacy == null && szSpecial != null)
                {
                    szIntimacy = new int[szSpecial.Length];
                }
                for (int i = 0; i < 4; i++)
                {
                    RoomPlayerData dancerData = GetDancerPlayerByPos(i);
                    if (dancerData != null)
                    {
                        RoomPlayer roomPlayer = dancerData.mRoomPlayer;
                        if (roomPlayer != null)
                        {
                            roomPlayer.MarkInfo.SyncFinalMark(szPlace[i], (RoomDanceGrade)szGrade[i], szMark[i], szExp[i], szPerfect[i], szCool[i], szGood[i], szBad[i], szMiss[i], szSpecial[i], szIntimacy[i]);
                        }
                    }
                }
            }
            else
            {
                Debug.LogError("Sync mark error, type: " + type);
            }
        }

        /// <summary>
        /// Refills the existing list rather than replacing it, so callers holding TeamMarkInfo see
        /// the new contents.
        /// </summary>
        public static void SyncTeamMark(List<RoleTeamMarkInfo> teamMarkInfo)
        {
            m_TeamMarkInfo.Clear();
            for (int i = 0; i < teamMarkInfo.Count; i++)
            {
                m_TeamMarkInfo.Add(teamMarkInfo[i]);
            }
        }

        /// <summary>
        /// Upserts each non-null entry by team. Teams that are not mentioned keep their earlier
        /// marks.
        /// </summary>
        public static void SyncHeartBeatMark(List<HeartBeatMarkInfo> hbMarkInfo)
        {
            for (int i = hbMarkInfo.Count, j = 0; j < i; ++j)
            {
                HeartBeatMarkInfo markInfo = hbMarkInfo[j];
                if (markInfo != null)
                {
                    SetHeartBeatMark(markInfo);
                }
                else
                {
                    Debug.LogError("RoomData SyncHeartBeatMark failed.HeartBeatMarkInfo can not be null.");
                }
            }
        }
        /// <summary>
        /// Replaces or adds the mark keyed by m_HeartBeatTeam, so the map holds at most one mark
        /// per team.
        /// </summary>
        public static void SetHeartBeatMark(HeartBeatMarkInfo markInfo)
        {
            if (m_HeartBeatMarkMap.ContainsKey(markInfo.m_HeartBeatTeam))
            {
                m_HeartBeatMarkMap[markInfo.m_HeartBeatTeam] = markInfo;
            }
            else
            {
                m_HeartBeatMarkMap.Add(markInfo.m_HeartBeatTeam, markInfo);
            }
        }
        /// <summary>
        /// Returns null for a team with no recorded mark.
        /// </summary>
        public static HeartBeatMarkInfo GetHeartBeatMark(byte hbTeam)
        {
            HeartBeatMarkInfo hbMarkInfo = null;
            if (m_HeartBeatMarkMap.ContainsKey(hbTeam))
            {
                hbMarkInfo = m_HeartBeatMarkMap[hbTeam];
            }
            return hbMarkInfo;
        }
        /// <summary>
        /// Returns a new list of all team marks, sorted by HBMarkSort so the leading team comes
        /// first.
        /// </summary>
        public static List<HeartBeatMarkInfo> GetHeartBeatMarkList()
        {
            List<HeartBeatMarkInfo> markList = new List<HeartBeatMarkInfo>();
            foreach (KeyValuePair<byte, HeartBeatMarkInfo> markPair in m_HeartBeatMarkMap)
            {
                markList.Add(markPair.Value);
            }
            markList.Sort(HBMarkSort);
            return markList;
        }
        /// <summary>
        /// Sorts by higher m_HeartBeatMark first, then by higher m_HeartBeatTeamMark, then by lower
        /// team byte. For example, two teams at mark 300 with team marks 80 and 90 put the 90 team
        /// first.
        /// </summary>
        private static int HBMarkSort(HeartBeatMarkInfo x, HeartBeatMarkInfo y)
        {
            if (x.m_HeartBeatMark > y.m_HeartBeatMark)
            {
                return -1;
            }
            else if (x.m_HeartBeatMark < y.m_HeartBeatMark)
            {
                return 1;
            }
            else
            {
                if (x.m_HeartBeatTeamMark > y.m_HeartBeatTeamMark)
                {
                    return -1;
                }
                else if (x.m_HeartBeatTeamMark < y.m_HeartBeatTeamMark)
                {
                    return 1;
                }
                else
                {
                    if (x.m_HeartBeatTeam < y.m_HeartBeatTeam)
                    {
                        return -1;
                    }
                    else if (x.m_HeartBeatTeam > y.m_HeartBeatTeam)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }
        /// <summary>
        /// A team wins at once if any other team has no members left among the dancers. Otherwise
        /// the winner is the team at the top of the sorted marks; with no marks the result is
        /// false.
        /// </summary>
        public static bool IsHeartBeatWinner(byte hbTeam)
        {
            foreach (KeyValuePair<byte, HeartBeatTeamInfo> teamPair in m_HeartBeatTeamMap)
            {
                if (teamPair.Key != hbTeam)
                {
                    int playerCount = 0;
                    List<uint> teamMemberList = teamPair.Value.m_TeamMember;
                    for (int i = 0, j = teamMemberList.Count; i < j; ++i)
                    {
                        RoomPlayer playerInfo = GetPlayerInfoByID(RoleRoomType.Dancer, teamMemberList[i]);
                        if (playerInfo != null)
                        {
                            playerCount++;
                        }
                    }
                    // A team whose members have all left the dancer positions counts as absent,
                    // which hands the win to the team being asked about.
                    if (playerCount == 0) return true;
                }
            }
            List<HeartBeatMarkInfo> markList = RoomData.GetHeartBeatMarkList();
            if (markList.Count > 0 && markList[0] != null)
            {
                return (markList[0].m_HeartBeatTeam == hbTeam);
            }
            return false;
        }
        /// <summary>
        /// Rebuilds the team map, tags each dancer's record with its team, then assigns dance roles
        /// for teams 1 and 2.
        /// </summary>
        public static void SetHeartBeatTeamInfo(List<HeartBeatTeamInfo> teamInfo)
        {
            m_hasHeartBeatTeamInfo = true;
            m_HeartBeatTeamMap.Clear();
            for (int i = teamInfo.Count, j = 0; j < i; ++j)
            {
                HeartBeatTeamInfo teamData = teamInfo[j];
                if (teamData != null)
                {
                    List<uint> teamMemberList = teamData.m_TeamMember;
                    for (int m = teamMemberList.Count, n = 0; n < m; ++n)
                    {
                        RoomPlayer playerInfo = GetPlayerInfoByID(RoleRoomType.Dancer, teamMemberList[n]);
                        if (playerInfo != null)
                        {
                            playerInfo.HBTeam = (HeartBeatTeam)teamData.m_HeartBeatTeam;
                        }
                    }
                    // Dictionary.Add throws if the incoming list repeats a team byte, because the
                    // map was cleared only once above.
                    m_HeartBeatTeamMap.Add(teamData.m_HeartBeatTeam, teamData);
                }
                else
                {
                    Debug.LogError("RoomData SetHeartBeatTeamInfo failed.HeartBeatTeamInfo can not be null.");
                }
            }

            // Teams 1 and 2 are the only ones given dance roles below. Any other team byte only
            // affects HBTeam and the map.
            List<uint> redTeamRoleIDList = GetHeartBeatTeamMember(1);
            List<uint> blueTeamRoleIDList = GetHeartBeatTeamMember(2);
            List<bool> redTeamSex = new List<bool>();
            List<bool> blueTeamSex = new List<bool>();
            // Counts, per team, how many members have an avatar in dancer slots 0–3. The IsBoy
            // values collected are only used for that count.
            for (int i = 0; i < 4; i++)
            {
                PlayerBase pb = GetRoomPlayerByPos(i);
                if (pb != null)
                {
                    uint roleID = pb.RoleAttr.RoleID;
                    bool IsBoy = pb.RoleAttr.IsBoy;
                    if (redTeamRoleIDList.Contains(roleID))
                    {
                        redTeamSex.Add(IsBoy);
                    }
                    else if (blueTeamRoleIDList.Contains(roleID))
                    {
                        blueTeamSex.Add(IsBoy);
                    }
                    else
                    {
                        Debug.LogWarning("Player No Team");
                    }
                }
            }
            // With exactly two members present, the first ID in the team list gets DanceSexIsBoy
            // true and the second false, whatever their IsBoy values are.
            if (redTeamSex.Count != 0 && redTeamSex.Count == 2)
            {
                PlayerBase redTeamPlayer = GetRoomPlayerByID(redTeamRoleIDList[0]);
                redTeamPlayer.RoleAttr.DanceSexIsBoy = true;
                redTeamPlayer = GetRoomPlayerByID(redTeamRoleIDList[1]);
                redTeamPlayer.RoleAttr.DanceSexIsBoy = false;
            }
            if (blueTeamSex.Count != 0 && blueTeamSex.Count == 2)
            {
                PlayerBase blueTeamPlayer = GetRoomPlayerByID(blueTeamRoleIDList[0]);
                blueTeamPlayer.RoleAttr.DanceSexIsBoy = true;
                blueTeamPlayer = GetRoomPlayerByID(blueTeamRoleIDList[1]);
                blueTeamPlayer.RoleAttr.DanceSexIsBoy = false;
            }
        }
        /// <summary>
        /// Returns a new list of the team entries in dictionary enumeration order. It is not
        /// sorted.
        /// </summary>
        public static List<HeartBeatTeamInfo> GetHeartBeatTeamList()
        {
            List<HeartBeatTeamInfo> markList = new List<HeartBeatTeamInfo>();
            foreach (KeyValuePair<byte, HeartBeatTeamInfo> teamPair in m_HeartBeatTeamMap)
            {
                markList.Add(teamPair.Value);
            }
            return markList;
        }
        /// <summary>
        /// False for an unknown team. Otherwise this is the server's flag from the stored team
        /// entry.
        /// </summary>
        public static bool IsHeartBeatSelectEachOther(byte hbTeam)
        {
            if (m_HeartBeatTeamMap.ContainsKey(hbTeam))
            {
                return m_HeartBeatTeamMap[hbTeam].m_SelectEachOther;
            }
            return false;
        }
        /// <summary>
        /// Returns the stored member list itself for known teams, so changes to it affect the map.
        /// Unknown teams get a new empty list.
        /// </summary>
        public static List<uint> GetHeartBeatTeamMember(byte hbTeam)
        {
            if (m_HeartBeatTeamMap.ContainsKey(hbTeam))
            {
                return m_HeartBeatTeamMap[hbTeam].m_TeamMember;
            }
            return new List<uint>();
        }
        /// <summary>
        /// Stores the scene, song, mode, level, check key and stage bytes for the match about to be
        /// played. When the local player is host, it also sends the named events through
        /// UnityLogic.MobclickAgentEvent.
        /// </summary>
        public static void PrepareRoom(bool autoMatch, int scene, int song, SongMode mode, SongLevel level, string strCheckKey, byte[] byteStage, ushort nCountDown)
        {
            mPlaySceneID = scene;
            mPlaySongID = (ushort)song;
            mPlaySongMode = mode;
            mPlaySongLevel = level;
            mCheckKey = strCheckKey;
            m_byteStage = byteStage;
            // No events are sent when CommonFunc.IsiPhoneOfficial() is true, when the local player
            // is not host, or when UnityLogic is missing.
            if (!CommonFunc.IsiPhoneOfficial() && Me != null && Me.IsHost && CommonLogicData.UnityLogic != null)
            {
                if (autoMatch)
                {
                    CommonLogicData.UnityLogic.MobclickAgentEvent("AutoMatch");
                }
                else
                {
                    CommonLogicData.UnityLogic.MobclickAgentEvent("ActiveMatch");
                    CommonLogicData.UnityLogic.MobclickAgentEvent("ActiveMatchMode_" + mPlaySongMode.ToString()+"_"+mPlaySongLevel.ToString());
                    CommonLogicData.UnityLogic.MobclickAgentEvent("ActiveMatchScene_" + mPlaySceneID);
                    // This event uses the chosen song ID, not the play song ID set above.
                    CommonLogicData.UnityLogic.MobclickAgentEvent("ActiveMatchMusic_" + mChoosedSongID);
                    int dancerCount = DancerCount();
                    int audienceCount = AudienceCount();
                    CommonLogicData.UnityLogic.MobclickAgentEvent("ActiveMatchPlayer_" + dancerCount +"_"+ audienceCount);
                }
            }
        }
        /// <summary>
        /// Acts on dancer slots 0–3 only. Audience avatars keep their bubbles and emoji.
        /// </summary>
        public static void HidePlayerChatBubble()
        {
            for (int i = 0; i < 4; i++)
            {
                PlayerBase pb = GetRoomPlayerByPos(i);
                if (pb != null)
                {
                    pb.HideChatBubble();
                    pb.HidePlayerEmoji();
                }
            }
        }
        /// <summary>
        /// Hides and clears all eight curtain slots, including those whose manager is already null.
        /// </summary>
        public static void ReleaseCurtain()
        {
            PlayerSceneCurtainMgr curtainMgr = null;
            for (int i = 0; i < mCurtains.Length; i++)
            {
                curtainMgr = mCurtains[i];
                if (curtainMgr != null)
                {
                    curtainMgr.OnHide();
                }
                mCurtains[i] = null;
            }
        }
        public static void RoomStart()
        {
            mHasStart = true;
        }
        public static void RoomEnd()
        {
            mHasStart = false;
        }
        /// <summary>
        /// Clears the per-match state (quit and match flags, play song, marks, heartbeat and
        /// reward) and keeps the room identity, the players and their avatars, so the room can host
        /// another match.
        /// </summary>
        public static void ResetRoom()
        {
            //Valid
            mAlreadyInMatch = false;
            mAlreadyInEquip = false;
            mIsCreatingRoom = false;
            mAlreadyQuitType = RoomQuitType.None;
            //Play Scene
            mPlaySceneID = 0;
            mPlaySongID = 0;
            mPlaySongMode = SongMode.None;
            mPlaySongLevel = SongLevel.None;
            //Player
            for (int i = 0; i < mDancerList.Count; i++)
            {
                if(mDancerList[i] != null && mDancerList[i].mRoomPlayer != null )
                {
                    // Dancers lose their marks and download progress, while audience entries only
                    // have their progress reset.
                    mDancerList[i].mRoomPlayer.MarkInfo.ClearMark();
                    mDancerList[i].nProgress = 0;
                }
            }
            for (int i = 0; i < mAudienceList.Count; i++)
            {
                if(mAudienceList[i] != null && mAudienceList[i].mRoomPlayer != null )
                {
                    mAudienceList[i].nProgress = 0;
                }
            }
            //Game Play
            m_TeamMarkInfo.Clear();
            //HeartBeat
            m_HeartBeatTeamMap.Clear();
            m_HeartBeatMarkMap.Clear();
            //DanceEnd
            m_RoomEndReward = null;
        }
        /// <summary>
        /// Returns the record of a dancer with the given ID, or null. Audience members are not
        /// searched.
        /// </summary>
        public static RoomPlayer GetRoomDancerById(uint roleId)
        {
            for (int i = 0; i < mDancerList.Count; i++)
            {
                if (mDancerList[i] != null && mDancerList[i].mRoomPlayer != null &&
                    mDancerList[i].mRoomPlayer.RoleID == roleId)
                {
                    return mDancerList[i].mRoomPlayer;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns a new list of dancer records in list order, skipping entries without a record.
        /// </summary>
        public static List<RoomPlayer> GetRoomDancers()
        {
            List<RoomPlayer> roomDancerList = new List<RoomPlayer>();
            for (int i = 0, j = mDancerList.Count; i < j; i++)
            {
                RoomPlayerData playerData = mDancerList[i];
                if (playerData != null && playerData.mRoomPlayer != null)
                {
                    roomDancerList.Add(playerData.mRoomPlayer);
                }
            }
            return roomDancerList;
        }
        /// <summary>
        /// Clears all room fields, releases the music and curtains, empties the player lists and
        /// maps, then detaches or destroys every slot avatar and returns the main avatar to the
        /// origin.
        /// </summary>
        public static void DestroyRoom()
        {
            //Init
            mWaitRoomSceneId = 0;
            mRoomID = 0;
            mRoomName = string.Empty;
            mRoomColor = 0;
            mRoomPwd = string.Empty;
            mHasPwd = false;
            mIsHost = false;
            mHasStart = false;
            mAlreadyInMatch = false;
            mAlreadyInEquip = false;
            mIsCreatingRoom = false;
            mAlreadyQuitType = RoomQuitType.None;
            //Choose Scene
            mChoosedSceneID = 0;
            mChoosedSongID = 0;
            // Set directly to the random-song tip, since the chosen song ID is now 0.
            mChoosedSongName = SystemTips.GetTipsContent("Room_Random");
            mChoosedSongMode = SongMode.None;
            mChoosedSongLevel = SongLevel.None;
            //Play Scene
            mPlaySceneID = 0;
            mPlaySongID = 0;
            mPlaySongMode = SongMode.None;
            mPlaySongLevel = SongLevel.None;
            mPlayerSongBPM = 0f;
            m_PlayMusciInfo = null;
            //GamePlay
            m_DanceMode = RoomDanceMode.SINGLE;
            //Release
            RealeseMusic();
            //Release Curtain
            ReleaseCurtain();            
            //Player
            mMeInfo = null;
            // mMeInfo is cleared before the lists, so a later serialize must set it again.
            mDancerList.Clear();
            mAudienceList.Clear();
            //PlayerBase
            mCachePlayer.Clear();
            m_TeamMarkInfo.Clear();
            //HeartBeat
            m_HeartBeatTeamMap.Clear();
            m_HeartBeatMarkMap.Clear();
            //DanceEnd
            m_RoomEndReward = null;
            //Clear Player
            m_SelfRoomType = RoleRoomType.None;
            // The device and pose maps are set to null rather than emptied. The next Serialize
            // replaces them with the packet's maps.
            m_DeviceInviteType = null;
            m_MapUsingDevices = null;
            m_MapPosing = null;
            // Clearing the load list lets the slots of the next room build physics again.
            s_FinishedLoadRolePosList.Clear();
            // Unparents dancer-slot avatars before the slot array is emptied.
            for (int pos = 0; pos < 4; pos++)
            {
                PlayerBase player = GetRoomPlayerByPos(pos);
                if (player != null)
                {
                    player.transform.parent = null;
                }
            }
            for (int i = 0; i < mRoomPlayer.Length; i++)
            {
                if (mRoomPlayer[i] != null)
                {
                    PlayerBase otherPlayer = mRoomPlayer[i];
                    mRoomPlayer[i] = null;
                    
                    // Other players' avatars are destroyed asynchronously. The main avatar is
                    // removed from UnityLogic's children and kept, except in the LWStar PVE case
                    // below.
                    if (!CommonLogicData.IsMainPlayer(otherPlayer.RoleAttr.RoleID))
                    {
                        MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(otherPlayer));
                    }
                    else
                    {
                        CommonLogicData.UnityLogic.RemoveChild(otherPlayer);
                        // An LWStar PVE room that swapped in its own avatar for the local player
                        // restores the saved sMainPlayer as MainPlayer and destroys this avatar.
                        if (m_RoomType == CreateRoomType.LWStarPVERoom && !LWStarPromoteData.IsUsingMainPlayer)
                        {
                            if (LWStarPromoteData.sMainPlayer != null)
                            {
                                CommonLogicData.MainPlayer = LWStarPromoteData.sMainPlayer;
                            }
                            MainCoroutine.mainCoroutine.StartCoroutine(DestoryPlayerAsync(otherPlayer));
                        }
                        else
                        {
                            otherPlayer.PlayerMoveType = SystemManager.SysMgr.m_DefPlayerMoveType;
                            otherPlayer.RoleTitle.SetPlayerName(otherPlayer.RoleAttr.RoleName, CommonLogicData.IsMainPlayer(otherPlayer.RoleAttr.RoleID));
                            otherPlayer.HideChatBubble();
                            otherPlayer.HidePlayerEmoji();
                        }                        
                    }
                }
            }
            // Puts the main avatar back at the origin with no rotation, makes it visible and
            // releases its vehicle state for the yard scene.
            if (CommonLogicData.MainPlayer != null)
            {
                CommonLogicData.MainPlayer.IsToShow = true;
                CommonLogicData.MainPlayer.transform.position = Vector3.zero;
                VehicleData.QuitRoomUnloard();
                VehicleData.QuitRoom((byte)SceneMove.Yard);
                CommonLogicData.MainPlayer.transform.rotation = Quaternion.identity;
            }
        }
        /// <summary>
        /// Turns mChoosedSongID into mChoosedSongName. An ID of 0 gives the random-song tip, and an
        /// ID missing from the music table gives an empty name and logs an error.
        /// </summary>
        private static void _GenerateSongName()
        {
            if (mChoosedSongID == 0)
            {
                mChoosedSongName = SystemTips.GetTipsContent("Room_Random");
            }
            else
            {
                CMusicInfo mi = CMusicInfoManager.MusicDataMgr.GetMusicByID((ushort)mChoosedSongID);
                if (mi != null)
                {
                    mChoosedSongName = mi.m_strMusicName;
                }
                else
                {
                    mChoosedSongName = string.Empty;
                    Debug.LogError("Music not found~~, id: " + mChoosedSongID);
                }
            }
        }
        /// <summary>
        /// Updates VIP data on the player's record, searching dancers and then audience, and on its
        /// avatar if one exists.
        /// </summary>
        public static void RefreshVIPInfo(uint nRoleID, bool bIsVIP, ushort nVIPLevel)
        {
            RoomPlayer playerInfo = GetPlayerInfoByID(RoleRoomType.Dancer, nRoleID);
            if (playerInfo == null)
            {
                playerInfo = GetPlayerInfoByID(RoleRoomType.Audience, nRoleID);
            }
            if (playerInfo != null)
            {
                playerInfo.SetVIPInfo(bIsVIP, nVIPLevel);
            }
            PlayerBase player = GetRoomPlayerByID(nRoleID);
            if (player != null)
            {
                player.SetRoleAttrVIPInfo(bIsVIP, nVIPLevel);
            }
        }
        #endregion Event

        #region DanceMode
        /// <summary>
        /// Only stores the mode. SetAllPlayerTeamState applies it to the lights.
        /// </summary>
        public static void SetDanceMode(RoomDanceMode danceMode)
        {
            m_DanceMode = danceMode;
        }
        /// <summary>
        /// Lights each dancer's curtain in its team color in TEAM mode and with NONE otherwise. The
        /// second pass over positions 0–3 also turns empty positions to NONE.
        /// </summary>
        public static void SetAllPlayerTeamState()
        {
            for (int i = 0; i < mDancerList.Count; i++)
            { 
                RoomPlayerData roomPlayerData = mDancerList[i];
                if(roomPlayerData != null && roomPlayerData.mRoomPlayer != null)
                {
                    if (m_DanceMode == RoomDanceMode.TEAM)
                    {
                        SetLightCurtainState(roomPlayerData.mRoomPlayer.RolePos, roomPlayerData.mRoomPlayer.TeamColor);
                    }
                    else
                    {
                        SetLightCurtainState(roomPlayerData.mRoomPlayer.RolePos, RoomTeamColor.NONE);
                    }
                }
            }
            for (int i = 0; i < 4; i++)
            {
                RoomPlayerData roomPlayerData = GetDancerPlayerByPos(i);
                if (roomPlayerData != null && roomPlayerData.mRoomPlayer != null)
                {
                    if (m_DanceMode == RoomDanceMode.TEAM)
                    {
                        SetLightCurtainState(i, roomPlayerData.mRoomPlayer.TeamColor);
                    }
                    else
                    {
                        SetLightCurtainState(i, RoomTeamColor.NONE);
                    }
                }
                else
                {
                    SetLightCurtainState(i, RoomTeamColor.NONE);
                }
            }
        }
        /// <summary>
        /// Colors at or below NONE, or with a byte value of 3 or more, are ignored.
        /// </summary>
        public static void UpdateTeamScore(uint score, RoomTeamColor teamColor)
        {
            if (teamColor > RoomTeamColor.NONE && (byte)teamColor < m_TeamScore.Length)
            {
                m_TeamScore[(byte)teamColor] = score;
            }
        }
        /// <summary>
        /// Applies each entry through SetRoomPlayerTeamInfo, which only affects dancers currently
        /// present.
        /// </summary>
        public static void UpdateWholeRoomTeamInfo(List<RoleRoomTeamInfo> teamInfoList)
        {
            for (int i = 0; i < teamInfoList.Count; i++)
            {
                SetRoomPlayerTeamInfo(teamInfoList[i].m_nRoleID, (RoomTeamColor)teamInfoList[i].m_eRoomTeamColor);
            }
        }
        /// <summary>
        /// Only dancers at positions 0–3 are looked up. An unknown ID only writes a plain log line.
        /// </summary>
        public static void SetRoomPlayerTeamInfo(uint roleId, RoomTeamColor teamColor)
        {
            RoomPlayer playerInfo = GetPlayerInfoByID(RoleRoomType.Dancer, roleId);
            if (playerInfo != null)
            {
                playerInfo.SetTeamColor(teamColor);
                SetLightCurtainState(playerInfo.RolePos, playerInfo.TeamColor);
            }
            else
            {
                Debug.Log("SetRoomPlayerTeamInfo:" + roleId + "Is Not Exist");
            }
        }
        /// <summary>
        /// Does nothing when no room scene component is present.
        /// </summary>
        private static void SetLightCurtainState(int pos, RoomTeamColor teamColor)
        {
            IRoomScene roomScene = GetRoomScene();
            if (roomScene != null)
            {
                roomScene.SetLightCurtainState(pos, teamColor);
            }
        }
        /// <summary>
        /// Fairy rooms use the fairy scene. Normal rooms ask VIPRoomMgr for the waiting room's
        /// scene, falling back to the default room scene, and any other type uses the default.
        /// </summary>
        public static string RoomSceneName()
        {
            string sceneName = CommonDef.ROOMSCENENAME;
            if (RoomType == CreateRoomType.Fairy) 
            {
                sceneName = CommonDef.FAIRY_ROOM_SCENE;
            }
            else if (RoomType == CreateRoomType.Normal)
            {
                sceneName = PrideLor.Client.Data.StaticData.VIPRoomMgr.GetSceneNameById(mWaitRoomSceneId, sceneName);
            }
            return sceneName;
        }
        public static RoleRoomType SelfRoomType { get { return m_SelfRoomType; } }
        /// <summary>
        /// Adds up the marks of placed dancers (Place above 0) by team byte. The winner starts as
        /// RED and is replaced only by a strictly higher total, so a tie keeps the earlier color.
        /// </summary>
        public static bool IsWinnerTeam(RoomPlayer info)
        {
            uint[] teamMarks = new uint[3];
            for (int i = 0; i < 4; i++)
            {
                RoomPlayer playerInfo = GetPlayerInfoByPos(RoleRoomType.Dancer, i);
                if (playerInfo != null && playerInfo.MarkInfo.Place > 0)
                {
                    int teamIndex = (byte)playerInfo.TeamColor;
                    if (teamIndex < teamMarks.Length)
                    {
                        teamMarks[teamIndex] += playerInfo.MarkInfo.Mark;
                    }
                }
            }
            RoomTeamColor winColor = RoomTeamColor.RED;
            // Compares each index after RED against the current best. For example, totals of 900
            // for RED and 900 for the next index leave RED as the winner.
            for (int i = (byte)winColor + 1; i < teamMarks.Length; i++)
            {
                int winIndex = (byte)winColor;
                if (winIndex < teamMarks.Length && teamMarks[winIndex] < teamMarks[i])
                {
                    winColor = (RoomTeamColor)(byte)i;
                }
            }
            if (info.TeamColor == winColor)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Loads a BigMama room where the local player is a dancer and host in single mode. The
        /// lists are not cleared first, and there is no audience.
        /// </summary>
        public static void SerializeBigMamaRoom(BigMamaRoomInfo roomInfo)
        {
            mRoomID = 1;
            m_RoomType = CreateRoomType.BigMama;
            mChoosedSceneID = roomInfo.m_nSceneID;
            mChoosedSongID = roomInfo.m_nSongID;
            mChoosedSongMode = (SongMode)roomInfo.m_nMode;
            mChoosedSongLevel = (SongLevel)roomInfo.m_nLevel;
            _GenerateSongName();
            m_SelfRoomType = RoleRoomType.Dancer;
            mIsHost = true;
            m_DanceMode = RoomDanceMode.SINGLE;
            for (int i = 0; i < roomInfo.m_ListDancer.Count; i++)
            {
                RoomPlayerInfo playerInfo = roomInfo.m_ListDancer[i];
                RoomPlayer roomPlayer = new RoomPlayer();
                roomPlayer.Serialize(playerInfo);
                // New-player objects tied to each listed role are disabled as the room loads.
                if (playerInfo != null)
                {
                    List<NewPlayer> newPlayerList = CommonLogicData.UnityLogic.GetNewPlayByID(playerInfo.m_RoleId);
                    for (int j = 0; j < newPlayerList.Count; j++)
                    {
                        CommonLogicData.UnityLogic.DisableChild(newPlayerList[j], false);
                    }
                }
                // The boss record gets its mark preset from DanceGroupBigMamaData.m_nTargetScore.
                if (playerInfo.m_bIsBoss)
                {
                    roomPlayer.MarkInfo.SetBigMamaMark(DanceGroupBigMamaData.m_nTargetScore);
                }
                if (CommonLogicData.MainPlayerID > 0 && CommonLogicData.IsMainPlayer(roomPlayer.RoleID))
                {
                    mMeInfo = roomPlayer;
                }
                // Dancers outside positions 0–3 are not added and get no avatar.
                if (roomPlayer.RolePos < 4 && roomPlayer.RolePos >= 0 && roomPlayer.RolePos < mRoomPlayer.Length)
                {
                    AddDancer(roomPlayer.RoleID, roomPlayer);
                    if (roomPlayer == mMeInfo)
                    {
                        mRoomPlayer[roomPlayer.RolePos] = CommonLogicData.MainPlayer;
                    }
                    else if (CommonLogicData.UnityLogic != null)
                    {
                        mRoomPlayer[roomPlayer.RolePos] = CommonLogicData.UnityLogic.CreateRoleLogic(roomPlayer.GetBriefAttr(), true, playerInfo.m_ItemPacket, playerInfo.m_GenePacket);
                    }
                }
            }
        }
        /// <summary>
        /// Sets only the chosen song fields, the room type and the display name. Players, avatars
        /// and room identity are untouched.
        /// </summary>
        public static void SerializeRoom(int songId, SongMode songMode, SongLevel songLevel, CreateRoomType createRoomType)
        {
            mChoosedSongID = songId;
            mChoosedSongMode = songMode;
            mChoosedSongLevel = songLevel;
            m_RoomType = createRoomType;
            _GenerateSongName();
        }
        /// <summary>
        /// Loads an LWStar PVE room where the local player is a dancer and host in single mode. In
        /// a multi-match, the local player gets a newly created avatar that temporarily takes the
        /// place of MainPlayer.
        /// </summary>
        public static void SerializeLWStarPVERoom(LWStarPVERoomInfo roomInfo, bool isMultiMatch)
        {
            mRoomID = 1;
            m_RoomType = CreateRoomType.LWStarPVERoom;
            mChoosedSceneID = roomInfo.m_nSceneID;
            mChoosedSongID = roomInfo.m_nSongID;
            mChoosedSongMode = (SongMode)roomInfo.m_nMode;
            mChoosedSongLevel = (SongLevel)roomInfo.m_nLevel;
            _GenerateSongName();
            m_SelfRoomType = RoleRoomType.Dancer;
            mIsHost = true;
            m_DanceMode = RoomDanceMode.SINGLE;
            RoomPlayerInfo playerInfo = null;
            for (int i = 0; i < roomInfo.m_listDancer.Count; i++)
            {
                playerInfo = roomInfo.m_listDancer[i];
                RoomPlayer roomPlayer = new RoomPlayer();
                roomPlayer.Serialize(playerInfo);
                if (playerInfo.m_bIsBoss)
                {
                    roomPlayer.MarkInfo.SetLWStarMark(roomInfo.m_nOpponentScore);
                }
                if (CommonLogicData.MainPlayerID > 0 && CommonLogicData.IsMainPlayer(roomPlayer.RoleID))
                {
                    mMeInfo = roomPlayer;
                }
                if (roomPlayer.RolePos < 4 && roomPlayer.RolePos >= 0 && roomPlayer.RolePos < mRoomPlayer.Length)
                {
                    AddDancer(roomPlayer.RoleID, roomPlayer);
                    if (CommonLogicData.UnityLogic != null)
                    {
                        // Outside multi-match, the local player keeps the existing main avatar,
                        // like in other rooms.
                        if (!isMultiMatch && roomPlayer.RoleID == CommonLogicData.MainPlayerID)
                        {
                            mRoomPlayer[roomPlayer.RolePos] = CommonLogicData.MainPlayer;
                        }
                        else
                        {
                            mRoomPlayer[roomPlayer.RolePos] = CommonLogicData.UnityLogic.CreateRoleLogic(roomPlayer.GetBriefAttr(), true, playerInfo.m_ItemPacket, playerInfo.m_GenePacket);
                            // The original main avatar is saved in sMainPlayer before MainPlayer
                            // points to the new one. DestroyRoom restores it.
                            if (roomPlayer.RoleID == CommonLogicData.MainPlayerID)
                            {
                                LWStarPromoteData.sMainPlayer = CommonLogicData.MainPlayer;
                                CommonLogicData.MainPlayer = mRoomPlayer[roomPlayer.RolePos];
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Acts on dancer slots 0–3. Trails are switched off whatever the value of show.
        /// </summary>
        public static void ShowClothEffect(bool show)
        {
            for (int i = 0; i < 4; i++)
            {
                PlayerBase pb = GetRoomPlayerByPos(i);
                if (pb != null)
                {
                    pb.ShowClothEffect(show);
                    pb.ShowTrailEffect(false);
                }
            }
        }
        /// <summary>
        /// Returns null when there is no current scene behaviour or when its object has no
        /// IRoomScene component. Many callers use a null result to skip their scene work.
        /// </summary>
        private static IRoomScene GetRoomScene()
        {
            IRoomScene roomScene = null;
            if (CommonLogicData.CurrentSceneBehaviour != null)
            {
                roomScene = CommonLogicData.CurrentSceneBehaviour.gameObject.GetComponent<IRoomScene>();
            }
            return roomScene;
        }
        #endregion DanceMode

        #region Debug
        /// <summary>
        /// Draws one label per dancer with its role ID and download progress, in rows 30 pixels
        /// apart starting at y 10. GUI.Label only works when called from OnGUI.
        /// </summary>
        public static bool DebugLogProgress()
        {
            bool bLogprogress = true;
            int dancerCount = mDancerList.Count;
            for (int i = 0; i < dancerCount; ++i)
            {
                RoomPlayerData playerData = mDancerList[i];
                GUI.Label(new Rect(200, 10 + 30 * i, 300, 30), playerData.RoleID + "  " + playerData.nProgress);
            }
            return bLogprogress;
        }
        #endregion

        #region RoomPlayerData
        /// <summary>
        /// Set to Dancer by the BigMama and LWStar serializers and to None by DestroyRoom.
        /// </summary>
        private static RoleRoomType m_SelfRoomType = RoleRoomType.None;
        /// <summary>
        /// True only when every dancer and audience entry reports exactly 100. Empty lists count as
        /// finished.
        /// </summary>
        public static bool CheckIsAllDownLoadFinish()
        {
            int dancerCount = mDancerList.Count;
            for (int i = 0; i < dancerCount; ++i)
            {
                RoomPlayerData playerData = mDancerList[i];
                if (playerData.nProgress != 100)
                {
                    return false;
                }
            }
            int audienceCount = mAudienceList.Count;
            for (int i = 0; i < audienceCount; ++i)
            {
                RoomPlayerData playerData = mAudienceList[i];
                if (playerData.nProgress != 100)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Dancers are searched first, then the audience. Progress for an unknown role ID is only
        /// logged.
        /// </summary>
        public static void SetPlayerDownLoadProgress(uint nRoleID, byte nProgress)
        {
            RoomPlayerData playerData = GetDancerPlayerByID(nRoleID);
            if (playerData == null)
            {
                playerData = GetAudiencePlayerByID(nRoleID);
            }
            if (playerData != null)
            {
                playerData.nProgress = nProgress;
            }
            else
            {
                Debug.Log("RoomData SetPlayerDownLoadProgress, gtPlayerData is null. ID = " + nRoleID);
            }
        }
        /// <summary>
        /// 妖精之地
        /// </summary>
        public static bool IsFairyDance()
        {
            // True for Fairy rooms unless the play mode is HeartBeat, which is logged as an error
            // and returns false.
            if (RoomData.RoomType == CreateRoomType.Fairy)
            {
                if (RoomData.PlaySongMode != SongMode.HeartBeat)
                {
                    return true;
                }
                else
                {
                    Debug.LogError("RoomData.IsFairyDance. PlaySongMode can not be SongMode.HeartBeat");
                    return false;
                }
            }
            return false;
        }
        #endregion RoomPlayerData

        #region 互动动作
        /// <summary>
        /// The recommended interaction actions for the UI. SyncInteractRecommend rebuilds it and
        /// the getter below exposes it.
        /// </summary>
        private static List<CAmusementInteractionInfo> s_InteractActionList = new List<CAmusementInteractionInfo>();
        public static List<CAmusementInteractionInfo> InteractActionList { get { return s_InteractActionList; } }
        /// <summary>
        /// Rebuilds the recommended actions in order of use count, most used first. It tops them up
        /// from AmusementMgr when fewer than 10 resolve, passing the IDs already used.
        /// </summary>
        public static void SyncInteractRecommend(List<AmusementInteractActionInfo> dataList)
        {
            s_InteractActionList.Clear();
            List<byte> tempActionList = new List<byte>();
            CAmusementInteractionInfo interactInfo = null;
            // Sorts the caller's list in place, so the caller sees the new order afterwards.
            dataList.Sort((AmusementInteractActionInfo x, AmusementInteractActionInfo y) => { return y.m_nUseCount.CompareTo(x.m_nUseCount); });
            for (int i = 0; i < dataList.Count; i++)
            {
                tempActionList.Add(dataList[i].m_nActionId);
                interactInfo = PrideLor.Client.Data.StaticData.AmusementMgr.GetAmusementInteractInfoByID(dataList[i].m_nActionId);
                if (interactInfo != null)
                {
                    s_InteractActionList.Add(interactInfo);
                }
            }
            // Counts only actions that resolved to static info. IDs with no info still go into the
            // excluded list passed to AmusementMgr.
            int curNum = s_InteractActionList.Count;
            if (curNum < 10)
            {
                List<CAmusementInteractionInfo> randomList = PrideLor.Client.Data.StaticData.AmusementMgr.GetAmusementInteractInfoList(tempActionList);
                if (randomList != null)
                {
                    s_InteractActionList.AddRange(randomList);
                }
            }
        }
        /// <summary>
        /// Plays a pose on a room player's avatar and records the pose ID. A repeat of the current
        /// pose is ignored, and so are avatars without a style or that are riding a vehicle.
        /// </summary>
        public static void DoActionPose(uint roleID, int aniID)
        {
            RoomPlayerData gtPlayerData = GetPlayerByID(roleID);
            if (gtPlayerData != null)
            {
                RoomPlayer state = gtPlayerData.mRoomPlayer;
                if (state != null)
                {
                    if (state.m_PoseAniID != aniID)
                    {
                        PlayerBase gtPlayer = GetRoomPlayerByID(roleID);
                        if (gtPlayer != null && gtPlayer.RoleStyle != null && !gtPlayer.RoleStyle.HasVehicle)
                        {
                            PoseInfo poseInfo = PrideLor.Client.Data.StaticData.PoseMgr.GetPoseByID((byte)aniID, CommonLogic.GetPlayerSexType(gtPlayer));
                            if (poseInfo != null)
                            {
                                string strAniName = poseInfo.StrAniName;
                                gtPlayer.SendMessage("PlayActionAnimation", strAniName, SendMessageOptions.DontRequireReceiver);
                            }
                            // The pose ID is recorded even when PoseMgr has no pose for it. In
                            // that case no animation is played.
                            state.m_PoseAniID = aniID;
                            if (roleID == Me.RoleID)
                            {
                                Me.m_PoseAniID = aniID;
                            }
                        }
                    }
                }
            }
        }

        //记录某个物品正在被哪些人使用
        public static Dictionary<int, List<uint>> m_SceneItemState = new Dictionary<int, List<uint>>();
        /// <summary>
        /// Adds the role to the item's user list and creates the list on first use. The same role
        /// is never added twice to one item.
        /// </summary>
        public static void RecordItemUseState(uint roleID, int itemIndex)
        {
            if (!m_SceneItemState.ContainsKey(itemIndex))
            {
                List<uint> roleList = new List<uint>();
                roleList.Add(roleID);
                m_SceneItemState.Add(itemIndex, roleList);
            }
            else if (!m_SceneItemState[itemIndex].Contains(roleID))
            {
                m_SceneItemState[itemIndex].Add(roleID);
            }
        }
        /// <summary>
        /// Removes the role from the first item list that contains it, then stops. A role is
        /// expected to be on at most one item.
        /// </summary>
        public static void RemoveItemUseState(uint roleID)
        {
            foreach (KeyValuePair<int, List<uint>> pair in m_SceneItemState)
            {
                if (pair.Value.Contains(roleID))
                {
                    pair.Value.Remove(roleID);
                    break;
                }
            }
        }
        /// <summary>
        /// Starts a scene-item behaviour for a player and records the item index. A repeat of the
        /// current item is ignored.
        /// </summary>
        public static void DoActionUseItem(uint roleID, int itemIndex, byte relationType, float duration, bool isInviter)
        {
            RoomPlayerData gtPlayerData = GetPlayerByID(roleID);
            if (gtPlayerData != null)
            {
                RoomPlayer state = gtPlayerData.mRoomPlayer;
                if (state != null)
                {
                    if (state.m_ItemIndex != itemIndex)
                    {
                        //邀请者和响应者
                        state.m_IsInviter = isInviter;

                        PlayerBase gtPlayer = GetRoomPlayerByID(roleID);
                        SceneBehaviourBase gtBehaviour = CommonLogicData.CurrentSceneBehaviour;
                        if (gtBehaviour != null)
                        {
                            ISceneItem gtSceneItem = gtBehaviour.GetSceneObjByIndex(itemIndex);
                            if (gtPlayer != null && gtSceneItem != null)
                            {
                                if (gtPlayer.MovementMotor != null)
                                {
                                    // Movement is stopped before the behaviour starts, so the
                                    // avatar does not keep walking while it uses the item.
                                    gtPlayer.MovementMotor.movementDirection = Vector3.zero;
                                }
                                SceneBehaviourParam param = new SceneBehaviourParam();
                                param.m_Player = gtPlayer;
                                param.m_SceneItem = gtSceneItem;
                                param.m_PartnerType = relationType;
                                param.m_Duration = duration;
                                gtBehaviour.SendMessage("DoBehaviour", param, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                        // The index is recorded even when the avatar or scene item was not found,
                        // so a later StopActionUseItem still knows which item to release.
                        state.m_ItemIndex = itemIndex;
                        if (Me != null && roleID == Me.RoleID)
                        {
                            Me.m_ItemIndex = itemIndex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stops any pose animation on the avatar and clears the pose ID on the record, and on Me
        /// when the ID is the local player's.
        /// </summary>
        public static void StopActionPose(uint roleID)
        {
            RoomPlayerData gtPlayerData = GetPlayerByID(roleID);
            if (gtPlayerData != null)
            {
                RoomPlayer state = gtPlayerData.mRoomPlayer;
                if (state != null)
                {
                    PlayerBase gtPlayer = GetRoomPlayerByID(roleID);
                    if (gtPlayer != null)
                    {
                        gtPlayer.SendMessage("StopActionAnimation", SendMessageOptions.DontRequireReceiver);
                    }
                    state.m_PoseAniID = 0;
                    if (roleID == Me.RoleID)
                    {
                        Me.m_PoseAniID = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the player's item. The first other user still on that item becomes the inviter,
        /// then the scene behaviour is stopped and the index cleared.
        /// </summary>
        public static void StopActionUseItem(uint roleID)
        {
            RoomPlayerData gtPlayerData = GetPlayerByID(roleID);
            if (gtPlayerData != null)
            {
                RoomPlayer state = gtPlayerData.mRoomPlayer;
                if (state != null)
                {
                    //是否有同时使用同一个道具的人
                    List<uint> listOtherOnItem = GetOtherPlayerOnItem(state.m_ItemIndex, roleID);
                    // Only the first remaining user is promoted, in the order RecordItemUseState
                    // added them.
                    if (listOtherOnItem.Count > 0)
                    {
                        RoomPlayerData rpd = GetPlayerByID(listOtherOnItem[0]);
                        if (rpd != null)
                        {
                            RoomPlayer rp = rpd.mRoomPlayer;
                            if (rp != null)
                            {
                                rp.m_IsInviter = true;
                            }
                        }
                    }

                    PlayerBase gtPlayer = GetRoomPlayerByID(roleID);
                    SceneBehaviourBase gtBehaviour = CommonLogicData.CurrentSceneBehaviour;
                    if (gtBehaviour != null)
                    {
                        ISceneItem gtSceneItem = gtBehaviour.GetSceneObjByIndex(state.m_ItemIndex);
                        if (null != gtPlayer && null != gtSceneItem)
                        {
                            SceneBehaviourParam param = new SceneBehaviourParam();
                            param.m_Player = gtPlayer;
                            param.m_SceneItem = gtSceneItem;
                            gtBehaviour.SendMessage("StopBehaviour", param, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                    state.m_ItemIndex = 0;
                    if (Me != null && roleID == Me.RoleID)
                    {
                        Me.m_ItemIndex = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Returns a new list of the other roles on the item. It is empty for an unknown item or a
        /// sole user.
        /// </summary>
        public static List<uint> GetOtherPlayerOnItem(int itemIndex, uint roleID)
        {
            List<uint> RolelistOnItem = new List<uint>();
            if (m_SceneItemState.ContainsKey(itemIndex))
            {
                List<uint> listOnItemPlayer = m_SceneItemState[itemIndex];
                for (int i = listOnItemPlayer.Count, j = 0; j < i; ++j)
                {
                    uint listOnItemPlayerRoleID = listOnItemPlayer[j];
                    if (listOnItemPlayerRoleID != roleID)
                    {
                        RolelistOnItem.Add(listOnItemPlayerRoleID);
                    }
                }
            }
            return RolelistOnItem;
        }

        /// <summary>
        /// Maps a scene item index to its invite type. Serialize replaces this map with the
        /// packet's map, and SetAllDeviceInviteType applies it and sets it to null.
        /// </summary>
        private static Dictionary<byte, byte> m_DeviceInviteType = new Dictionary<byte, byte>();
        /// <summary>
        /// Maps a role ID to the item index that role is using, as received with the room.
        /// DoAllAction replays and then drops it.
        /// </summary>
        private static Dictionary<uint, byte> m_MapUsingDevices = new Dictionary<uint,byte>();//道具使用动作记录
        /// <summary>
        /// Maps a role ID to its pose ID, as received with the room. DoAllAction replays and then
        /// drops it.
        /// </summary>
        private static Dictionary<uint, byte> m_MapPosing= new Dictionary<uint, byte>();//POSE动作记录
        /// <summary>
        /// Slots whose physics build has started. It stops a slot from being built twice and is
        /// renamed or cleared as players move or leave.
        /// </summary>
        private static List<int> s_FinishedLoadRolePosList = new List<int>();
        /// <summary>
        /// Applies the stored invite types to scene items once. When there is no scene behaviour
        /// yet, the map is kept so a later call can apply it.
        /// </summary>
        public static void SetAllDeviceInviteType()
        {
            SceneBehaviourBase gtSceneBehaviour = CommonLogicData.CurrentSceneBehaviour;
            if (gtSceneBehaviour != null)
            {
                if (m_DeviceInviteType != null)
                {
                    foreach (KeyValuePair<byte, byte> pair in m_DeviceInviteType)
                    {
                        ISceneItem gtSceneItem = gtSceneBehaviour.GetSceneObjByIndex(pair.Key);
                        if (gtSceneItem != null)
                        {
                            gtSceneItem.InviteType = pair.Value;
                        }
                    }
                    m_DeviceInviteType = null;
                }
            }
            else
            {
                Debug.Log("RoomData.SetAllDeviceInviteType sceneBehaviour can not be null");
            }
        }

        /// <summary>
        /// Replays the item use and poses delivered with the room packet, each map only once, then
        /// stops any pose on the local player. Item users are recorded before their behaviour
        /// starts so that item sharing is already known.
        /// </summary>
        public static void DoAllAction()
        {
            //使用道具
            if (m_MapUsingDevices != null)
            {
                foreach (uint key in m_MapUsingDevices.Keys)
                {
                    RecordItemUseState(key, m_MapUsingDevices[key]);
                    // Replayed uses pass relation 0, duration 0 and no inviter flag, since the
                    // packet carries only the item index.
                    DoActionUseItem(key, m_MapUsingDevices[key], 0, 0, false);
                }
                m_MapUsingDevices = null;
            }

            //舞台动作
            if (m_MapPosing != null)
            {
                foreach (uint key in m_MapPosing.Keys)
                {
                    DoActionPose(key, m_MapPosing[key]);
                }
                m_MapPosing = null;
            }
            //清理自己的默认姿势
            StopActionPose(CommonLogicData.MainPlayerID);
        }
        #endregion 互动动作
    }
}

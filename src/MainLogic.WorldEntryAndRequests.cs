/*
 * Handles server move and move-type notices, runs the staged coroutine that brings the main role
 * into the world, and offers static helpers for dance group invites, friends, blacklist, info
 * cards and recharge. For move notices, the scene id picks which scene registry is asked for the
 * player. _SyncExtraData stores the "playerInfo" buffer in m_NetReadBuffer; _EnterTheWorld passes
 * it to title parsing and then clears it. The coroutines step nested IEnumerators with MoveNext
 * and yield null once per step, so each sub-step takes at least one frame and finishes before the
 * next one starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Music;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.MsgBox;
using Scene = PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Title;
using PrideLor.Client.Logic.Visitor;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Pose;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.StarMentor;
using PrideLor.Client.Network.StarMentor;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Logic.AntiAddictionTip;

public partial class MainLogic : NetMonoBehaviour
{
    #region handle net message

    /// <summary>
    /// Messages that are not GameMsg_S2C_PlayerMoveTo are ignored. For a known scene the role's
    /// stored position is updated, and then that player's motor is steered.
    /// </summary>
    private void OnPlayerMoveResult(GameMsgBase baseMsg)
    {
        GameMsg_S2C_PlayerMoveTo msg = baseMsg as GameMsg_S2C_PlayerMoveTo;
        if (msg != null)
        {
            // The scene id decides which registry holds the role. Any scene kind not tested below
            // leaves player null, so nothing moves.
            SceneMove sm = (SceneMove)msg.m_nSceneID;
            PlayerBase player = null;
            if (sm == SceneMove.WeddingOut)
            {
                player = MyWeddingRoomData.GetWeddingPlayerById(msg.m_nRoleID);
                player.RoleAttr.RolePosition = new Vector3(msg.m_fPosX, msg.m_fPosY, msg.m_fPosZ);
            }
            else if (sm == SceneMove.Amusement || sm == SceneMove.TShowBackroom)
            {
                // For Amusement and TShowBackroom the player comes straight from AmusementData; no
                // RolePosition is set in this method for those scenes.
                player = AmusementData.OnPlayerMoveResult(msg);
            }
            else if (sm == SceneMove.CeremonyOut)
            {
                // A ceremony player is only looked up and moved when a guest record for the role
                // exists.
                CeremonyPlayerShowInfo info = DanceGroupCeremonyData.GetCeremonyGuestById(msg.m_nRoleID);
                if (info != null)
                {
                    player = DanceGroupCeremonyData.GetCeremonyPlayerById(msg.m_nRoleID);
                    if (player != null)
                    {
                        player.RoleAttr.RolePosition = new Vector3(msg.m_fPosX, msg.m_fPosY, msg.m_fPosZ);
                    }
                }
            }
            else if (sm == SceneMove.CommonRoom || sm == SceneMove.MagicClamp || sm == SceneMove.Fairyland)
            {
                player = RoomData.GetRoomPlayerByID(msg.m_nRoleID);
                if (player != null && player.RoleAttr != null)
                {
                    player.RoleAttr.RolePosition = new Vector3(msg.m_fPosX, msg.m_fPosY, msg.m_fPosZ);
                }

                // The room's stored position is only overwritten while the player has no pose
                // animation and no item (both 0). For example, with m_PoseAniID = 3 the stored
                // coordinates keep their old values, while the live RolePosition above is still
                // updated.
                RoomPlayerData info = RoomData.GetPlayerByID(msg.m_nRoleID);
                if (info != null && info.mRoomPlayer != null && info.mRoomPlayer.m_PoseAniID == 0 && info.mRoomPlayer.m_ItemIndex == 0)
                {
                    info.mRoomPlayer.m_fPosX = msg.m_fPosX;
                    info.mRoomPlayer.m_fPosY = msg.m_fPosY;
                    info.mRoomPlayer.m_fPosZ = msg.m_fPosZ;
                }
            }

            if (player != null)
            {
                if (player.MovementMotor != null)
                {
                    // A zero direction means the player stopped, so the transform snaps to the
                    // server position. For example, direction (1, 0) only sets movementDirection
                    // to (1, 0, 0) and leaves the position to the motor.
                    if (msg.m_fDirectionX == 0 && msg.m_fDirectionZ == 0)
                    {
                        player.cachedTransform.position = new Vector3(msg.m_fPosX, msg.m_fPosY, msg.m_fPosZ);
                    }
                    // Y is forced to 0, so the motor only steers in the horizontal plane.
                    player.MovementMotor.movementDirection = new Vector3(msg.m_fDirectionX, 0, msg.m_fDirectionZ);
                }
            }
        }
    }

    /// <summary>
    /// Finds the player named by the message for the given scene, stores the new move type and asks
    /// the role style to change the movement animation.
    /// </summary>
    private void OnPlayerMoveTypeResult(GameMsgBase baseMsg)
    {
        GameMsg_S2C_PlayerMoveType msg = baseMsg as GameMsg_S2C_PlayerMoveType;
        if (msg != null)
        {
            SceneMove sm = (SceneMove)msg.m_nSceneID;
            PlayerBase player = null;
            if (sm == SceneMove.WeddingOut)
            {
                player = MyWeddingRoomData.GetWeddingPlayerById(msg.m_nRoleID);
            }
            else if (sm == SceneMove.Amusement)
            {
                AmusementPlayer amusementGuest = AmusementData.GetAmusementGuestById(msg.m_nRoleID);
                // An amusement guest who is using an item or playing a pose keeps the current
                // animation, because player stays null here.
                if (amusementGuest != null && amusementGuest.m_ItemIndex == 0 && amusementGuest.m_PoseAniID == 0)
                {
                    player = AmusementData.GetAmusementPlayerById(msg.m_nRoleID);
                }
            }
            else if (sm == SceneMove.CommonRoom || sm == SceneMove.MagicClamp || sm == SceneMove.Fairyland)
            {
                player = RoomData.GetRoomPlayerByID(msg.m_nRoleID);
            }
            else if (sm == SceneMove.CeremonyOut)
            {
                player = DanceGroupCeremonyData.GetCeremonyPlayerById(msg.m_nRoleID);
            }
            else if (sm == SceneMove.BigMama)
            {
                // BigMama always applies to the main player, whatever m_nRoleID holds.
                player = CommonLogicData.MainPlayer;
            }
            if (player != null && player.RoleStyle != null)
            {
                player.PlayerMoveType = (PlayerMoveType)msg.m_nMoveType;
                player.RoleStyle.ChangeMoveAnimation();
            }
            else if(sm != SceneMove.CeremonyOut)
            {
                Debug.LogWarning("Update move type failed.Player can not be null.");
            }
        }
    }
    #endregion

    #region enter the world

    /// <summary>
    /// Each named buffer in the create-role message feeds one client subsystem. These loads do not
    /// depend on each other, except that the pose data and the later title parsing share the same
    /// "playerInfo" buffer.
    /// </summary>
    private void _SyncExtraData(GameMsg_S2C_CreateRoleSuc msgCreateRole)
    {
        CMusicInfoManager.MusicDataMgr.LoadBoard(msgCreateRole.GetPacketBuffer("MusicBoard"));
        MediaPlayerData.SerializeMedia(msgCreateRole.GetPacketBuffer("BGM"));
        SystemManager.SysMgr.LoadSystemSetInfo(msgCreateRole.GetPacketBuffer("SystemSetting"));
        CMallCommendData.SerializeData(msgCreateRole.GetPacketBuffer("MallDataMgr"));
        CoupleData.SerializeCoupleData(msgCreateRole.GetPacketBuffer("Couple"));
        VIPData.Instance.LoadVIPData(msgCreateRole.GetPacketBuffer("VIP"));

        FestivalData.SerializeFesticalData(msgCreateRole.GetPacketBuffer("AllActivitiesConfig"));
        MsgBoxData.SerializeMsgBoxData(msgCreateRole.GetPacketBuffer("Notification"));

        // The buffer is kept in a field and not only passed on, because _EnterTheWorld reads it
        // again for titles after the main player exists.
        m_NetReadBuffer = msgCreateRole.GetPacketBuffer("playerInfo");
        PoseData.SerializePoseData(m_NetReadBuffer);

        ClothAttributeData.SerializeData(msgCreateRole.GetPacketBuffer("DanceGroup"));
        // ObjectPositionData is reset here without any server buffer.
        ObjectPositionData.InitObjectPosition();

        StarMentorData.SerializeData(new CStarMentorConfig(msgCreateRole.GetPacketBuffer("starmentor")));
    }

    /// <summary>
    /// Ten logged steps: create the logic player, show the switching overlay, load client
    /// resources, wait for five pieces of server data, load items, build the physics player, report
    /// to the platform, change scene, then log in to voice and login services. Each step logs the
    /// time since the previous step.
    /// </summary>
    private IEnumerator _EnterTheWorld(GameMsg_S2C_CreateRoleSuc msg)
    {
        float logTime2 = Time.realtimeSinceStartup;
        Debug.Log("CreateRoleSuc step 2: start enter the world.");

        LoadingMgr.ShowLoading(false);

        // The flag is read and reset before the first yield. Both platform calls below that depend
        // on it see the value captured here, and any later entry starts from false.
        bool unCreateRole = MainLogic.UnCreateRoleFlag;
        MainLogic.UnCreateRoleFlag = false;
        PlayerBase gtNewPlayer = PlayerManager.CreateMainPlayerLogic(msg);

        // Titles are parsed from the "playerInfo" buffer kept by _SyncExtraData, and the field is
        // then dropped. It stays set if no player was created.
        if (gtNewPlayer != null)
        {
            PrideLor.Client.Logic.Title.TitleData.SeriaLizeTitle(m_NetReadBuffer);
            m_NetReadBuffer = null;
        }
        if (gtNewPlayer != null && gtNewPlayer.RoleAttr != null)
        {
            // Analytics failures are only logged as warnings, so they cannot stop the coroutine
            // before the overlay is shown.
            try
            {
                if (unCreateRole == true)
                {
                    PCommonLogic.CallPlatformMethod("AnalysisCreateRoleSuccess", new string[] { gtNewPlayer.RoleAttr.RoleID.ToString() });
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogWarning("analysis data error," + ex);
            }
        }

        IEnumerator itor = SwitchingControl.ShowSwitching(true, 110);
        while (itor.MoveNext())
        {
            yield return null;
        }

        float logTime3 = Time.realtimeSinceStartup;
        Debug.Log("CreateRoleSuc step 3: end create logic main player. Time scale=" + (logTime3 - logTime2));

        itor = ClientResourcesMgr.LoadClientResource();
        while (itor.MoveNext()) yield return null;
        // Room and stage animations are cleared once resources are loaded.
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();

        float logTime4 = Time.realtimeSinceStartup;
        Debug.Log("CreateRoleSuc step 4: end load client resource. Time scale=" + (logTime4 - logTime3));

        // Each flag is set by another message handler. There is no time limit: the loop yields
        // every frame until all five are true.
        while (FriendData.m_hasRecBlackData == false
                || MallGoodsData.IsGoodsLoaded == false
                || hasRecMyDanceGroupData == false
                || RoleData.m_HasRecPlayerItemData == false
                || NewGuideData.HasGetNewGuideRes == false)
        {
            yield return null;
        }

        // All three of player, RoleAttr and RoleItem must exist. Otherwise the world is not
        // entered and only the overlay is hidden below.
        if (gtNewPlayer != null && gtNewPlayer.RoleAttr != null && gtNewPlayer.RoleItem != null)
        {
            float logTime5 = Time.realtimeSinceStartup;
            Debug.Log("CreateRoleSuc step 5: end wait black data, mall data, my dance group data and player item data. Time scale=" + (logTime5 - logTime4));

            // Items are read from the buffer cached in RoleData; the wait above ensures that
            // buffer has arrived.
            gtNewPlayer.RoleItem.SerializeItem(RoleData.m_ItemNetBuffer);
            float logTime6 = Time.realtimeSinceStartup;
            Debug.Log("CreateRoleSuc step 6: end serialize player item. Time scale=" + (logTime6 - logTime5));

            itor = gtNewPlayer.CreateMainPlayerPhysics(PlayerStyleType.World);
            while (itor.MoveNext()) yield return null;

            float logTime7 = Time.realtimeSinceStartup;
            Debug.Log("CreateRoleSuc step 7: end create physics main player. Time scale=" + (logTime7 - logTime6));

            // Money, group and VIP level are passed to the platform as empty strings.
            string money = string.Empty;
            string _group = string.Empty;
            string vipLevel = string.Empty;
            string tempServerName = string.Empty;
            string tempRoleID = string.Empty;
            string tempRoleName = string.Empty;
            string tempRoleLevel = string.Empty;
            string tempRoleCreateTime = string.Empty;
            tempServerName = ThirdData.m_ServerName;
            tempRoleID = gtNewPlayer.RoleAttr.RoleID.ToString();
            tempRoleName = gtNewPlayer.RoleAttr.RoleName;
            tempRoleLevel = gtNewPlayer.RoleAttr.Level.ToString();
            tempRoleCreateTime = gtNewPlayer.RoleAttr.RoleCreateTime.ToString();
            // Platform errors are logged, and the coroutine still goes on to change scene.
            try
            {
                PUserLogic.SetPlatformUserInfo(msg.m_strPayment, tempServerName, tempRoleID, tempRoleName, tempRoleLevel, money, _group, vipLevel, tempRoleCreateTime);

                if (unCreateRole == true)
                {
                    PCommonLogic.CallPlatformMethod("createRoleSuccess", new string[] { tempRoleName });
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError("Enter world platform SetPlatformUserInfo error, " + ex);
            }
            float logTime8 = Time.realtimeSinceStartup;
            Debug.Log("CreateRoleSuc step 8: end set platform payment string. Time scale=" + (logTime8 - logTime7));

            itor = ChangeScene(gtNewPlayer);
            while (itor.MoveNext()) yield return null;

            float logTime9 = Time.realtimeSinceStartup;
            Debug.Log("CreateRoleSuc step 9: end change scene." + (logTime9 - logTime8));

            // Voice login, login notice and the anti-addiction message are only sent once the
            // scene change has finished.
            PSpeechLogic.VoiceLogin(gtNewPlayer.RoleAttr.RoleID.ToString());
            PLoginLogic.DidLogin(gtNewPlayer.RoleAttr.RoleID);
            PCommonLogic.SendAntiAddictionMessage(OnAntiAddictionCallBack);
        }
        else
        {
            Debug.Log("MainLogic _EnterTheWorld, NewPlayer can not be null.");
        }
        // The overlay is hidden on both paths, including when player creation failed.
        SwitchingControl.HideSwitching();

        float logTime10 = Time.realtimeSinceStartup;
        Debug.Log("CreateRoleSuc step 10: end enter the world. Time scale=" + (logTime10 - logTime2));
        // Set even when the world was not entered because the player was missing.
        AntiAddictionData.HasEnterWorld = true;
    }
    #endregion

    /// <summary>
    /// Sets the room flags at once, waits half a second, then stops downloads and music. It then
    /// shows the stage loading screen, waits for any room creation to end, clears room visuals and
    /// all UI, and loads the match from stageInfo.
    /// </summary>
    private IEnumerator RoomToMatch(byte[] stageInfo)
    {
        RoomData.HasInMatch = true;
        RoomData.HasInEquip = false;

        yield return new WaitForSeconds(0.5f);
        WWWDownLoader.StopAll();
        IEnumerator itor = null;
        
        MediaPlayerMgr.StopMusic();
        itor = LoadingStageMgr.Instance.ShowLoadingStage();       
        

        while (itor.MoveNext())
            yield return null;

        // Waits until room creation ends, so the room is not torn down while it is still being
        // built.
        while (RoomData.IsCreatingRoom)
        {
            yield return null;
        }
        RoomData.HidePlayerChatBubble();
        RoomData.ReleaseCurtain(); // 释放课室窗帘窗帘
      
        // All UI is destroyed before UIMgr.LoadMatch runs.
        itor = UIMgr.DestoryAllUIAsync();
        while (itor.MoveNext())
            yield return null;

        LoadingMgr.RequestProgressMsg(10);
        itor = UIMgr.LoadMatch(stageInfo);

        while (itor.MoveNext())
            yield return null;
        
        LoadingStageMgr.Instance.OnDestroyUI();
    }

    /// <summary>
    /// A null player leaves the scene unchanged.
    /// </summary>
    private IEnumerator ChangeScene(PlayerBase gtMainPlayer)
    {
        if (gtMainPlayer != null)
        {
            IEnumerator itor = null;
            bool bIsSelectCloths = false;
            // While the new-player guide has not finished and stands at SelectCloths, the novice
            // teaching scene is entered instead of the world.
            if (NewGuideData.m_GuideStepComplete == false && NewGuideData.m_NewGuideStep == NewGuideStep.SelectCloths)
            {
                bIsSelectCloths = true;
            }

            if (bIsSelectCloths == false)
            {
                itor = EnterToWorld();
            }
            else
            {
                itor = Scene.SceneSwitchMgr.SwitchToScence(new Scene.NoviceTeachSwitch());
            }

            while (itor.MoveNext())
                yield return null;
        }
    }

    /// <summary>
    /// Loads "world_modify", attaches a WorldScene to the current scene behaviour and sends it
    /// PlayerEnterScene. It then shows the world UI, or first a reward error tip.
    /// </summary>
    private IEnumerator EnterToWorld()
    {
        IEnumerator itor = SceneLoader.LoadStageScene("world_modify");
        while (itor.MoveNext())
            yield return null;

        if (CSceneBehaviour.Current != null)
        {
            WorldScene enterWorldScene = CSceneBehaviour.Current.gameObject.AddComponent<WorldScene>();
            CSceneBehaviour.Current.CurScene = enterWorldScene;
            enterWorldScene.gameObject.SendMessage("PlayerEnterScene", true);
        }

        // A pending visitor reward with a non-zero result shows an error tip, and ShowUIWorld runs
        // as the tip's callback instead of the world UI being shown here. For example, ResultType
        // 2 looks up the key "VistiorTips_RewardError_2".
        if (VisitorRewardData.NeedShowReward && VisitorRewardData.ResultType != 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("VistiorTips_RewardError_" + VisitorRewardData.ResultType.ToString()), ShowUIWorld);
        }
        else
        {
            UIMgr.SetMainUI(UIFlag.ui_world);
            itor = UIMgr.ShowUIAsync(UIFlag.ui_world, null);
            while (itor.MoveNext())
                yield return null;
        }
    }

    /// <summary>
    /// Wraps the three-argument overload. It passes a BackToWorldData whose m_strTips holds the
    /// visitor reward error text when such an error is pending, and stays at its default otherwise.
    /// </summary>
    public static IEnumerator SwitchToGuide(SongMode mode, bool showFlag)
    {
        BackToWorldData dataBTW = new BackToWorldData();
        if (VisitorRewardData.NeedShowReward && VisitorRewardData.ResultType != 0)
        {
            dataBTW.m_strTips = SystemTips.GetTipsContent("VistiorTips_RewardError_" + VisitorRewardData.ResultType.ToString());
        }
        IEnumerator itor = SwitchToGuide(mode, showFlag, dataBTW);
        while (itor.MoveNext())
            yield return null;
    }

    /// <summary>
    /// Builds the guide for the song mode; if the factory returns null, nothing happens. With
    /// showFlag set, all UI is destroyed and the switching overlay covers the load, then the
    /// overlay is hidden at the end.
    /// </summary>
    public static IEnumerator SwitchToGuide(SongMode mode, bool showFlag, object exData)
    {
        ModeGuideBase modeGuide = ModeGuideFactory.Create(mode);
        if (modeGuide != null)
        {
            if (modeGuide.NeedLoadGuideMusic())
            {
                MediaPlayerMgr.StopMusic();
            }

            IEnumerator itor = null;
            if (showFlag == true)
            {
                itor = UIMgr.DestoryAllUIAsync();
                while (itor.MoveNext())
                    yield return null;

                itor = SwitchingControl.ShowSwitching(true, 100);
                while (itor.MoveNext())
                    yield return null;
            }
            if (modeGuide.NeedLoadNPCGuide())
            {
                // The old NPC is detached from CommonLogicData before it is destroyed, so nothing
                // reaches it through that field while destruction is yielding.
                if (CommonLogicData.NpcPlayer != null)
                {
                    PlayerBase npc = CommonLogicData.NpcPlayer;
                    CommonLogicData.NpcPlayer = null;
                    itor = npc.DestroyPlayer();
                    while (itor.MoveNext())
                        yield return null;
                }
                // The guide NPC is always a girl with skin colour 1, named from the
                // "Guide_NpcName" tip text.
                BriefAttr npcAttr = new BriefAttr();
                npcAttr.m_strRoleName = SystemTips.GetTipsContent("Guide_NpcName");
                npcAttr.m_bIsBoy = false;
                npcAttr.m_nSkinColor = 1;
                CommonLogicData.NpcPlayer = PlayerManager.CreateLogic(npcAttr, true);
                itor = CommonLogicData.NpcPlayer.CreatePhysics(true, PhysicsType.NPCGuide);
                while (itor.MoveNext())
                    yield return null;
            }

            itor = UIMgr.LoadGuide(modeGuide, exData);
            while (itor.MoveNext())
                yield return null;

            if (showFlag == true)
            {
                SwitchingControl.HideSwitching();
            }
        }
    }

    /// <summary>
    /// Sends the invite without any client-side check; the server decides the result.
    /// </summary>
    public static void RequestAddToDanceGroup(uint inviteeRoleId)
    {
        GameMsg_C2S_InviteDanceGroupMember msg = new GameMsg_C2S_InviteDanceGroupMember();
        msg.m_nInviteeRoleID = inviteeRoleId;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// Same as the two-argument form, with m_bInsertMsgBox set to false.
    /// </summary>
    public static void RequestAddFriend(FriendInfo info)
    {
        RequestAddFriend(info, false);
    }

    public static void RequestAddFriend(FriendInfo info,bool m_bInsertMsgBox)
    {
        // The blacklist is checked before the friend list. A BlackAudit relation opens the apply
        // window; any other blacklist relation sends AddBlackFriend directly with no window.
        if (FriendData.IsInBlackList(info.m_nRoleID))
        {
            FriendInfo bfriend = FriendData.GetBlackFriend(info.m_nRoleID);
            if (bfriend.m_bRelationType == (uint)FriendRelationType.BlackAudit)
            {
                FriendUIApplyData data = new FriendUIApplyData();
                data.m_nRoleId = info.m_nRoleID;
                data.m_strRoleName = info.m_strRoleName;
                data.m_bSex = info.m_nSex;
                data.m_bIsVIP = info.m_bIsVIP;
                data.m_nVIPLevel = info.m_nVIPLevel;
                data.m_bInsertMsgBox = m_bInsertMsgBox;
                UIMgr.ShowUISync(UIFlag.ui_friend_apply, data);
            }
            else
            {
                GameMsg_C2S_AddBlackFriend msg = new GameMsg_C2S_AddBlackFriend();
                msg.m_nRoleID = info.m_nRoleID;
                NetworkMgr.SendMsg(msg);
            }
        }
        else if (FriendData.IsInFriendList(info.m_nRoleID))
        {
            // The role is already a friend, so only a tip is shown and nothing is sent.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_ExitFriend"),null);
        }
        else
        {
            FriendUIApplyData data = new FriendUIApplyData();
            data.m_nRoleId = info.m_nRoleID;
            data.m_strRoleName = info.m_strRoleName;
            data.m_bSex = info.m_nSex;
            data.m_bIsVIP = info.m_bIsVIP;
            data.m_nVIPLevel = info.m_nVIPLevel;
            data.m_bInsertMsgBox = m_bInsertMsgBox;
            UIMgr.ShowUISync(UIFlag.ui_friend_apply, data);
        }
    }

    /// <summary>
    /// Asks the user to confirm the block. A star-show moment friend gets a different tip text.
    /// Both tips receive an empty first argument and the display name as the second, and a "yes"
    /// passes info to ForbidFriendCallback.
    /// </summary>
    public static void RequestForbidFriend(FriendInfo info)
    {
        if (StarShowData.IsMomentFriend(info.m_nRoleID))
        {
            TipsBoxMgr.ShowYesNoTipsBox(
                    SystemTips.GetTipsContent("StarShow_ForbidFriend", new string[] { string.Empty, FriendData.GetFriendDisplayName(info) }),
                    new CallBKWithData(ForbidFriendCallback), info);
        }
        else
        {
            TipsBoxMgr.ShowYesNoTipsBox(
                SystemTips.GetTipsContent("Fri_ForbidFriend", new string[] { string.Empty, FriendData.GetFriendDisplayName(info) }),
                new CallBKWithData(ForbidFriendCallback), info);
        }
    }

    private static void ForbidFriendCallback(object obj)
    {
        // obj is the FriendInfo that RequestForbidFriend gave to the yes/no box.
        FriendInfo info = (FriendInfo)obj;
        GameMsg_C2S_AddBlackList msg = new GameMsg_C2S_AddBlackList();
        msg.m_nRoleId = info.m_nRoleID;
        NetworkMgr.SendMsg(msg);
    }


    public static void RequestViewInfocard(uint roleId)
    {
        RequestViewInfocard(roleId, null);
    }

    /// <summary>
    /// The main player's own id is ignored. The callback is kept in a single static field, so a
    /// second request before the reply replaces the first callback. If the S2C_PlayerInfo reply
    /// times out, the field is cleared.
    /// </summary>
    public static void RequestViewInfocard(uint roleId, Callback onGetInfoCardCb)
    {
        if (CommonLogicData.IsMainPlayer(roleId) == false)
        {
            m_OnGetInfoCardCb = onGetInfoCardCb;
            GameMsg_C2S_AskPlayerInfo msg = new GameMsg_C2S_AskPlayerInfo();
            msg.m_nRoleID = roleId;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.S2C_PlayerInfo, delegate()
            {
                m_OnGetInfoCardCb = null; //清除等待
            });
        }
    }

    /// <summary>
    /// 请求充值, 黑名单判断
    /// </summary>
    public static void RequestRecharge()
    {
        // Visitors can never pay: on DDL and IOS they see the visitor tips window, and on other
        // platforms nothing happens. Registered users need both the function switch and the charge
        // setting to be open, and blacklisted users only get a tip.
        if (ThirdData.CurUserType == UserType.VisitorUser)
        {
            if (PCommonLogic.PlatformID == Platform_Type.DDL
                    || PCommonLogic.PlatformID == Platform_Type.IOS)
            {
                VisitorTipsParam param = new VisitorTipsParam();
                param.tipsType = PrideLor.Client.Common.VisitorTipsType.Recharge;
                UIMgr.ShowUISync(UIFlag.ui_vistiortips, param);
            }
        }
        else if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge)
            && SystemSetting.IsOpenCharge())
        {
            if (ChargeData.RechargeBlacklist)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_Blacklist"), null);
            }
            else
            {
                PCommonLogic.SendPaymentMessage();
            }
        }
        else
        {
            // Shown whenever the recharge switch or the charge setting is off.
            string content = SystemTips.GetTipsContent("Recharge_RechargeNotOpen");
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

}

/*
 * Runs one two-player catwalk PK round. It loads music, builds the left and right player models,
 * then drives both PlayMaker catwalk FSMs through move parts 0 to 3 while switching between the
 * main camera and split left and right cameras, and shows the round result from part 4 on. Control
 * is event-driven: a start response or SendGetNextRoundInfo starts StartCatWalk, the cut-scene end
 * message sets LWStarPromoteData.MovePart to 0 and starts PlayCatWalk, and OnFSMFinishMove
 * advances MovePart and calls PlayCatWalk again. Tempo-mode callbacks add click and combo points
 * to both scores in LWStarPromoteData and set each FSM's pose level. mIsWaittingRoundResult and
 * mIsCameraInScreen are the shared flags that gate loading, result waits and camera transitions.
 */
using System.Collections;

using HutongGames.PlayMaker;

using UnityEngine;

using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Network.LWStar;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;

/// <summary>
/// References are gathered and callbacks registered in Start, and everything is torn down in
/// OnReleaseScene; between those two points, coroutines started from message and FSM handlers run
/// the round.
/// </summary>
public class LWStarPKScene : ICatWalkScene
{
    /// <summary>
    /// PlayCatWalk sets this when the result is shown and OnMessengerHideRoundResult clears it.
    /// StartCatWalk will not begin loading the next round while it is true.
    /// </summary>
    private bool  mIsWaittingRoundResult = false;

    /// <summary>
    /// Owned by this scene. CreateDefaultPlayer fills these according to each info's mIsLeft flag,
    /// and DestroyAllPlayer destroys them.
    /// </summary>
    private PlayerBase mLeftPlayer  = null;
    private PlayerBase mRightPlayer = null;

    /// <summary>
    /// True after PlayCameraIn and false after PlayCameraOut, so each transition runs only from the
    /// opposite state and repeated calls do nothing.
    /// </summary>
    private bool mIsCameraInScreen = false;
    /// <summary>
    /// Created once by LoadMusic and reused for later rounds; PlayBGM takes its clip from here.
    /// </summary>
    private MusicLoader mBGMusicLoader = null;
    private AudioSource mAudioSource = null;

    private Camera mMainCamera = null;
    private Transform mTransfMainCamera          = null;
    private TweenCameraGroup[] mCamAniIn        = null;
    private TweenCameraGroup[] mCamAniOut       = null;

    private Transform mTransfCameraLeft          = null;
    private Transform mTransfCameraRight         = null;
    private LookAtTarget mCameraMainLookAt       = null;
    private LookAtTarget mCameraLeftLookAt       = null;
    private LookAtTarget mCameraRightLookAt      = null;

    private PlayMakerFSM mFsmLeftCatWalk        = null;
    private PlayMakerFSM mFsmRightCatWalk       = null;

    private Transform mTransfHide = null;
    private GameObject mPrefabBoyObj = null;
    private GameObject mPrefabGirlObj = null;

    /// <summary>
    /// The first-round pack serves MovePart 0, while the move and pose arrays are indexed directly
    /// by MovePart.
    /// </summary>
    private CameraAniPack mAniPackCameraFirstRound = null;
    private TweenMaterialColor[] mTweenMaterialColor = null;
    private CameraAniPack[] mAniPackCameraMove = null;
    private CameraAniPack[] mAniPackCameraLeftPose = null;
    private CameraAniPack[] mAniPackCameraRightPose = null;

    /// <summary>
    /// Records whether the media player was playing at Start, so OnReleaseScene resumes only what
    /// Start paused.
    /// </summary>
    private bool mIsMainMusicPlaying = false;

    void Start()
    {
        // All scene references come from the CatWalkSceneBehaviour on the same object. If it is
        // missing, an error is logged and the fields stay null.
        CatWalkSceneBehaviour sceneObject = this.transform.GetComponent<CatWalkSceneBehaviour>();
        if (sceneObject != null)
        {
            mMainCamera = sceneObject.MainCamera;
            mCamAniIn = sceneObject.CamerAniIn;
            mCamAniOut = sceneObject.CamerAniOut;
            mTransfMainCamera = sceneObject.TransCameraMain;

            mTransfCameraLeft = sceneObject.TransCameraLeft;
            mTransfCameraRight = sceneObject.TransCameraRight;

            // Each camera gets its own LookAtTarget, so camera packs only need to swap its target.
            // hasSpeed is turned off on all three.
            mCameraMainLookAt = mTransfMainCamera.gameObject.AddComponent<LookAtTarget>();
            mCameraMainLookAt.hasSpeed = false;
            mCameraLeftLookAt = mTransfCameraLeft.gameObject.AddComponent<LookAtTarget>();
            mCameraLeftLookAt.hasSpeed = false;
            mCameraRightLookAt = mTransfCameraRight.gameObject.AddComponent<LookAtTarget>();
            mCameraRightLookAt.hasSpeed = false;

            mFsmLeftCatWalk = sceneObject.FsmLeftCatWalk;
            mFsmRightCatWalk = sceneObject.FsmRightCatWalk;

            mTransfHide = sceneObject.TransHide;
            mPrefabBoyObj = sceneObject.ObjBoy;
            mPrefabGirlObj = sceneObject.ObjGirl;

            mAniPackCameraFirstRound = sceneObject.AniPackCameraFirstRound;
            mTweenMaterialColor = sceneObject.TweenMatColor;

            mAniPackCameraMove = sceneObject.AniPackCameraMove;
            mAniPackCameraLeftPose = sceneObject.AniPackCameraLeftPose;
            mAniPackCameraRightPose = sceneObject.AniPackCameraRightPose;
        }
        else
        {
            Debug.LogError("LWStarPKScene Start, CatWalkSceneBehaviour can not be null. ");
        }

        // BGM plays through a dedicated AudioSource added here, separate from the media player
        // that is paused below.
        mAudioSource = this.gameObject.AddComponent<AudioSource>();
        mAudioSource.volume = 1.0f;
        mAudioSource.pitch = 1.0f;

        // The start-PK response launches StartCatWalk; the single-result handler does nothing.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_StartPKRes, OnMsgRequestPKDataRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_TShowSingleResult, OnMsgShowSingleResult);

        // These callbacks update the scores per item and per group. OnReleaseScene removes them.
        CatWalkStageTempoModeManage.Instance.CallBackClick += OnCallBackTempoModeItemEnd;
        CatWalkStageTempoModeManage.Instance.CallBackGroupEnd += OnCallBackTempoModeGroupEnd;

        mIsMainMusicPlaying = MediaPlayerData.PlayMusic;
        if (mIsMainMusicPlaying)
        {
            MediaPlayerMgr.Pause();
        }
    }

    /// <summary>
    /// Runs per tempo item. The left player gains ClickScore only if that item's state is Click,
    /// while the right player always gains the NPC's scripted click score for the same index. The
    /// score UI is refreshed afterwards.
    /// </summary>
    private void OnCallBackTempoModeItemEnd(int index)
    {
        LWStarPVPPlayerInfo gtBattleInfo = LWStarPromoteData.LeftPlayerInfo;
        if (gtBattleInfo != null)
        {
            TempoItemInfo gtItemInfo = CatWalkStageTempoModeManage.Instance.GetTempoItemInfo(index);
            if (gtItemInfo.ClickState == TempoClickState.Click)
            {
                gtBattleInfo.m_nCurScore += LWStarPromoteData.ClickScore;
            }
        }

        if (LWStarPromoteData.RightPlayerInfo != null)
        {
            LWStarPromoteData.RightPlayerInfo.m_nCurScore += (uint)LWStarPromoteData.GetNPCClickState(index).m_nClickScore;
        }

        Messenger.Broadcast("LWSTAR_REFRESH_SCORE_EVT");
    }

    private void OnCallBackTempoModeGroupEnd(int group)
    {
        byte nLeftClickCount = 0;
        uint nComboCount = 0;
        int nCountPerGroup = CatWalkStageTempoModeManage.Instance.ItemCount;
        int nGroupCount = CatWalkStageTempoModeManage.Instance.LineCount;
        bool bSucceed = true;
        TempoItemInfo itemInfo = null;

        // Walks from the finished group back to group 0, and runs zero times if group is not below
        // LineCount. bSucceed never resets, so nComboCount counts only the unbroken run of fully
        // clicked groups ending at the current one, while nLeftClickCount counts every click in
        // groups 0 to group. Example: 4 items per group, group 2, groups 2 and 1 fully clicked and
        // group 0 missing one item gives combo 2 and clicks 11.
        for (int i = group; i >= 0 && i < nGroupCount; --i)
        {
            for (int j = 0; j < nCountPerGroup; ++j)
            {
                // Items are stored flat, so item j of group i sits at index i * ItemCount + j.
                itemInfo = CatWalkStageTempoModeManage.Instance.GetTempoItemInfo(i * nCountPerGroup + j);
                if (itemInfo.ClickState == TempoClickState.Click)
                {
                    ++nLeftClickCount;
                }
                else
                {
                    bSucceed = false;
                }
            }

            if (bSucceed)
            {
                ++nComboCount;
            }
        }

        LWStarPVPPlayerInfo leftInfo = LWStarPromoteData.LeftPlayerInfo;
        if (leftInfo != null)
        {
            // The combo bonus is combo count times ComboScore; for example, 2 combos with
            // ComboScore 5 add 10.
            leftInfo.m_nCurScore += nComboCount * LWStarPromoteData.ComboScore;
        }
        // The total click count sets the left FSM's pose level through GetPoseLevel.
        ResetLeftDancePoseLevel(nLeftClickCount);

        LWStarNPC.PointInfo gtGroupInfo = LWStarPromoteData.OnGetNPCGroupPointInfo(group);

        if (gtGroupInfo != null)
        {
            // On the NPC's final group, its total is set to the target score instead of adding a
            // combo bonus.
            if (gtGroupInfo.m_nIsEnd)
            {
                LWStarPromoteData.RightPlayerInfo.SetTotalScore((uint)LWStarPromoteData.GetTargetScore());
            }
            else
            {
                LWStarPromoteData.RightPlayerInfo.m_nCurScore += (uint)gtGroupInfo.m_nCombo * LWStarPromoteData.ComboScore;
            }
            ResetRightDancePoseLevel((byte)gtGroupInfo.m_nAllCount);
        }

        Messenger.Broadcast("LWSTAR_REFRESH_SCORE_EVT");   
    }

    /// <summary>
    /// The message content is ignored, which is why SendGetNextRoundInfo can pass null.
    /// </summary>
    private void OnMsgRequestPKDataRes(GameMsgBase msg)
    {
        StartCoroutine(StartCatWalk());
    }

    private void OnMsgShowSingleResult(GameMsgBase msg)
    {
    }

    /// <summary>
    /// Advances to the next move part and clears isPart1 on both FSMs; only the cut-scene handler
    /// sets it true, for part 0. PlayCatWalk then starts the next part, or the result once the part
    /// reaches 4.
    /// </summary>
    private void OnFSMFinishMove()
    {
        LWStarPromoteData.MovePart += 1;

        FsmBool fsmLeftMove = mFsmLeftCatWalk.FsmVariables.GetFsmBool("isPart1");
        FsmBool fsmRightMove = mFsmRightCatWalk.FsmVariables.GetFsmBool("isPart1");
        if (fsmLeftMove != null)
        {
            fsmLeftMove.Value = false;
        }
        if (fsmRightMove != null)
        {
            fsmRightMove.Value = false;
        }

        StartCoroutine(PlayCatWalk());
    }

    /// <summary>
    /// Pose cut-ins exist only for parts 0 to 3. This coroutine, like PlayCameraMove, is started by
    /// name.
    /// </summary>
    private void OnFSMCameraPose()
    {
        if (LWStarPromoteData.MovePart > 3)
        {
            return;
        }
        StartCoroutine("PlayCutCameraAni");
    }

    private void OnFSMCameraMove()
    {
        StartCoroutine("PlayCameraMove");
    }

    /// <summary>
    /// Returns to the main view, then moves the main camera through every node of the current
    /// part's pack, one node after another.
    /// </summary>
    IEnumerator PlayCameraMove()
    {
        PlayCameraOut(true);

        CameraAniPack gtPack = null;
        if (LWStarPromoteData.MovePart == 0)
        {
            gtPack = mAniPackCameraFirstRound;
        }
        else
        {
            // mAniPackCameraMove is indexed directly by MovePart, so its entry 0 is not used here.
            gtPack = mAniPackCameraMove[LWStarPromoteData.MovePart];
        }

        for (int i = 0; i < gtPack.m_ArrCameraAniNode.Length; ++i)
        {
            CameraAniNode gtNode = gtPack.m_ArrCameraAniNode[i];

            if (gtNode.m_TransCameraAnchor != null)
            {
                mTransfMainCamera.parent = gtNode.m_TransCameraAnchor;
                mTransfMainCamera.localPosition = Vector3.zero;
            }
            else
            {
                Debug.LogError("CatWalkScene OnFSMCameraMove,gtNode.m_TransCameraAnchor can not be null.");
            }

            if (gtNode.m_TransCameraLookAt != null)
            {
                mCameraMainLookAt.target = gtNode.m_TransCameraLookAt;
            }
            else
            {
                Debug.LogError("CatWalkScene OnFSMCameraMove,gtNode.m_TransCameraLookAt can not be null.");
            }

            if (gtNode.m_AniCamera != null)
            {
                // PlayMode.StopAll stops other clips on that Animation. The loop then waits frame
                // by frame until this node's clip ends before moving to the next anchor.
                gtNode.m_AniCamera.Play(PlayMode.StopAll);

                while (gtNode.m_AniCamera.isPlaying)
                {
                    yield return null;
                }
            }
            else
            {
                Debug.LogError("CatWalkScene OnFSMCameraMove,aniCamera can not be null.");
            }
        }

        // In part 2 the pose cut-in follows the camera move inside this coroutine, driven one step
        // per frame.
        if (LWStarPromoteData.MovePart == 2)
        {
            IEnumerator itor = PlayCutCameraAni();
            while (itor.MoveNext()) { yield return null; }
        }
    }

    /// <summary>
    /// Plays the left and right pose packs for the current part in lockstep on the two side
    /// cameras.
    /// </summary>
    IEnumerator PlayCutCameraAni()
    {
        CameraAniPack gtLeftPack = mAniPackCameraLeftPose[LWStarPromoteData.MovePart];
        CameraAniPack gtRightPack = mAniPackCameraRightPose[LWStarPromoteData.MovePart];

        // Part 0 skips the split-screen transition.
        if (LWStarPromoteData.MovePart != 0)
        {
            PlayCameraIn(true);
        }

        int nLeftLen = 0;
        int nRightLen = 0;

        if (gtLeftPack != null)
        {
            nLeftLen = gtLeftPack.m_ArrCameraAniNode.Length;
        }

        if (gtRightPack != null)
        {
            nRightLen = gtRightPack.m_ArrCameraAniNode.Length;
        }

        // Runs to the longer pack, and a null pack counts as length 0. Example: 3 left nodes and 2
        // right nodes give three steps, and the last step moves only the left camera.
        int nLen = Mathf.Max(nLeftLen, nRightLen);
        for (int i = 0; i < nLen; ++i)
        {
            Animation aniLeft = null;
            Animation aniRight = null;

            if (gtLeftPack != null && i < gtLeftPack.m_ArrCameraAniNode.Length)
            {
                CameraAniNode gtNode = gtLeftPack.m_ArrCameraAniNode[i];

                if (gtNode != null)
                {
                    PlayCameraAni(mTransfCameraLeft, mCameraLeftLookAt, gtNode);

                    if (gtNode.m_AniCamera != null)
                    {
                        aniLeft = gtNode.m_AniCamera;
                    }
                }
            }

            if (gtRightPack != null && i < gtRightPack.m_ArrCameraAniNode.Length)
            {
                CameraAniNode gtNode = gtRightPack.m_ArrCameraAniNode[i];

                if (gtNode != null)
                {
                    PlayCameraAni(mTransfCameraRight, mCameraRightLookAt, gtNode);

                    if (gtNode.m_AniCamera != null)
                    {
                        aniRight = gtNode.m_AniCamera;
                    }
                }
            }

            // Each step waits until both sides' clips finish, so the next pair starts together.
            while ((aniLeft != null && aniLeft.isPlaying) || (aniRight != null && aniRight.isPlaying))
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Attaches a side camera to the node's anchor, sets its look target and starts its clip
    /// without waiting. Missing pieces are only logged.
    /// </summary>
    private void PlayCameraAni(Transform tranCamera, LookAtTarget cameraLook, CameraAniNode aniNode)
    {
        if (aniNode.m_TransCameraAnchor != null)
        {
            tranCamera.parent = aniNode.m_TransCameraAnchor;
            tranCamera.localPosition = Vector3.zero;
            // Side cameras are turned half a turn around Y relative to the anchor, while the main
            // camera keeps its rotation.
            tranCamera.localRotation = Quaternion.Euler(0, 180, 0);
        }
        else
        {
            Debug.Log("CatWalkScene PlayAniCamera,aniNode.m_TransCameraAnchor can not be null.");
        }

        if (aniNode.m_TransCameraLookAt != null)
        {
            cameraLook.target = aniNode.m_TransCameraLookAt;
        }
        else
        {
            Debug.Log("CatWalkScene PlayAniCamera,aniNode.m_TransCameraLookAt can not be null.");
        }

        if (aniNode.m_AniCamera != null)
        {
            aniNode.m_AniCamera.Play();
        }
        else
        {
            Debug.Log("CatWalkScene PlayAniCamera,aniNode.m_AniCamera can not be null.");
        }
    }

    /// <summary>
    /// Runs when the round cut scene ends. It starts the BGM, sets part 0, sets isPart1 on both
    /// FSMs, and lets PlayCatWalk start the first move.
    /// </summary>
    private void OnMessengerCutSceneFinishPlay()
    {
        PlayBGM();

        LWStarPromoteData.MovePart = 0;

        if (mFsmLeftCatWalk != null)
        {
            if (mFsmLeftCatWalk.FsmVariables != null)
            {
                FsmBool isPart1 = mFsmLeftCatWalk.FsmVariables.GetFsmBool("isPart1");
                if (isPart1 != null)
                {
                    isPart1.Value = true;
                }
            }
            else
            {
                Debug.LogError("CatWalkScene OnMessengerCutSceneFinishPlay, m_FsmLeftCatWalk.FsmVariables == null");
            }
        }
        else
        {
            Debug.LogError("CatWalkScene OnMessengerCutSceneFinishPlay, m_FsmLeftCatWalk == null");
        }

        if (mFsmRightCatWalk != null)
        {
            if (mFsmRightCatWalk.FsmVariables != null)
            {
                FsmBool isPart1 = mFsmRightCatWalk.FsmVariables.GetFsmBool("isPart1");
                if (isPart1 != null)
                {
                    isPart1.Value = true;
                }
            }
            else
            {
                Debug.LogError("CatWalkScene OnMessengerCutSceneFinishPlay, mFsmRightCatWalk.FsmVariables == null");
            }
        }
        else
        {
            Debug.LogError("CatWalkScene OnMessengerCutSceneFinishPlay, mFsmRightCatWalk == null");
        }

        StartCoroutine(PlayCatWalk());
    }

    /// <summary>
    /// Releases the waits in PlayCatWalk and StartCatWalk.
    /// </summary>
    private void OnMessengerHideRoundResult()
    {
        mIsWaittingRoundResult = false;
    }

    /// <summary>
    /// If music is already playing, restarts the current clip from time 0. Otherwise takes the clip
    /// from mBGMusicLoader, so LoadMusic must have run first. Playback never loops.
    /// </summary>
    private void PlayBGM()
    {
        if (mAudioSource != null)
        {
            if (mAudioSource.isPlaying)
            {
                mAudioSource.Stop();
                mAudioSource.time = 0;
                if (mAudioSource.clip != null)
                {
                    mAudioSource.Play();
                }
                else
                {
                    Debug.LogError("CatWalkScene PlayBGM, m_AudioSource.clip == null 1");
                }
            }
            else
            {
                mAudioSource.clip = mBGMusicLoader.audioClip;
                mAudioSource.loop = false;
                if (mAudioSource.clip != null)
                {
                    mAudioSource.Play();
                }
                else
                {
                    Debug.LogError("CatWalkScene PlayBGM, m_AudioSource.clip == null 2");
                }
            }
        }
        else
        {
            Debug.LogError("CatWalkScene PlayBGM, m_AudioSource can not be null.");
        }
    }

    /// <summary>
    /// Loading sequence for one round. The order matters: players must exist before
    /// InitFSMPlayerObject hands them to the FSMs, and ResetAllMovePos follows that. Progress 10,
    /// 50 and 100 goes to both the switching UI and the server.
    /// </summary>
    IEnumerator StartCatWalk()
    {
        // Does not start while a previous round's result is still shown.
        while (mIsWaittingRoundResult)
        {
            yield return null;
        }

        CatWalkSwitching_Control.SetSwitchingProgress(10);
        SendLoadProgress(10);

        IEnumerator itor = LoadMusic();
        while (itor.MoveNext()) { yield return null; }
        CatWalkSwitching_Control.SetSwitchingProgress(50);
        SendLoadProgress(50);

        itor = CreateCurRoundPlayer();
        while (itor.MoveNext()) { yield return null; }
        InitFSMPlayerObject();

        mFsmLeftCatWalk.SendEvent("ResetAllMovePos");
        mFsmRightCatWalk.SendEvent("ResetAllMovePos");

        CatWalkSwitching_Control.SetSwitchingProgress(100);
        SendLoadProgress(100);

        // The cut scene is announced only after the switching animation finishes, and without
        // requiring a listener.
        while (CatWalkSwitching_Control.IsCatWalkSwitchingPlaying)
        {
            yield return null;
        }

        Messenger.Broadcast("LWSTAR_SHOWROUND_CUTSCENE_BEGIN_EVT", MessengerMode.DONT_REQUIRE_LISTENER);

        CatWalkSwitching_Control.HideSwitching();
    }

    /// <summary>
    /// Creates and loads the loader only once; later rounds reuse it, so this finishes immediately.
    /// </summary>
    IEnumerator LoadMusic()
    {
        if (mBGMusicLoader == null)
        {
            mBGMusicLoader = new MusicLoader("catwalkbackmusic", CommonValue.AudioExtensionType, CommonValue.AudioType);

            IEnumerator itor = mBGMusicLoader.LoadMusicSync(false);
            while (itor.MoveNext()) { yield return null; }
        }
    }

    /// <summary>
    /// Releases the loader's resources, but the field keeps its reference.
    /// </summary>
    private void ReleaseMusic()
    {
        if (mBGMusicLoader != null)
        {
            mBGMusicLoader.Realease();
        }
    }

    /// <summary>
    /// Old players are destroyed first, then the left and right players are created one after the
    /// other.
    /// </summary>
    IEnumerator CreateCurRoundPlayer()
    {
        DestroyAllPlayer();

        IEnumerator itor = CreateDefaultPlayer(LWStarPromoteData.LeftPlayerInfo);
        while (itor.MoveNext()) { yield return null; }

        itor = CreateDefaultPlayer(LWStarPromoteData.RightPlayerInfo);
        while (itor.MoveNext()) { yield return null; }
    }

    /// <summary>
    /// Each field is cleared before DestroyPlayerImmediate, so the field never refers to a player
    /// that is being torn down.
    /// </summary>
    private void DestroyAllPlayer()
    {
        PlayerBase gtPlayer = null;

        if (mLeftPlayer != null)
        {
            gtPlayer = mLeftPlayer;
            mLeftPlayer = null;
            gtPlayer.DestroyPlayerImmediate();
            gtPlayer = null;
        }

        if (mRightPlayer != null)
        {
            gtPlayer = mRightPlayer;
            mRightPlayer = null;
            gtPlayer.DestroyPlayerImmediate();
            gtPlayer = null;
        }
    }

    /// <summary>
    /// Shows the switching UI. On scene entry it starts the round directly instead of waiting for
    /// the start response.
    /// </summary>
    public override void SendGetNextRoundInfo(bool isEnterScene)
    {
        CatWalkSwitching_Control.ShowSwitching(CatWalkSwitchUIType.Normal);
        if (isEnterScene)
        {
            OnMsgRequestPKDataRes(null);
        }
    }

    /// <summary>
    /// Builds one player from its PVP info. It needs UnityLogic and both prefabs; without them, or
    /// when the info is null, nothing is created and the coroutine only yields one frame.
    /// </summary>
    IEnumerator CreateDefaultPlayer(LWStarPVPPlayerInfo gtBattlePlayerInfo)
    {
        PlayerBase tempPlayer = null;

        if (gtBattlePlayerInfo != null)
        {
            if (CommonLogicData.UnityLogic != null && mPrefabBoyObj != null && mPrefabGirlObj != null)
            {
                BriefAttr attr = new BriefAttr();
                attr.m_nRoleID = gtBattlePlayerInfo.m_nRoleId;
                attr.m_strRoleName = gtBattlePlayerInfo.m_strRoleName;
                attr.m_bIsBoy = gtBattlePlayerInfo.m_bIsBoy;

                GameObject obj = null;
                if (attr.m_bIsBoy)
                {
                    // The clone takes the prefab's own local scale.
                    obj = Object.Instantiate(mPrefabBoyObj) as GameObject;
                    obj.transform.localScale = mPrefabBoyObj.transform.localScale;
                }
                else
                {
                    obj = Object.Instantiate(mPrefabGirlObj) as GameObject;
                    obj.transform.localScale = mPrefabGirlObj.transform.localScale;
                }

                if (obj != null)
                {
                    obj.SetActive(true);

                    tempPlayer = CommonLogicData.UnityLogic.CreateRoleLogic(obj, attr, true, gtBattlePlayerInfo.m_ItemBuffer, gtBattlePlayerInfo.m_GeneBuffer, false);
                    tempPlayer.RoleBody = obj;
                    // The slot is chosen by the info's mIsLeft flag, not by which call made it. An
                    // info with mIsLeft false, even if passed as the left info, ends up in
                    // mRightPlayer.
                    if (gtBattlePlayerInfo.mIsLeft)
                    {
                        obj.name = "CatWalkLeftPlayer";
                        mLeftPlayer = tempPlayer;
                    }
                    else
                    {
                        obj.name = "CatWalkRightPlayer";
                        mRightPlayer = tempPlayer;
                    }
                }
            }
        }

        if (tempPlayer != null)
        {
            // Physics are built first, then the player is placed at the hide point.
            IEnumerator itor = tempPlayer.CreatePhysics(false);
            while (itor.MoveNext()) { yield return null; }

            tempPlayer.transform.position = mTransfHide.position;
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Runs after the cut scene and after each finished move. Parts 0 to 3 start the next move. At
    /// part 4 or more the result is shown, the tempo control is reset, and the coroutine waits for
    /// the hide message before announcing the end of all PKs when IsMultipleResult is set.
    /// </summary>
    IEnumerator PlayCatWalk()
    {
        PlayCameraOut(true);

        if (LWStarPromoteData.MovePart >= 4)
        {
            Messenger.Broadcast("LWSTAR_PK_ROUND_RESULT_SHOW");

            CatWalkTempoControl gtCWTC = CatWalkTempoControl.Instance;
            if (gtCWTC != null)
            {
                gtCWTC.ResetForNextRound();
            }

            mIsWaittingRoundResult = true;
            while (mIsWaittingRoundResult)
            {
                yield return null;
            }

            if (LWStarPromoteData.IsMultipleResult)
            {
                Messenger.Broadcast("LWSTAR_PK_ALL_END");
            }
        }
        else
        {
            BeginPlayerAni();
        }
    }

    /// <summary>
    /// Switches into split screen. It broadcasts the camera event and plays every tween of one
    /// in-animation group, picked at random when isRandom is true and group 0 otherwise.
    /// </summary>
    private void PlayCameraIn(bool isRandom)
    {
        if (!mIsCameraInScreen)
        {
            mIsCameraInScreen = true;

            Messenger.Broadcast("LWSTAR_TURN_CAMERA_BLBACK_EVT");
            int nIndex = 0;
            if (isRandom)
            {
                nIndex = Random.Range(0, mCamAniIn.Length - 1);
            }
            TweenCameraViewRectMoveControl[] gtArrAni = mCamAniIn[nIndex].m_CameraAni;
            for (int i = 0; i < gtArrAni.Length; ++i)
            {
                gtArrAni[i].Play();
            }
        }
    }

    /// <summary>
    /// Mirror of PlayCameraIn that returns to the main view. A null tween entry is logged and
    /// skipped.
    /// </summary>
    private void PlayCameraOut(bool isRandom)
    {
        if (mIsCameraInScreen)
        {
            mIsCameraInScreen = false;

            Messenger.Broadcast("LWSTAR_TURN_CAMERA_LIGHT_EVT");
            int nIndex = isRandom ? Random.Range(0, mCamAniOut.Length - 1) : 0;

            TweenCameraViewRectMoveControl[] gtArrAni = mCamAniOut[nIndex].m_CameraAni;
            for (int i = 0; i < gtArrAni.Length; ++i)
            {
                if (gtArrAni[i] != null)
                {
                    gtArrAni[i].Play();
                }
                else
                {
                    Debug.LogError("CatWalkScene PlayCameraOut, gtArrAni[i] == null , i : " + i);
                }
            }
        }
    }

    /// <summary>
    /// Starts a move part. Both pose levels are reset using 0. The tempo control plays only from
    /// part 1 on and only when the left player is the main player; parts 2 and 3 call
    /// ResetToNextTime first.
    /// </summary>
    private void BeginPlayerAni()
    {
        ResetLeftDancePoseLevel(0);
        ResetRightDancePoseLevel(0);

        // The MovePart check comes first, so LeftPlayerInfo is not read in part 0.
        if (LWStarPromoteData.MovePart != 0 && CommonLogicData.IsMainPlayer(LWStarPromoteData.LeftPlayerInfo.m_nRoleId))
        {
            CatWalkTempoControl gtTempoControl = CatWalkTempoControl.Instance;
            if (gtTempoControl != null)
            {
                if (LWStarPromoteData.MovePart > 1)
                {
                    gtTempoControl.ResetToNextTime();
                }
                gtTempoControl.Play();
            }
        }

        SendFsmMoveEvent(true, LWStarPromoteData.MovePart);
        SendFsmMoveEvent(false, LWStarPromoteData.MovePart);
    }

    /// <summary>
    /// Writes the level from CatWalkBattleData.GetPoseLevel into the left FSM's nPoseLevel
    /// variable; a null FSM only logs an error.
    /// </summary>
    private void ResetLeftDancePoseLevel(byte nPct)
    {
        if (mFsmLeftCatWalk == null)
        {
            Debug.LogError("CatWalkScene ResetLeftDancePoseLevel, m_FsmLeftCatWalk can not be null.");
            return;
        }

        FsmInt gtFsmPoseLevel = mFsmLeftCatWalk.FsmVariables.GetFsmInt("nPoseLevel");
        if (gtFsmPoseLevel != null)
        {
            gtFsmPoseLevel.Value = CatWalkBattleData.GetPoseLevel(nPct);
        }
        else
        {
            Debug.LogError("CatWalkScene ResetLeftDancePoseLevel,gtFsmPoseLevel can not be null.");
        }
    }

    /// <summary>
    /// Same as the left version, but for the right FSM.
    /// </summary>
    private void ResetRightDancePoseLevel(byte nPct)
    {
        if (mFsmRightCatWalk == null)
        {
            Debug.LogError("CatWalkScene ResetLeftDancePoseLevel, m_FsmRightCatWalk can not be null.");
            return;
        }

        FsmInt gtFsmPoseLevel = mFsmRightCatWalk.FsmVariables.GetFsmInt("nPoseLevel");
        if (gtFsmPoseLevel != null)
        {
            gtFsmPoseLevel.Value = CatWalkBattleData.GetPoseLevel(nPct);
        }
        else
        {
            Debug.LogError("CatWalkScene ResetLeftDancePoseLevel,gtFsmPoseLevel can not be null.");
        }
    }

    /// <summary>
    /// Maps move parts 0 to 3 to the BeginMove events; any other part logs an error and sends
    /// nothing.
    /// </summary>
    private void SendFsmMoveEvent(bool isLeft, byte nMovePart)
    {
        string strEvent = null;

        switch (nMovePart)
        {
            case 0:
                strEvent = "BeginMove0";
                break;
            case 1:
                strEvent = "BeginMove1";
                break;
            case 2:
                strEvent = "BeginMove2";
                break;
            case 3:
                strEvent = "BeginMove3";
                break;
            default:
                Debug.LogError("CatWalkScene SendFsmMoveEvent, Error nMovePart[0~3] : " + nMovePart);
                return;
        }

        PlayMakerFSM gtFsm = null;
        if (isLeft)
        {
            gtFsm = mFsmLeftCatWalk;
        }
        else
        {
            gtFsm = mFsmRightCatWalk;
        }

        // strEvent is always set once the switch is passed, so this else branch is reached only
        // when the chosen FSM is null.
        if (!string.IsNullOrEmpty(strEvent) && gtFsm != null)
        {
            gtFsm.SendEvent(strEvent);
        }
        else
        {
            Debug.LogError("CatWalkScene SendFsmMoveEvent, strEvent can not be null.  isLeft " + isLeft + ", part " + nMovePart
                + " && " + (mFsmLeftCatWalk != null));
        }
    }

    /// <summary>
    /// Gives each FSM its player's GameObject through the PlayerObject variable. It must run after
    /// the players are created.
    /// </summary>
    private void InitFSMPlayerObject()
    {
        if (mFsmLeftCatWalk != null)
        {
            FsmGameObject gtObj = mFsmLeftCatWalk.FsmVariables.GetFsmGameObject("PlayerObject");
            if (mLeftPlayer != null)
            {
                gtObj.Value = mLeftPlayer.gameObject;
            }
            else
            {
                Debug.LogError("InitFSMPlayerObject InitFSMPlayerObject, m_LeftPlayer can not be null.");
            }
        }
        else
        {
            Debug.LogError("InitFSMPlayerObject InitFSMPlayerObject, m_FsmLeftCatWalk can not be null.");
        }

        if (mFsmRightCatWalk != null)
        {
            FsmGameObject gtObj = mFsmRightCatWalk.FsmVariables.GetFsmGameObject("PlayerObject");
            if (mRightPlayer != null)
            {
                gtObj.Value = mRightPlayer.gameObject;
            }
            else
            {
                Debug.LogError("InitFSMPlayerObject InitFSMPlayerObject, m_RightPlayer can not be null.");
            }
        }
        else
        {
            Debug.LogError("InitFSMPlayerObject InitFSMPlayerObject, m_FsmRightCatWalk can not be null.");
        }
    }

    /// <summary>
    /// Reports the loading progress to the server.
    /// </summary>
    private void SendLoadProgress(byte nProgress)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_LoadingStartRoomProgress() { m_nRate = nProgress });
    }

    /// <summary>
    /// Teardown stops all coroutines so no wait or camera sequence continues. It then unsubscribes
    /// the tempo callbacks, destroys the players, releases the music, and resumes the media player
    /// only if Start paused it.
    /// </summary>
    public override void OnReleaseScene()
    {
        base.OnReleaseScene();

        StopAllCoroutines();

        CatWalkStageTempoModeManage.Instance.CallBackClick -= OnCallBackTempoModeItemEnd;
        CatWalkStageTempoModeManage.Instance.CallBackGroupEnd -= OnCallBackTempoModeGroupEnd;

        DestroyAllPlayer();

        ReleaseMusic();

        if (mIsMainMusicPlaying)
        {
            MediaPlayerMgr.Resume();
        }
    }

    /// <summary>
    /// Messenger listeners follow the enabled state, so a disabled scene ignores the cut-scene end
    /// and result-hide messages.
    /// </summary>
    override protected void OnEnable()
    {
        base.OnEnable();

        Messenger.AddListener("LWSTAR_SHOWROUND_CUTSCENE_END_EVT", OnMessengerCutSceneFinishPlay);
        Messenger.AddListener("LWSTAR_PK_ROUND_RESULT_HIDE", OnMessengerHideRoundResult);
    }

    override protected void OnDisable()
    {
        base.OnDisable();

        Messenger.RemoveListener("LWSTAR_SHOWROUND_CUTSCENE_END_EVT", OnMessengerCutSceneFinishPlay);
        Messenger.RemoveListener("LWSTAR_PK_ROUND_RESULT_HIDE", OnMessengerHideRoundResult);
    }

    /// <summary>
    /// There is no entry sequence here; the coroutine yields one frame and ends.
    /// </summary>
    override public IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        yield return null;
    }
}

/// <summary>
/// Bound to one role through Init.
/// </summary>
public class LWStarSceneEvent : MonoBehaviour
{
    private uint mRoleId;

    public void Init(uint roleId)
    {
        mRoleId = roleId;
    }

    /// <summary>
    /// Opens that role's info card. Role id 0, the value before Init runs, is ignored.
    /// </summary>
    void OnClick()
    {
        if (mRoleId != 0)
        {
            MainLogic.RequestViewInfocard(mRoleId);
        }
    }
}

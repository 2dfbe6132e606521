/*
 * Runs the lantern world window: it shows the 3D magic book's main menu, switches between the
 * main-plot and themed-plot section views, and drives the lantern scene's fade and camera
 * animations. Showing or refreshing the window goes through _InitWnd, which uses the static
 * LanternData flags and the passed story type to choose one path: open the book, request the main
 * plot, open the themed section, or replay a story. Button handlers send a request and start
 * MsgWaitMgr waiting, and the server replies registered in Start continue the flow. For the main
 * plot the chain is stage list, zone info, map change or page fade, camera move, story check, then
 * the story window. The class and LanternData share state through m_IsChooseMainPlot,
 * m_IsChooseThemedPlot, m_ChoosedZone and m_ChoosedStage. m_GoBlocking is switched on while an
 * animation runs and off in the callback that ends it.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.SystemSetting;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each show creates its prefab items and rebuilds the view in _InitWnd before the base window
/// logic runs.
/// </summary>
public class LanternControl : UIMenuWnd
{

    /// <summary>
    /// Both transforms are moved onto the scene's first stand position by SetTransformToScene each
    /// time ShowWholeUI runs, so the 2D UI sits on the 3D book.
    /// </summary>
    [SerializeField] private Transform m_TransMainUI;
    [SerializeField] private Transform m_TransSectionUI;

    [SerializeField] private LanternInfomation m_LanternInfo;
    [SerializeField] private LanternBoard m_LanternBoard;
    [SerializeField] private LanternNews m_LanternNews;

    [SerializeField] private LanternSection m_LanternSection;

    [SerializeField] private UISprite m_SpriteNewMainPlot;
    [SerializeField] private UISprite m_SpriteNewThemed;
    /// <summary>
    /// Switched on while the book opens, a page fades or the camera moves, and off in the callback
    /// that ends it: ShowMainUI, ShowSection on the themed plot, or FinishMoveCamera.
    /// </summary>
    [SerializeField] private GameObject m_GoBlocking;
    [SerializeField] private GameObject m_GoMainCover;
    [SerializeField] private GameObject m_GoMainExistBtn;
    [SerializeField] private GameObject m_GoShowPicturePrefab;
    [SerializeField] private LanternGuideMgr m_LanternGuideMgr;
    [SerializeField] private CreatePrefab m_PrefabLanternVit;

    /// <summary>
    /// Created on first use by ShowPictureList from m_GoShowPicturePrefab and destroyed in
    /// OnHideWnd, so each new show builds a fresh one.
    /// </summary>
    private LanternPictureList m_PictureList = null;
    /// <summary>
    /// Tells which map this window is on. RequestMainPlot, OnClickThemedAreaBtn and ShowSection
    /// copy it into the LanternData plot flags, and OnGetInstanceZoneInfo reads it to pick the main
    /// or themed path.
    /// </summary>
    private bool m_bIsMainPlot = false;
    /// <summary>
    /// Holds the last direction, 1 to 3, computed by GetCameraDirection. OnClickBackBtn resets it
    /// to 0, and ShowSection hands it to the section list.
    /// </summary>
    private int m_nCurCameraDir = 0;
    /// <summary>
    /// True after ShowSection and false after ShowMainUI. OnGetInstanceZoneInfo uses it to choose
    /// between changing the map in place and fading the book open.
    /// </summary>
    private bool m_bBookOpened = false;
    /// <summary>
    /// Story type passed in through WndData.ExData, otherwise None. Only _InitWnd reads it, and
    /// OnRefreshWnd reuses the value from the last show.
    /// </summary>
    private byte mStoryType;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_lanternworld; }
    }

    public LanternGuideMgr LanternGuideMgr
    {
        get { return m_LanternGuideMgr; }
    }

    /// <summary>
    /// Runs on every OnShowWnd, before _InitWnd, so the vitality item prefab exists before the view
    /// is built.
    /// </summary>
    private void CreatePrefab()
    {
        m_PrefabLanternVit.CreateItemPrefab<LanternVitControlOld>();
    }

    public override void OnShowWnd(WndData wndData)
    {
        CreatePrefab();
        // Reset on every show, so a story type from an earlier show cannot trigger a replay again.
        mStoryType = (byte)LanternStroyType.None;
        if (wndData != null && wndData.ExData != null)
        {
            mStoryType = (byte)wndData.ExData;
        }
       
        _InitWnd();
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Tears down the section list and the picture list so that the next show rebuilds both from
    /// current LanternData.
    /// </summary>
    public override void OnHideWnd()
    {
        if (m_LanternSection.gameObject.activeSelf)
        {
            m_LanternSection.ClearSectionList();
            m_LanternSection.gameObject.SetActive(false);
        }

        if (m_PictureList != null)
        {
            // The GameObject is taken before m_PictureList is nulled, so Destroy still has a
            // reference after the component field is cleared.
            GameObject go = m_PictureList.gameObject;
            m_PictureList.ClearPictureList();
            m_PictureList = null;
            Destroy(go);
        }

        base.OnHideWnd();
    }

    /// <summary>
    /// Rebuilds the view with the same mStoryType as the last show, because only OnShowWnd changes
    /// it.
    /// </summary>
    public override void OnRefreshWnd()
    {
        _InitWnd();

        base.OnRefreshWnd();
    }

    /// <summary>
    /// bShowWholeUI stays true only when neither plot flag is set and no story type was passed; in
    /// that case the book opens from closed via OnClickBook. Any chosen plot or story skips the
    /// book-opening animation and turns blocking off at the end. For example, a saved main-plot
    /// choice runs ShowWholeUI and then RequestMainPlot.
    /// </summary>
    private void _InitWnd()
    {
        bool bShowWholeUI = true;
        if (m_LanternGuideMgr != null)
        {
            // The main camera is registered for the SingleMainStory guide step, which
            // RequestMainPlot later marks finished.
            m_LanternGuideMgr.AttachCamera(LanternGuideSmallStep.SingleMainStory, Camera.main);
        }
        else
        {
            Debug.LogError("Lantern guideMgr is null");
        }
        
        // 灯谜UI
        m_LanternInfo.InitToHide();

        // 主线地图还是专题地图
        if (LanternData.m_IsChooseMainPlot)
        {
            bShowWholeUI = false;
            m_bIsMainPlot = true;
            ShowWholeUI();
            // The world opened on the main plot enters it at the zone and stage already chosen
            // (an accepted invitation's, the stage just played); the main plot's button goes to
            // the player's best.
            RequestMainPlot();
        }
        // 专题地图
        else if (LanternData.m_IsChooseThemedPlot)
        {
            bShowWholeUI = false;
            m_bIsMainPlot = false;
            ShowWholeUI();
            ShowSection();
        }

        // 特殊剧情处理
        if (mStoryType != (byte)LanternStroyType.None)
        {
            // A story type cancels the closed-book opening even when no plot flag is set.
            bShowWholeUI = false;

            // 星际尘埃
            if (mStoryType == (byte)LanternStroyType.StarDust)
            {
                // The star dust flag is cleared before the click is replayed. Because of
                // DontRequireReceiver, SendMessage raises no error if m_LanternInfo has no
                // OnClickDustBtn.
                LanternData.m_StarDustStroy = false;
                m_LanternInfo.SendMessage("OnClickDustBtn", SendMessageOptions.DontRequireReceiver);
            }
            // 章节剧情
            else if (mStoryType == (byte)LanternStroyType.ZoneEnter && LanternData.m_CurZoneInfo != null)
            {
                // 主线地图，往回走
                if (m_bIsMainPlot)
                {
                    // The image, spine and book elements fade out while the map animation named in
                    // DoFadeOutToSection plays, and ShowSection runs afterwards.
                    List<LanternTweenAlphaType> typeList = new List<LanternTweenAlphaType>()
                    {
                        LanternTweenAlphaType.Image,
                        LanternTweenAlphaType.BookSpine,
                        LanternTweenAlphaType.MagicBook
                    };

                    DoFadeOutToSection(typeList, false);
                } 
                // 专题地图，直接进入剧情
                else
                {
                    // Opens the zone window at the stored current stage, as both current and next
                    // stage, without starting a game automatically.
                    LanternZoneWndParam zoneParam = new LanternZoneWndParam();
                    zoneParam.m_EnterZoneType = (byte)LanternEnterZoneType.Normal;
                    zoneParam.m_CurStage = LanternData.m_CurZoneInfo.m_CurStageIndex;
                    zoneParam.m_NextStage = LanternData.m_CurZoneInfo.m_CurStageIndex;
                    zoneParam.m_AutoStart = false;
                    UIMgr.ShowUISync(UIFlag.ui_lanternzone, zoneParam);
                }
            }
        }
        
        // When the book must open, blocking stays on through the opening animation and is turned
        // off later in ShowMainUI.
        if (bShowWholeUI)
        {
            m_GoBlocking.SetActive(true);
            m_GoMainExistBtn.SetActive(true);
            OnClickBook();
        }
        else
        {
            m_GoBlocking.SetActive(false);
        }
    }

    /// <summary>
    /// The listener is bound to enable and disable, so leaving the story UI resumes the guide only
    /// while this window is active.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        Messenger.AddListener("LanternGuide_QuitStoryUI", OnContinueGuide);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger.RemoveListener("LanternGuide_QuitStoryUI", OnContinueGuide);
    }

    /// <summary>
    /// Each server reply handled below continues a request sent by this class. The processors are
    /// registered once, when the component first starts.
    /// </summary>
    void Start()
    {
        // 请求主线/专题地图信息回包
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestMainStageListRes, OnGetMainStageList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestThemedStageListRes, OnGetThemedStageList);
        // 请求章节信息回包
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfo, OnGetInstanceZoneInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendInstanceZoneInfoFail, OnGetInstanceZoneInfoFail);
        // 请求剧情回包
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLanternStoryRes, OnGetLanternStory);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestLanternStoryFail, OnGetLanternStoryFail);
        // 请求关卡信息回包
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendZoneStageInfo, OnGetZoneStageInfo);
    }

    /// <summary>
    /// Updates the guide to the stage camera direction and shows the guide step that matches it.
    /// </summary>
    public void RefreshGuide(int cameraDir)
    {
        if (m_LanternGuideMgr != null)
        {
            m_LanternGuideMgr.RefreshStageCameraDir(cameraDir);
            m_LanternGuideMgr.ShowCurrentGuide();
        }
    }

    #region button

    /// <summary>
    /// Opens the 3D book only when the current scene has a LanternScene. ShowWholeUI runs as the
    /// book's completion callback, and ShowMainUI, which it calls, turns blocking off.
    /// </summary>
    private void OnClickBook()
    {
        if (CSceneBehaviour.Current != null)
        {
            LanternScene scene = CSceneBehaviour.Current.GetComponent<LanternScene>();
            if (scene != null)
            {
                m_GoBlocking.SetActive(true);
                m_GoMainExistBtn.SetActive(false);
                scene.OpenMagicBook(ShowWholeUI);
            }
        }
    }

    /// <summary>
    /// These wrappers let other objects register cameras and transforms for guide steps; nothing
    /// happens when the guide manager is missing.
    /// </summary>
    public void AttachGuideCamera(LanternGuideSmallStep step, Camera cam)
    {
        if (m_LanternGuideMgr != null)
        {
            m_LanternGuideMgr.AttachCamera(step, cam);
        }
    }

    public void AttachGuideTransform(LanternGuideSmallStep step, Transform trans, Transform[] tlbr)
    {
        if (m_LanternGuideMgr != null)
        {
            m_LanternGuideMgr.AttachTransform(step, trans, tlbr);
        }
    }

    /// <summary>
    /// Jumps to the player's best zone and stage, and the reply chain then opens the map there.
    /// </summary>
    private void OnClickMainPlotBtn()
    {
        // 进入主线地图
        LanternData.m_ChoosedZone = LanternData.m_MyBestZone;
        LanternData.m_ChoosedStage = LanternData.m_MyBestStage;
        RequestMainPlot();
    }

    /// <summary>
    /// Closes the SingleMainStory guide step if it is the current one, marks the main plot as seen
    /// and chosen, and asks for the main stage list. OnGetMainStageList handles the reply.
    /// </summary>
    private void RequestMainPlot()
    {
        if (LanternData.CurentGuideSmallStep == LanternGuideSmallStep.SingleMainStory)
        {
            if (m_LanternGuideMgr != null)
            {
                m_LanternGuideMgr.FinishedGuide(LanternGuideSmallStep.SingleMainStory);
            }
        }

        m_bIsMainPlot = true;
        LanternData.m_HasNewMainStage = false;
        // The two LanternData flags are always set as opposites here, so DoFadeOutToSection and
        // the handlers see exactly one plot chosen.
        LanternData.m_IsChooseMainPlot = m_bIsMainPlot;
        LanternData.m_IsChooseThemedPlot = !m_bIsMainPlot;

        GameMsg_C2S_RequestMainStageList msg = new GameMsg_C2S_RequestMainStageList();
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestMainStageListRes);
    }

    /// <summary>
    /// Moves the guide to its next step.
    /// </summary>
    private void OnClickStageBtn()
    {
        LanternData.Go2NextGuide();
    }

    /// <summary>
    /// 点击章节按钮，要求服务端返回对应章节数据
    /// </summary>
    /// <param name="zone">点击的章节</param>
    public void RequestZoneInfo(byte zone)
    {
        // 如果当前与上次点击章节不一样，则重新选择当前章节的第一个关卡
        if (LanternData.m_ChoosedZone != zone)
        {
            // Stage 0 means no stage recorded. OnGetInstanceZoneInfo then replaces it with the
            // server's current stage; for example, picking zone 3 after zone 2 stage 5 ends on
            // zone 3's current stage instead of 5.
            LanternData.m_ChoosedStage = 0;
        }
        GameMsg_C2S_RequestInstanceZoneInfo msg = new GameMsg_C2S_RequestInstanceZoneInfo();
        // Always asks for main-plot zone info. m_ChoosedZone itself is set only when the reply
        // arrives.
        msg.m_IsMainStage = true;
        msg.m_ZoneIndex = zone;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendInstanceZoneInfo, GameMsgType.MSG_S2C_SendInstanceZoneInfoFail);
    }

    private void OnClickThemedAreaBtn()
    {
        // The themed map opens only when the MagicLampTheme function switch is on; otherwise a tip
        // box explains that it is closed.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicLampTheme))
        {
            m_bIsMainPlot = false;
            LanternData.m_HasNewThemedStage = false;
            LanternData.m_IsChooseMainPlot = m_bIsMainPlot;
            LanternData.m_IsChooseThemedPlot = !m_bIsMainPlot;
            GameMsg_C2S_RequestThemedStageList msg = new GameMsg_C2S_RequestThemedStageList();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestThemedStageListRes);
        }
        else
        {
            string tipText = SystemTips.GetTipsContent("LanternThemeNotOpen");
            TipsBoxMgr.ShowOKTipsBox(tipText, null);
        }
    }

    /// <summary>
    /// Both side panels are activated before their init call and are hidden again by ShowWholeUI.
    /// </summary>
    private void OnClickLanternBoardBtn()
    {
        m_LanternBoard.gameObject.SetActive(true);
        m_LanternBoard.InitLanternBoard();
    }

    private void OnClickLanternNewsBtn()
    {
        m_LanternNews.gameObject.SetActive(true);
        m_LanternNews.InitLanternNews();
    }

    private void OnClickBackBtn()
    {
        // The camera direction is reset so that the next section view starts from direction 0
        // until a stage sets it again.
        m_nCurCameraDir = 0;

        m_LanternInfo.InitToHide();
        List<LanternTweenAlphaType> typeList = new List<LanternTweenAlphaType>()
        {
            LanternTweenAlphaType.Image,
            LanternTweenAlphaType.BookSpine,
            LanternTweenAlphaType.SectionBg,
            LanternTweenAlphaType.SectionBtn
        };

        // The fade reads the plot flags to pick HideMap or PreviousPage, so it must run before the
        // flags are cleared below. If the flags were cleared first, no fade would start and
        // ShowMainUI would never be called.
        DoFadeOutToSection(typeList, true);

        if (LanternData.m_IsChooseMainPlot)
        {
            // The zone window is closed only for the main plot; the themed plot leaves the book
            // for the zone window earlier.
            UIMgr.HideUI(UIFlag.ui_lanternzone);
        }

        LanternData.m_IsChooseMainPlot = false;
        LanternData.m_IsChooseThemedPlot = false;
        GameMsg_C2S_GetFriendContactInfo msg = new GameMsg_C2S_GetFriendContactInfo();
        NetworkMgr.SendMsg(msg);

        if (m_LanternGuideMgr != null)
        {
            m_LanternGuideMgr.ShowCurrentGuide();
        }
    }

    /// <summary>
    /// Clears the pictures, moves the single-player guide forward if it is unfinished, clears both
    /// plot choices, tells the server to quit the single game, and switches to the room scene.
    /// </summary>
    private void OnClickBackToWorld()
    {
        if (m_PictureList != null)
        {
            m_PictureList.ClearPictureList();
        }

        if (!LanternData.HasFinishedTargetGuide(ELanternGuideBigStep.Single))
        {
            LanternData.Go2NextGuide();
        }
        

        LanternData.m_IsChooseMainPlot = false;
        LanternData.m_IsChooseThemedPlot = false;

        // 请求离开灯谜房间
        GameMsg_C2S_QuitLanternSingleGame msg = new GameMsg_C2S_QuitLanternSingleGame();
        NetworkMgr.SendMsg(msg);

        // 重连时需要一个代表当前状态的MsgServerCmdBase包
        GameMsg_C2S_RequestMainStageList msg_2 = new GameMsg_C2S_RequestMainStageList();
        NetworkMgr.SendMsg(msg_2);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestMainStageListRes);

        // Marked as non-single before the scene switch, so the room scene does not treat the
        // player as being in single mode.
        RoomData.IsSingle = false;
        SceneSwitchMgr.TrySwitch(new RoomSceneSwitch(CreateRoomType.Unknown, null));
    }

    /// <summary>
    /// Creates the picture list once and parents it under the first player position of the scene's
    /// first stand position, with a fixed local offset. The component is taken even if parenting
    /// failed, and every call refreshes the list from LanternData.m_ListTotlePicName.
    /// </summary>
    private void ShowPictureList()
    {
        if (m_PictureList == null)
        {
            GameObject go = (GameObject)Instantiate(m_GoShowPicturePrefab, m_GoShowPicturePrefab.transform.position, m_GoShowPicturePrefab.transform.rotation);
            if (go != null)
            {
                // 获取当前场景
                CSceneBehaviour curScene = CSceneBehaviour.Current;
                if (curScene == null)
                {
                    Debug.LogError("LanternControl.ShowPictureList curScene can not be null");
                }
                // 站位信息
                else
                {
                    IStandPlayerPosition[] positionArr = curScene.StandPlayerPosition;
                    if (positionArr == null || positionArr.Length < 1)
                    {
                        Debug.LogError("LanternControl.ShowPictureList standPlayerPosition can not be empty");
                    }
                    else if (positionArr[0] == null)
                    {
                        Debug.LogError("LanternControl.ShowPictureList standPlayerPosition[0] can not be empty");
                    }
                    else
                    {
                        IStandPlayerPosition playerPosition = positionArr[0];
                        if (playerPosition == null)
                        {
                            Debug.LogError("LanternControl.ShowPictureList. playerPosition can not be null");
                        }
                        else
                        {
                            // 位置数组
                            Transform[] posArr = positionArr[0].PlayerPosition;
                            if (posArr != null && posArr.Length > 0)
                            {
                                go.transform.parent = posArr[0];
                                // The object is activated before its local transform is set, so
                                // the offset is applied under the new parent.
                                go.SetActive(true);
                                // 位置不一致是因为加载进去时，UITools.GetScreenScale()不对
                                go.transform.localPosition = new Vector3(-131, 0, 0);
                                go.transform.localRotation = Quaternion.identity;
                                go.transform.localScale = Vector3.one;
                            }
                            else
                            {
                                Debug.LogError("LanternControl.ShowPictureList. posArr can not be empty");
                            }
                        }
                    }
                }

                m_PictureList = go.GetComponent<LanternPictureList>();
            }
        }

        if (m_PictureList != null)
        {
            m_PictureList.gameObject.SetActive(true);
            m_PictureList.InitPictureList(LanternData.m_ListTotlePicName);
        }
        else
        {
            Debug.LogError("Lantern Picture List not Exsit !");
        }
    }

    /// <summary>
    /// Places a transform at the first player position of the first stand position, then passes the
    /// Scene_UI and UI layers to CommonFunc.SetLayer. It expects StandPlayerPosition to be set and
    /// its first entry to have at least one PlayerPosition.
    /// </summary>
    private void SetTransformToScene(Transform trans)
    {
        if(trans != null && CSceneBehaviour.Current != null)
        {
            IStandPlayerPosition[] standPlayerPosition = CSceneBehaviour.Current.StandPlayerPosition;
            if (standPlayerPosition.Length > 0 && standPlayerPosition[0] != null)
            {
                trans.position = standPlayerPosition[0].PlayerPosition[0].position;
                trans.rotation = standPlayerPosition[0].PlayerPosition[0].rotation;
                CommonFunc.SetLayer(trans.gameObject, GameLayer.Scene_UI, true, GameLayer.UI);
            }
        }
    }
    
    #endregion

    /// <summary>
    /// 显示整体UI
    /// </summary>
    private void ShowWholeUI()
    {
        // 让ui放到3D魔法书上
        SetTransformToScene(m_TransMainUI);
        SetTransformToScene(m_TransSectionUI);
        // 关闭其他ui
        m_LanternBoard.gameObject.SetActive(false);
        m_LanternNews.gameObject.SetActive(false);
        ShowMainUI();

        ShowGuide();
    }

    /// <summary>
    /// Shows the guide for the Single big step, or logs an error when the guide manager is missing.
    /// </summary>
    private void ShowGuide()
    {
        if (m_LanternGuideMgr != null)
        {
            m_LanternGuideMgr.ShowCurrentGuide(ELanternGuideBigStep.Single);
        }
        else
        {
            Debug.LogError("lanternguide component is null");
        }
    }

    /// <summary>
    /// Returns to the closed-book menu: it shows the pictures and cover, clears blocking, empties
    /// the section list, and shows the new-stage markers from LanternData. It also tells the scene
    /// that the fade-out has ended, because it serves as the callback of the back fade.
    /// </summary>
    private void ShowMainUI()
    {
        m_bBookOpened = false;
        // 图鉴UI
        ShowPictureList();

        m_GoMainCover.SetActive(true);
        m_GoMainExistBtn.SetActive(true);
        m_GoBlocking.SetActive(false);

        // 主界面上的小按钮
        m_LanternInfo.InitToHide();

        // 章节按钮
        if (m_LanternSection.gameObject.activeSelf)
        {
            m_LanternSection.ClearSectionList();
            m_LanternSection.gameObject.SetActive(false);
        }

        m_SpriteNewMainPlot.gameObject.SetActive(LanternData.m_HasNewMainStage);
        m_SpriteNewThemed.gameObject.SetActive(LanternData.m_HasNewThemedStage);

        if (CSceneBehaviour.Current != null)
        {
            LanternScene scene = CSceneBehaviour.Current.GetComponent<LanternScene>();
            if (scene != null)
            {
                scene.FinishTweenAlphaFadeOut();
            }
        }
    }

    /// <summary>
    /// Runs when the fade into the section ends. It hides the cover and pictures and builds the
    /// section list for the chosen plot. On the main plot, blocking stays on until
    /// FinishMoveCamera; on the themed plot it is turned off here.
    /// </summary>
    private void ShowSection()
    {
        m_bBookOpened = true;
        LanternData.m_IsChooseMainPlot = m_bIsMainPlot;
        LanternData.m_IsChooseThemedPlot = !m_bIsMainPlot;
        m_GoMainCover.SetActive(false);
        m_GoMainExistBtn.SetActive(false);

        m_LanternInfo.InitLanternInfo(m_bIsMainPlot);

        if (m_PictureList != null)
        {
            m_PictureList.gameObject.SetActive(false);
        }

        m_LanternSection.gameObject.SetActive(true);
        m_LanternSection.InitSectionList(m_bIsMainPlot, m_PictureList, m_nCurCameraDir);

        if (CSceneBehaviour.Current != null)
        {
            LanternScene scene = CSceneBehaviour.Current.GetComponent<LanternScene>();
            if (scene != null)
            {
                scene.FinishTweenAlphaFadeOut();
            }
        }

        // 这里如果是主线地图，进入游戏后默认切到对应的UI面板和镜头
        if (LanternData.m_IsChooseMainPlot)
        {
            FinishChangeMap();
        }
        else
        {
            m_GoBlocking.SetActive(false);
        }
    }

    /// <summary>
    /// Serves as the end of ShowSection and as the callback of LanternScene.ChangeMap. It turns the
    /// camera toward the chosen stage's direction and syncs the section list to that direction
    /// before moving.
    /// </summary>
    private void FinishChangeMap()
    {
        if (CSceneBehaviour.Current != null)
        {
            LanternScene scene = CSceneBehaviour.Current.GetComponent<LanternScene>();
            if (scene != null)
            {
                int dir = GetCameraDirection(LanternData.m_ChoosedStage);
                m_LanternSection.SetCurCameraDir(dir);
                scene.MoveCamerToStage(dir, FinishMoveCamera);
            }
        }
    }

    /// <summary>
    /// The left and right buttons are checked only after the camera stops, and blocking is lifted
    /// last so the player cannot click during the move.
    /// </summary>
    private void FinishMoveCamera()
    {
        m_LanternSection.CheckLeftRightBtn();        
        // 手动点击进入灯谜，检查剧情
        CheckStory();

        m_GoBlocking.SetActive(false);
    }

    /// <summary>
    /// Asks for the zone-entry story only when the chosen zone is activated and has one. The guide
    /// stops while OnGetLanternStory or its failure handler is pending.
    /// </summary>
    private void CheckStory()
    {
        LanternInstanceZoneBriefInfo zoneInfo = LanternData.GetZoneBriefInfoByIndex(LanternData.m_ChoosedZone);
        if (zoneInfo != null && zoneInfo.m_HasActivated && zoneInfo.m_HasStory)
        {
            GameMsg_C2S_RequestLanternStory msg = new GameMsg_C2S_RequestLanternStory();
            msg.m_StoryType = (byte)LanternStroyType.ZoneEnter;
            msg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
            msg.m_ZoneID = zoneInfo.m_ZoneIndex;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestLanternStoryRes, GameMsgType.MSG_S2C_RequestLanternStoryFail);

            if (m_LanternGuideMgr != null)
            {
                m_LanternGuideMgr.OnGuideStop();
            }
        }
    }

    /// <summary>
    /// The stage number wraps every 18, with a remainder of 0 counted as 18, and each block of six
    /// maps to one direction. For example, stage 7 or 25 gives index 7 and direction 2, while stage
    /// 0 or 36 gives 18 and direction 3. The result is always 1 to 3, and it is also stored in
    /// m_nCurCameraDir.
    /// </summary>
    public int GetCameraDirection(byte stage)
    {
        int dir = 0;

        byte index = (byte)(stage % 18);
        if (index == 0)
        {
            index = 18;
        }

        // 获取镜头方向
        if (index <= 6)
        {
            dir = 1;
        }
        else if (index <= 12)
        {
            dir = 2;
        }
        else if (index <= 18)
        {
            dir = 3;
        }

        // 记录方向
        m_nCurCameraDir = dir;

        return dir;
    }

    /// <summary>
    /// With showMainUI true, the fade returns to the main menu through HideMap or PreviousPage;
    /// with it false, it opens the section through ShowMap or NextPage. The plot flag chooses the
    /// animation. If neither flag is set, or the scene has no LanternScene, no fade or callback
    /// runs and blocking stays on.
    /// </summary>
    private void DoFadeOutToSection(List<LanternTweenAlphaType> typeList, bool showMainUI)
    {
        m_GoBlocking.SetActive(true);
        m_GoMainExistBtn.SetActive(false);
        if (CSceneBehaviour.Current != null)
        {
            LanternScene scene = CSceneBehaviour.Current.GetComponent<LanternScene>();
            if (scene != null)
            {
                if (showMainUI)
                {
                    if (LanternData.m_IsChooseMainPlot)
                    {
                        scene.DoTweenAlphaFadeOut(typeList, "HideMap", ShowMainUI);
                    }
                    else if (LanternData.m_IsChooseThemedPlot)
                    {
                        scene.DoTweenAlphaFadeOut(typeList, "PreviousPage", ShowMainUI);
                    }
                }
                else
                {
                    if (LanternData.m_IsChooseMainPlot)
                    {
                        scene.DoTweenAlphaFadeOut(typeList, "ShowMap", ShowSection);
                    }
                    else if (LanternData.m_IsChooseThemedPlot)
                    {
                        scene.DoTweenAlphaFadeOut(typeList, "NextPage", ShowSection);
                    }
                }
            }
        }

    }
    
    #region 网络

    /// <summary>
    /// Opens the zone window with no parameter, then asks for the chosen zone's info, and
    /// OnGetInstanceZoneInfo continues from there.
    /// </summary>
    private void OnGetMainStageList(GameMsgBase msg)
    {
        UIMgr.ShowUISync(UIFlag.ui_lanternzone, null);

        RequestZoneInfo(LanternData.m_ChoosedZone);
    }

    /// <summary>
    /// The themed flag was set by OnClickThemedAreaBtn, so this fade turns to the next page and
    /// ends in ShowSection.
    /// </summary>
    private void OnGetThemedStageList(GameMsgBase msg)
    {
        List<LanternTweenAlphaType> typeList = new List<LanternTweenAlphaType>()
        {
            LanternTweenAlphaType.Image,
            LanternTweenAlphaType.BookSpine,
            LanternTweenAlphaType.MagicBook
        };

        DoFadeOutToSection(typeList, false);
    }
    /// <summary>
    /// On the main plot, the zone index sent by the server replaces the local choice. An open book
    /// changes the map in place; a closed book fades open into the section. On the themed plot, the
    /// zone window opens at LanternData's current stage when one is stored.
    /// </summary>
    private void OnGetInstanceZoneInfo(GameMsgBase msg)
    {
        // 如果是主线地图
        if (m_bIsMainPlot)
        {
            // 在GameMsg_S2C_SendInstanceZoneInfo报文中还带有zone的详细信息
            GameMsg_S2C_SendInstanceZoneInfo sendMsg = msg as GameMsg_S2C_SendInstanceZoneInfo;
            if (sendMsg != null)
            {
                // 主线地图，选中的地图一定是服务器认第一个可选的地图
                LanternData.m_ChoosedZone = sendMsg.m_ZoneInfo.m_ZoneIndex;
                // 如果选中的关卡没有记录的话，暂时定义为第一个未完成的关卡，若都通关了，定义为最后一个关卡
                if (LanternData.m_ChoosedStage == 0)
                {
                    LanternData.m_ChoosedStage = sendMsg.m_ZoneInfo.m_CurStageIndex;
                }
            }

            if (m_bBookOpened)
            {
                if (CSceneBehaviour.Current != null)
                {
                    LanternScene scene = CSceneBehaviour.Current.GetComponent<LanternScene>();
                    if (scene != null)
                    {
                        m_GoBlocking.SetActive(true);
                        // Blocking stays on until FinishChangeMap moves the camera and
                        // FinishMoveCamera lifts it.
                        scene.ChangeMap(FinishChangeMap);
                    }
                }
            }
            else
            {
                List<LanternTweenAlphaType> typeList = new List<LanternTweenAlphaType>()
                {
                    LanternTweenAlphaType.Image,
                    LanternTweenAlphaType.BookSpine,
                    LanternTweenAlphaType.MagicBook
                };

                DoFadeOutToSection(typeList, false);
            }
        }
        // 专题地图
        else
        {
            LanternZoneWndParam zoneParam = new LanternZoneWndParam();
            zoneParam.m_EnterZoneType = (byte)LanternEnterZoneType.Normal;
            if (LanternData.m_CurZoneInfo != null)
            {
                zoneParam.m_CurStage = LanternData.m_CurZoneInfo.m_CurStageIndex;
                zoneParam.m_NextStage = LanternData.m_CurZoneInfo.m_CurStageIndex;
            }
            zoneParam.m_AutoStart = false;
            UIMgr.ShowUISync(UIFlag.ui_lanternzone, zoneParam);
        }
    }

    private void OnGetInstanceZoneInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_SendInstanceZoneInfoFail sendMsg = msg as GameMsg_S2C_SendInstanceZoneInfoFail;
        if (sendMsg != null)
        {
            // The server's error string is used as the tips key, and the text found under that key
            // is shown in an OK box.
            string tipContent = SystemTips.GetTipsContent(sendMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(tipContent, null);
        }
    }

    /// <summary>
    /// Finishes the choose-level guide step and opens the story window. The window gets a zone
    /// parameter for the stage that follows; only a StageStart story enters as AfterStory and
    /// starts automatically. On the themed plot, all UI is destroyed first.
    /// </summary>
    private void OnGetLanternStory(GameMsgBase msg)
    {
        GameMsg_S2C_RequestLanternStoryRes sendMsg = msg as GameMsg_S2C_RequestLanternStoryRes;
        if (sendMsg != null)
        {
            if (m_LanternGuideMgr != null)
            {
                // LanternGuideMgr is the property that returns m_LanternGuideMgr, so this is the
                // same object the null check tested.
                LanternGuideMgr.FinishedGuide(LanternGuideSmallStep.SingleChooseLv);
            }

            LanternStroyWndParam wndParam = new LanternStroyWndParam();
            wndParam.m_StroyType = sendMsg.m_StoryType;
            wndParam.m_ZoneID = sendMsg.m_ZoneID;
            wndParam.m_StageID = sendMsg.m_StageID;
            wndParam.m_UIFrom = this;
            // 传送剧情播放结束后进入灯谜的参数
            LanternZoneWndParam param = new LanternZoneWndParam();
            param.m_CurStage = sendMsg.m_StageID;
            param.m_NextStage = sendMsg.m_StageID;
            if (sendMsg.m_StoryType == (byte)LanternStroyType.StageStart)
            {
                param.m_EnterZoneType = (byte)LanternEnterZoneType.AfterStory;
                param.m_AutoStart = true;
            }
            wndParam.m_Param = param;

            // 立刻ShowUISync，防止在地图上显示剧情
            if (!LanternData.m_IsChooseMainPlot)
            {
                UIMgr.DestoryAllUI();
            }
            UIMgr.ShowUISync(UIFlag.ui_lanternstory, wndParam);
        }
    }

    /// <summary>
    /// A failed star dust story replays the star dust click. A failed zone-entry story on the
    /// themed plot asks for the zone info again, so the zone opens without its story.
    /// </summary>
    private void OnGetLanternStoryFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestLanternStoryFail sendMsg = msg as GameMsg_S2C_RequestLanternStoryFail;
        if (sendMsg != null)
        {
            // 播放星际尘埃剧情失败，重新点击星际尘埃
            if (sendMsg.m_StoryType == (byte)LanternStroyType.StarDust)
            {
                LanternData.m_StarDustStroy = false;
                m_LanternInfo.SendMessage("OnClickDustBtn", SendMessageOptions.DontRequireReceiver);
            }
            // 播放章节剧情失败，强制进入灯谜
            else if (sendMsg.m_StoryType == (byte)LanternStroyType.ZoneEnter && LanternData.m_IsChooseThemedPlot)
            {
                GameMsg_C2S_RequestInstanceZoneInfo zoneMsg = new GameMsg_C2S_RequestInstanceZoneInfo();
                zoneMsg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
                zoneMsg.m_ZoneIndex = LanternData.m_ChoosedZone;
                NetworkMgr.SendMsg(zoneMsg);
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendInstanceZoneInfo, GameMsgType.MSG_S2C_SendInstanceZoneInfoFail);
            }
        }
    }

    /// <summary>
    /// 请求关卡信息回包
    /// </summary>
    private void OnGetZoneStageInfo(GameMsgBase msg)
    {
        // Only completes the choose-level guide step; the stage data in the message is not read
        // here.
        if (m_LanternGuideMgr != null)
        {
            m_LanternGuideMgr.FinishedGuide(LanternGuideSmallStep.SingleChooseLv);
        }
    }
    #endregion

    /// <summary>
    /// Called through the LanternGuide_QuitStoryUI message, and shows the current guide step again
    /// after the story UI closes.
    /// </summary>
    void OnContinueGuide()
    {
        if (m_LanternGuideMgr != null)
        {
            m_LanternGuideMgr.ShowCurrentGuide();
        }
    }
}

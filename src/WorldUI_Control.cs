/*
 * Runs the main world screen. Showing or refreshing the window starts InitToShow on the shared UI
 * coroutine runner. That routine first runs _InitWnd to wire docks, buttons, chat and listeners
 * and to send the enter-zone request. It then either opens follow-up windows through OpenOtherUI
 * or resumes the new-player guide, depending on NewGuideData.m_GuideStepComplete. It ends by
 * reporting world entry and setting ReadyShow. OnHideWnd removes the listeners _InitWnd added,
 * while Start registers network handlers once for compensation rewards, nearby players and
 * guide-step results.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.AntiAddictionTip;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Guide;
using NewGuideStep = PrideLor.Client.Common.NewGuideStep;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.OldUserLegalize;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Signin;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Visitor;
using PrideLor.Client.Logic.ExtraRes;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.SignIn;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.VIP;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using PrideLor.Client.Logic.Chat;
using UnityEngine;

public class WorldUI_Control : UIMenuWnd
{
    /// <summary>
    /// This window's flag; OpenUI passes it as the owner of windows it opens, and OpenOtherUI uses
    /// it with UIMgr.HideUI and UIMgr.IsUIShowing.
    /// </summary>
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_world;
        }
    }
    #region 繼承UIMenuWnd方法
    /// <summary>
    /// Setup runs inside a coroutine, so it is spread over frames and not finished when this method
    /// returns.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        VisitorRewardData.IsInCreatRole = false;
        UICoroutine.uiCoroutine.StartCoroutine(InitToShow());
    }

    void _InitWnd()
    {
        // Cleared on every init so that a hide decision from an earlier first-entry pass does not
        // block the star show and LWStar guides on later passes.
        m_IsNeedHideGuide = false;
        // The shared media player and message box are attached to this window's docks and detached
        // again in OnHideWnd.
        MediaPlayerMgr.AttachMedia(m_MediaPlayerDock);
        MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock, m_MsgBoxDock.localScale);
        SetThirdBtn();

        //请求进入场景
        EnterZone();
        //领奖通知
        SetRecompenstate();

        HideForIOSReview();
        HideBtn();
        SetAdultBtn();

        if (m_ShortCutArea != null)
        {
            m_ShortCutArea.InitShortCut();
        }
        if (m_ShortCutBoard != null)
        {
            m_ShortCutBoard.InitShortCut();
        }

        // The chat control is built from its prefab only once; later inits reuse it and only call
        // Init again.
        if (m_ChatUI_HSCtrl == null)
        {
            m_ChatUI_HSCtrl = m_PrefabHSCtrl.CreateItemPrefab<ChatUI_HSCtrl>();
            m_ChatUI_HSCtrl.SetBelongUI(false, EChatWindowState.Button, UIID);
        }

        if (m_ChatUI_HSCtrl != null)
            m_ChatUI_HSCtrl.Init();

        // The unlock toast is shown only when there is pending unlock info and the main player and
        // its attributes are loaded.
        if (NewGuideData.UnlockInfo != null)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null && mainPlayer.RoleAttr != null)
            {
                DynamicPrefabMgr.Instance.UnlockFuncMgr.ShowToast(NewGuideData.UnlockInfo);
            }
        }
        // Re-runs SetAdultBtn whenever the adult state changes; OnHideWnd removes this
        // subscription.
        ThirdData.m_AdultCallBk += SetAdultBtn;

        if (m_NewGuideMgr != null)
            m_NewGuideMgr.AddHideGuideDialogListener();

        // Messenger listeners are keyed by string; the keys and handlers must match those removed
        // in OnHideWnd, or the handlers stay registered.
        PrideLor.Client.Common.Messengers.Messenger<bool>.AddListener("Feedback", ShowFeedbackMark);
        // Sets the starting state of the feedback mark; later "Feedback" messages switch it
        // through ShowFeedbackMark.
        m_FeedBack.gameObject.SetActive(GameSettingData.IsShowFeedback);

        PrideLor.Client.Common.Messengers.Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        PrideLor.Client.Common.Messengers.Messenger<bool>.AddListener("RECOMPENSTATEMOVE", RecompenstateMove);
    }

    public override void OnHideWnd()
    {
        MediaPlayerMgr.DettachMedia();
        MsgBoxUI_BoxCtrl.DettachMsgBox();
        // The exit-world message is sent on every platform except WL91.
        if (PCommonLogic.PlatformID != Platform_Type.WL91)
        {
            PCommonLogic.SendExitWorldMessage();
        }
        ThirdData.m_AdultCallBk -= SetAdultBtn;

        if (m_NewGuideMgr != null)
            m_NewGuideMgr.RemoveHideGuideDialogListener();

        PrideLor.Client.Common.Messengers.Messenger<bool>.RemoveListener("Feedback", ShowFeedbackMark);
        PrideLor.Client.Common.Messengers.Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        PrideLor.Client.Common.Messengers.Messenger<bool>.RemoveListener("RECOMPENSTATEMOVE", RecompenstateMove);

        // The business card controller exists only after CreatePersonBoard has run, so it is
        // released only when present.
        if (m_BusinessCardCtrl != null)
        {
            m_BusinessCardCtrl.Release();
        }
        base.OnHideWnd();
    }

    public override void OnRefreshWnd()
    {
        // A refresh reruns the full show sequence, including _InitWnd and the enter-zone request.
        UICoroutine.uiCoroutine.StartCoroutine(InitToShow());
    }
    #endregion

    [SerializeField]
    private Camera m_Camera;

    [SerializeField]
    private UILabel m_CurrentLine;

    [SerializeField]
    private UIImageButton m_ThirdBtn;

    [SerializeField]
    private UIImageButton m_RechargeBtn;

    [SerializeField]
    private Transform m_MediaPlayerDock;

    [SerializeField]
    private Transform m_MsgBoxDock;

    [SerializeField]
    private GameObject m_BtnLuckDraw;
    [SerializeField]
    private GameObject m_AdultBtn;
    [SerializeField]
    private Camera m_MainCamera;
    [SerializeField]
    private GameObject m_Recompenstate;

    /// <summary>
    /// Source and destination local positions, move time and easing that RecompenstateMove uses to
    /// slide the compensation icon.
    /// </summary>
    [SerializeField]
    private Vector3 m_RecompenstateSrcPos = Vector3.zero;
    [SerializeField]
    private Vector3 m_RecompenstateDstPos = Vector3.zero;
    [SerializeField]
    private float m_RecompenstateMoveTime;
    [SerializeField]
    private iTween.EaseType m_RecompenstateEaseType = iTween.EaseType.easeOutSine;
    /// <summary>
    /// Not read by any of the methods shown here.
    /// </summary>
    private Vector3 m_m_Recompenstate = Vector3.zero;

    [SerializeField]
    private UIImageButton m_BtnEnterLBS;

    [SerializeField]
    private GameObject m_SwitchPlayer;


    [SerializeField]
    private UISprite m_FeedBack;

    [SerializeField]
    private PlayMakerFSM m_MainIconsPlayMaker;

    [SerializeField]
    private WorldUI_ShortCut m_ShortCutArea;

    [SerializeField]
    private ShortCut_Control m_ShortCutBoard;

    [SerializeField]
    private CreatePrefab m_PersonBoardControl;

    [SerializeField]
    private CreatePrefab m_PrefabHSCtrl;

    /// <summary>
    /// Guide target transforms, handed to NewGuideData together with m_Camera in Start.
    /// </summary>
    [SerializeField]
    private Transform[] m_TergetFuncPos;

    [SerializeField]
    private NewGuideMgr m_NewGuideMgr;

    private ChatUI_HSCtrl m_ChatUI_HSCtrl = null;
    /// <summary>
    /// Set only by OpenOtherUI on the first world entry; InitToShow checks it to skip the star show
    /// and LWStar guides on that pass.
    /// </summary>
    private bool m_IsNeedHideGuide = false;

    /// <summary>
    /// Taken from the personal board in CreatePersonBoard and released in OnHideWnd.
    /// </summary>
    private BusinessCardMain m_BusinessCardCtrl;

    /// <summary>
    /// Start runs once for the component, so these network handlers remain registered across hide
    /// and show cycles; both the sync message and the success message only refresh the icon's
    /// visibility.
    /// </summary>
    void Start()
    {
        if (m_Camera != null && m_TergetFuncPos != null)
        {            
             NewGuideData.AddFunctionPos(m_TergetFuncPos, m_Camera);
        }

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRecompenstateData, ShowRecompenState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRecompenstateSuc, ShowRecompenState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRecompenstateFail, OnGetRecompenstateFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NearbyPlayers, OnGetNearbyPlayers);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GuideStepRes, RefreshNewGuideArrow);
    }

    /// <summary>
    /// Builds the personal board and drives the business card's Load enumerator by hand. Each value
    /// Load yields is passed on, so the caller waits on whatever Load waits on. If the prefab or
    /// its card controller is missing, the routine ends without yielding.
    /// </summary>
    IEnumerator CreatePersonBoard()
    {
        PersonalBoard_MainControl ctrl = m_PersonBoardControl.CreateItemPrefab<PersonalBoard_MainControl>();
        if (ctrl != null)
        {
            ctrl.SetBelongUI(this);
            m_BusinessCardCtrl = ctrl.BusinessCardCtrl;
            if (m_BusinessCardCtrl != null)
            {
                IEnumerator itor = m_BusinessCardCtrl.Load();
                while (itor.MoveNext())
                {
                    yield return itor.Current;
                }
            }
        }
    }

    //从别的界面回到世界需要刷新数据 更新自己信息的界面 打开依赖签到活动的界面 主要是首页小窗类似广告的界面
    IEnumerator  InitToShow()
    {    
        // _InitWnd runs in the same frame the coroutine starts, before any yield.
        _InitWnd();
        //客户端记录切换分线的时候要判断是否有新人引导，如果没有，则显示正常的，如果有新人引导，则读取主角身上的数据
        if (CommonLogicData.MainPlayer != null)
        {
            // Records the current line's ID, name and audition flag from the role attributes, and
            // shows the line name on the label.
            SwitchLineData.SetCurrentLine(CommonLogicData.MainPlayer.RoleAttr.CurLineID, CommonLogicData.MainPlayer.RoleAttr.CurLineName, CommonLogicData.MainPlayer.RoleAttr.EnableAudition);
            m_CurrentLine.text = CommonLogicData.MainPlayer.RoleAttr.CurLineName;
            IEnumerator itor = null;
            // Guide done: open follow-up windows, then the optional guides. Guide pending: build
            // the board and show the guide arrow.
            if (NewGuideData.m_GuideStepComplete)
            {
                itor = OpenOtherUI();
                while (itor.MoveNext())
                {
                    // This yields null for every step instead of itor.Current, so each step of
                    // OpenOtherUI takes one frame whatever it yielded.
                    yield return null;
                }

                // On the first world entry OpenOtherUI sets this flag, so these guides are skipped
                // for that pass.
                if(!m_IsNeedHideGuide)
                {
                    ShowStarShowGuide();
                    ShowLWStarGuide();
                }
            }
            else
            {
                itor = CreatePersonBoard();
                while (itor.MoveNext())
                {
                    yield return itor.Current;
                }
                ShowNewGuideArrow();//提示首页新人引导箭头
            }           
        }

        // Sent even when no main player exists, after every follow-up window has been handled.
        PCommonLogic.SendEnterWorldMessage();
        ReadyShow = true;
    }
       
    /// <summary>
    /// The else-if chain opens at most one follow-up per entry, in this order: visitor login tips,
    /// old-user legalize prompt, extra resource check, exchange seal rewards, visitor reward
    /// request. A visitor who still needs tips on another platform matches the first branch but
    /// gets nothing opened on that entry.
    /// </summary>
    IEnumerator SecondEnterOpenUI()
    {
        if (ThirdData.CurUserType == UserType.VisitorUser && VisitorRewardData.NeedShowTips)
        {
            if (PCommonLogic.PlatformID == Platform_Type.LORDAFEN || PCommonLogic.PlatformID == Platform_Type.IOS)
            {
                VisitorTipsParam visitorData = new VisitorTipsParam();
                // The visitor tips window opens with the LoginSuc type, and only on LORDAFEN or
                // IOS platforms.
                visitorData.tipsType = PrideLor.Client.Common.VisitorTipsType.LoginSuc;
                IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_vistiortips, visitorData);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        else if (OldUserLegalizeData.LegalizeNeedShow && ThirdData.CurUserType == UserType.OldUser)
        {
            GameExitControl.ShowYesNoBox(OldUserLegalizeData.GetTips(), OldUserLegalizeData.OpenLegalizePage, null);
            // Cleared right after the prompt is queued, so it is shown once.
            OldUserLegalizeData.LegalizeNeedShow = false;
        }
        else if (!NewGuideData.m_GuideBlocking && InstanceBase<ExtraResLogic>.Instance.NeedCheckExtraRes())
        {   
            if (InstanceBase<ExtraResLogic>.Instance.NeedCheckExtraRes())
            {
                 // ShowNewGuideArrow is passed as the callback, so the guide arrow is refreshed
                 // after the resource check.
                 InstanceBase<ExtraResLogic>.Instance.CheckExtraRes(ShowNewGuideArrow);                 
            }
        }
        else if (AllActivityData.m_ExchangeSealInfo.mListRewardElem.Count > 0)
        {
            IEnumerator itor = UIMgr.ShowUIAsync(UIFlag.ui_exchangeseal, null);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else if (VisitorRewardData.NeedShowReward)
        {
            // Handled only when no earlier branch matched, so the reward request can wait for a
            // later entry.
            VisitorLogic.RequsetTouristReward();
        }      
    }

    #region 世界主面板事件
    void SetThirdBtn()
    {
        bool isShow = false;
        string spriteName = string.Empty;

        if (isShow)
        {
            m_ThirdBtn.gameObject.SetActive(true);
            m_ThirdBtn.target.spriteName = spriteName;
            m_ThirdBtn.target.cachedTransform.localScale = GlobalFunc.SpriteScale(m_ThirdBtn.target.atlas, m_ThirdBtn.target.spriteName);
            m_ThirdBtn.normalSprite = spriteName;
            m_ThirdBtn.hoverSprite = spriteName;
            m_ThirdBtn.pressedSprite = spriteName;
        }
        else
            m_ThirdBtn.gameObject.SetActive(false);
    }
    void EnterZone()
    {
        GameMsg_C2S_EnterZone msg = new GameMsg_C2S_EnterZone();
        // Enter-zone is requested with location 0.
        msg.m_nLocation = 0;
        NetworkMgr.SendMsg(msg);
    }

    void OnClickSwitchLineBtn()
    {
        OpenUI(UIFlag.ui_switchline, null);
    }

    void ClickDanceGroupHall()
    {
        OpenUI(UIFlag.ui_dancegrouphall, null);
    }

    void OnClickThirdBtn()
    {
        PCommonLogic.SendUserCenterMessage();
    }

    /// <summary>
    /// Handles the VIP result string. "UCNetError" shows the tip stored under that key. Any other
    /// string is split on "&amp;@&amp;" and its first field is parsed as the level. For example,
    /// "3&amp;@&amp;x" gives level 3, while a non-numeric first field reports nothing.
    /// </summary>
    void getUCVIPInfoFromUC(string result)
    {
        if (result.Equals("UCNetError"))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(result));
            return;
        }
        Regex r = new Regex("&@&");
        string[] resultArray = r.Split(result);
        string vipLevel = resultArray[0];
        int level = 0;
        if (int.TryParse(vipLevel, out level))
        {
            ReportUCVipLevel(level);
        }
    }
    /// <summary>
    /// Negative levels are ignored. Level 0 is stored and sent without waiting. Levels above 0 also
    /// start a wait for the reward-status success or failure reply.
    /// </summary>
    void ReportUCVipLevel(int vipLevel)
    {
        if (vipLevel >= 0)
        {
            UCVIPData.getInstance().UCVIPLevel = vipLevel;
            NetworkMgr.SendMsg(new GameMsg_C2S_GetUCVIPStatue()
            {
                level = vipLevel
            });
            if (vipLevel > 0)
            {
                MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc, GameMsgType.MSG_S2C_GetUCVIPRewardStatueFail });
            }
        }
    }
    void OnClick_GameSetting()
    {
        OpenUI(UIFlag.ui_allgamesetting, null);
    }

    private void HideForIOSReview()
    {
        // When the HideForIos switch is on, the luck draw and third-party buttons are hidden.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
        {
            m_BtnLuckDraw.gameObject.SetActive(false);
            m_ThirdBtn.gameObject.SetActive(false);
        }
    }

    void HideBtn()
    {
        // The recharge button needs both the server Recharge switch and the local charge setting.
        // The luck draw and LBS buttons each follow their own switch, and the switch-player object
        // is always hidden.
        m_RechargeBtn.gameObject.SetActive(PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && PrideLor.Client.Data.Setting.SystemSetting.IsOpenCharge());
        m_BtnLuckDraw.gameObject.SetActive(PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LuckyDraw));

        m_BtnEnterLBS.gameObject.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LBS));

        m_SwitchPlayer.SetActive(false);
    }

    void SetAdultBtn()
    {
        // Shown only when ThirdData.Adult is 0; any other value hides the button.
        m_AdultBtn.SetActive(ThirdData.Adult == 0 ? true : false);
    }
    void SetRecompenstate()
    {
        // Visibility follows RecompenstateData.m_IsOpen; this runs on init and after every sync,
        // success and failure reply.
        m_Recompenstate.SetActive(RecompenstateData.m_IsOpen);
    }

    void OnClickRecompenstate()
    {
        // The reply arrives later through the handlers registered in Start.
        GameMsg_C2S_GetRecompenstate msg = new GameMsg_C2S_GetRecompenstate();
        NetworkMgr.SendMsg(msg);
    }

    void ShowRecompenState(GameMsgBase msg)
    {
        SetRecompenstate();
    }

    void OnGetRecompenstateFail(GameMsgBase msg)
    {
        // Replies of any other type are ignored; the error string is used as a tips key before
        // visibility is refreshed.
        GameMsg_S2C_GetRecompenstateFail failMsg = msg as GameMsg_S2C_GetRecompenstateFail;
        if (failMsg != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(failMsg.m_strError));
            SetRecompenstate();
        }
    }

    void OnClickEnterLBS()
    {        
        // Does nothing unless the LBS setting exists. A nonzero value means enabled: the location
        // is updated, nearby players are requested and a wait starts for the reply. Zero shows the
        // LBS_Disabled tip.
        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.LBS))
        {
            if (PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.LBS] != 0)
            {
                MainLogic.OnUpdateLocation(MainLogic.GetMainPlayerPosition());
                GameMsg_C2S_GetNearbyPlayers msg = new GameMsg_C2S_GetNearbyPlayers();
                msg.m_LBSGetInfoType = 0;
                NetworkMgr.SendMsg(msg);
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_NearbyPlayers);
            }
            else
            {
                string tips = SystemTips.GetTipsContent("LBS_Disabled");
                TipsBoxMgr.ShowOKTipsBox(tips);
            }
        }
    }

    void OnGetNearbyPlayers(GameMsgBase msg)
    {
        GameMsg_S2C_NearbyPlayers NearbyMsg = msg as GameMsg_S2C_NearbyPlayers;
        if (NearbyMsg != null)
        {
            // Only replies whose info type is WorldUI_EnterMap open the map here; other
            // nearby-player replies are left to other handlers.
            if (NearbyMsg.m_LBSGetInfoType == (byte)LBSGetInfoType.WorldUI_EnterMap)
            {
                OnEnterMap();
            }
        }
    }

    private void OnEnterMap()
    {
        //这里做一个特殊处理，发到扩展SDK的信息：
        //格式：昵称，性别，角色id，x， y # 昵称，性别，角色id，x， y # 昵称，性别，角色id，x， y 
        //男性性别标示为 0 女性性别标示为 1
        StringBuilder sb = new StringBuilder();

        // A player with name P1, female, ID 42 at (1.5, 2) is written as "P1,1,42,1.5,2#". Null
        // entries are logged and skipped.
        List<NearbyPlayer> LBSInfo = FriendData.m_nearbyPlayerList;
        for (int i = 0, count = LBSInfo.Count; i < count; i++)
        {
            NearbyPlayer player = LBSInfo[i];
            if (player != null)
            {
                sb.Append(player.m_strRoleName + ",");
                // Every sex value other than Male is encoded as 1.
                sb.Append(player.m_nSex == (byte)Sex_Type.Male ? "0," : "1,");
                sb.Append(player.m_nRoleID.ToString() + ",");
                sb.Append(player.m_fX.ToString() + ",");
                sb.Append(player.m_fY.ToString() + "#");
            }
            else
            {
                Debug.LogError("WorldUI_Control OnEnterMap failed.NearbyPlayer can not be null.");
            }
        }

        string ownPlayerInfo = string.Empty;

        string name = "default,";
        string sex = "0,";
        string id = "1,";
        PlayerBase mainPlayer=CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleAttr != null)
        {
            PlayerAttr attr = mainPlayer.RoleAttr;
            name = attr.RoleName + ",";
            sex = attr.IsBoy ? "0," : "1,";              //男性性别标示为 0 女性性别标示为 1
            id = attr.RoleID.ToString() + ",";
            // The player's own record uses the same field order, with the position taken from
            // FriendData.m_OwnPlayerPostion.
            ownPlayerInfo = name + sex + id + FriendData.m_OwnPlayerPostion.x + "," + FriendData.m_OwnPlayerPostion.y + "#";

            // Uses Unity's Android bridge to get the current activity and call its Java getUserLBS
            // method with the nearby list and the player's own record. The using blocks dispose
            // both Java references.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject camera = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                //LBS地图接口
                camera.Call("getUserLBS", sb.ToString(), ownPlayerInfo);
            }
        }
        else
        {
            Debug.LogError("MainPlayer reference miss, can not enter map");
        }
    }
    #endregion

    /// <summary>
    /// Each guide-step reply from the server reruns the arrow logic.
    /// </summary>
    void RefreshNewGuideArrow(GameMsgBase msg)
    {
        ShowNewGuideArrow();
    }

    /// <summary>
    /// Acts only in a scene that has a WorldScene, at least two stand positions, an unfinished
    /// guide and a guide manager. For the HaveADance step 3 dock and the Mall dock 7, it first
    /// re-points the arrow and the top-left and bottom-right bounds at scene stand positions, using
    /// the scene camera and the Scene_UI layer. It then continues or re-shows the guide.
    /// </summary>
    void ShowNewGuideArrow()
    {       
        if (CSceneBehaviour.Current != null)
        {
            WorldScene cwordScene = CSceneBehaviour.Current.GetComponent<WorldScene>();
            if (cwordScene != null)
            {
                // Index 1 must exist and be non-null, since the docks below read stand positions
                // from it.
                if (CSceneBehaviour.Current.StandPlayerPosition.Length > 1)
                {
                    IStandPlayerPosition[] StandPlayerPosition = CSceneBehaviour.Current.StandPlayerPosition;
                    if (StandPlayerPosition != null && StandPlayerPosition.Length > 1 && StandPlayerPosition[1] != null)
                    {
                        if (!NewGuideData.m_GuideStepComplete)
                        {
                            if (m_NewGuideMgr != null)
                            {
                                if (NewGuideData.m_NewGuideStep == NewGuideStep.HaveADance && NewGuideData.m_CurrentStep == 3)
                                {
                                    NewGuideDock dock = m_NewGuideMgr.GetGuideDock(NewGuideData.m_NewGuideStep, 3);
                                    dock.m_ArrowNode = CommonLogicData.CurrentSceneBehaviour.GetStandPlayerPosition(1, 0);
                                    dock.m_DockTL = CommonLogicData.CurrentSceneBehaviour.GetStandPlayerPosition(2, 0);
                                    dock.m_DockBR = CommonLogicData.CurrentSceneBehaviour.GetStandPlayerPosition(2, 1);
                                    dock.m_Camera = CSceneBehaviour.Current.CameraControl.TargetCamera;
                                    dock.m_GameLayer = GameLayer.Scene_UI;
                                }

                                if (NewGuideData.m_NewGuideStep == NewGuideStep.Mall)
                                {
                                    NewGuideDock dock = m_NewGuideMgr.GetGuideDock(NewGuideData.m_NewGuideStep, 7);
                                    dock.m_ArrowNode = CommonLogicData.CurrentSceneBehaviour.GetStandPlayerPosition(1, 2);
                                    dock.m_DockTL = CommonLogicData.CurrentSceneBehaviour.GetStandPlayerPosition(2, 2);
                                    dock.m_DockBR = CommonLogicData.CurrentSceneBehaviour.GetStandPlayerPosition(2, 3);
                                    dock.m_Camera = CSceneBehaviour.Current.CameraControl.TargetCamera;
                                    dock.m_GameLayer = GameLayer.Scene_UI;
                                }

                                // Step 0 means the current guide has not started, so it is
                                // continued. For Mishu the counter moves to 1 first. Any other
                                // step re-shows the guide at its current step.
                                if (NewGuideData.m_CurrentStep == 0)
                                {
                                    if (NewGuideData.m_NewGuideStep == NewGuideStep.Mishu)
                                    {
                                        NewGuideData.m_CurrentStep = 1;
                                    }
                                    m_NewGuideMgr.ContineNewGuide();
                                }
                                else
                                {
                                    m_NewGuideMgr.ShowCurNewGuide();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void FinishGuideStep(NewGuideStep guideType, byte step)
    {
        // Does nothing when this window has no guide manager.
        if (m_NewGuideMgr != null)
        {
            m_NewGuideMgr.FinishiGuide(guideType, step);
        }
    }

    bool GetSignInState()
    {
        // Counts sign-in entries in the NeedSign state and skips nulls. Returns true if at least
        // one is found, and false for an empty list.
        bool canShow = false;
        int signinTimes = 0;
        for (int i = 0; i < SigninData.m_SigninParamList.Count; i++)
        {
            SigninParam sData = SigninData.m_SigninParamList[i];
            if (sData != null)
            {
                if (sData.m_SigninState == SigninState.NeedSign)
                {
                    signinTimes++;
                }
            }
        }

        if (signinTimes > 0)
        {
            canShow = true;
        }
        return canShow;
    }

    void OnClickSwtichPlayer()
    {
    }

    void ShowFeedbackMark(bool isShow)
    {
        // Handler for the "Feedback" message; the bool sets the mark's visibility directly.
        m_FeedBack.gameObject.SetActive(isShow);
    }

    #region 
    
    public void OnClick_MainIconsBar()
    {           
        if (m_MainIconsPlayMaker == null)
        {
            Debug.Log("WorldUI_Control OnClick_MainIconsBar,m_MainIconsPlayMaker can not be null.");
            return;
        }
    }

    bool HasUnReceivedFresherReward()
    {
        bool isHasUnReceivedReward = false;
        // Reads the state of the current fresher-reward day and is true only when that state is
        // UnReceived.
        FresherRewardState rewardStatic = AllActivityData.m_FresherRewardDataInfo.GetStateById(AllActivityData.m_FresherRewardDataInfo.m_CurrentDay);
        if (rewardStatic == FresherRewardState.UnReceived)
        {
            isHasUnReceivedReward = true;
        }
        return isHasUnReceivedReward;
    }
    #endregion

    #region Control世界主面板下一次打开的其他UI
    void OpenUI(UIFlag flag, object exData = null)
    {
        // Opens synchronously with this window as the owner.
        UIMgr.ShowUISync(flag, exData, UIID);
    }

    /// <summary>
    /// On the first world entry it clears FirstEnterWorld, so later passes take the other branch.
    /// It also hides this window, starts the visitor or old-user timers and runs
    /// MainLogic.FirstEnterOpenUI. On later entries inside a world scene it runs SecondEnterOpenUI
    /// and shows any pending anti-addiction tips. Outside a world scene it sends feedback info.
    /// </summary>
    IEnumerator OpenOtherUI()
    {
        IEnumerator itor = null;
        if (MainLogic.FirstEnterWorld)
        {
            m_IsNeedHideGuide = true;
            MainLogic.FirstEnterWorld = false;
            // Hides this window before the first-entry windows open; the board at the end is then
            // built only if something shows this window again.
            UIMgr.HideUI(UIID);
            if (ThirdData.CurUserType == UserType.VisitorUser)
            {
                VisitorRewardData.NeedTiming = true;
            }
            if (ThirdData.CurUserType == UserType.OldUser)
            {
                string countDownTime = SystemTips.GetTipsContent("LegalizeTipsTime");
                float nTime = 0.0f;
                // If the tips text is not a number, the existing LegalizeTipsTime is kept, but
                // timing is still turned on.
                if (float.TryParse(countDownTime, out nTime))
                {
                    OldUserLegalizeData.LegalizeTipsTime = nTime;
                }
                OldUserLegalizeData.LegalizeNeedTiming = true;
            }
            itor = MainLogic.FirstEnterOpenUI();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (worldScene != null)
            {
                itor = SecondEnterOpenUI();
                while (itor.MoveNext())
                {
                    yield return null;
                }

                if (PrideLor.Client.Logic.AntiAddictionTip.AntiAddictionData.NeedShowTips)
                {
                    // The anti-addiction text goes both to a toast and to the system chat channel,
                    // and the flag is cleared so it is shown once.
                    DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(PrideLor.Client.Logic.AntiAddictionTip.AntiAddictionData.AntiAddictionTips, 4.0f);
                    ChatData.AddChatHint(ChatChannel.System, PrideLor.Client.Logic.AntiAddictionTip.AntiAddictionData.ChatAntiAddictionTips);
                    PrideLor.Client.Logic.AntiAddictionTip.AntiAddictionData.NeedShowTips = false;
                }
            }
            else
            {
                PFeedbackLogic.SendFeedBackInfo();
            }
        }

        //如果没有任何UI加载了则检查公告栏是否需要打开
        if (UIMgr.IsUIShowing(UIID))
        {
            // Passes on each value yielded while the board loads, the same as CreatePersonBoard's
            // own forwarding.
            itor = CreatePersonBoard();
            while (itor.MoveNext())
            {
                yield return itor.Current;
            }
        }
    }

    //新手指引，继续star show的指引
    void ShowStarShowGuide()
    {
        // Clears any current function guide. A guide at DialogAgent1 is advanced first. If the
        // step is past EnterStarShow in enum order, an arrow points left at the star show
        // shortcut, 160 units to its left, with the EnterStarShow tip.
        if (StarShowData.IsGuiding())
        {
            DynamicPrefabMgr.Instance.FunctionGuide.Detach();
            if (StarShowData.CurGuideStep == StarShowGuideStep.DialogAgent1)
            {
                StarShowData.GoToNextGuide();
            }
            if (StarShowData.CurGuideStep > StarShowGuideStep.EnterStarShow)
            {
                if (m_ShortCutArea != null)
                {
                    Transform traStarShow = m_ShortCutArea.TransStarShow;
                    if (traStarShow != null)
                    {
                        DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithArrow(StarShowData.GetGuideTips(StarShowGuideStep.EnterStarShow)
                         , false, null, traStarShow, GuideArrowDir.Left, PrideLor.Client.Common.GameLayer.UI, string.Empty
                         , true, (Vector3.left * 160), true, Vector3.zero);
                    }
                }
            }
        }
    }
    void RecompenstateMove(bool isOn)
    {
        // Despite its name, beginPos is the target: on moves to the destination over
        // m_RecompenstateMoveTime, and off moves back to the source in zero time. For example,
        // with a move time of 0.5, on slides the icon over half a second and off snaps it back at
        // once.
        Vector3 beginPos = isOn ? m_RecompenstateDstPos : m_RecompenstateSrcPos;
        float ntime = isOn ? m_RecompenstateMoveTime : 0;
        // islocal makes iTween treat the position as relative to the icon's parent.
        Hashtable args = iTween.Hash("time", ntime, "islocal", true, "position", beginPos, "easetype", m_RecompenstateEaseType);
        iTween.MoveTo(m_Recompenstate, args);
    }

    //LWStar回顾新手指引
    void ShowLWStarGuide()
    {
        // When the LWStar review guide is flagged, this replaces the current function guide with a
        // left arrow at the LWStar entry, using the review tip text and the same offset as the
        // star show arrow.
        if (LWStarData.IsReViewGuide)
        {
            DynamicPrefabMgr.Instance.FunctionGuide.Detach();
            if (m_ShortCutArea != null)
            {
                Transform traLWStarEnter = m_ShortCutArea.TransLWStar;
                if (traLWStarEnter != null)
                {
                    DynamicPrefabMgr.Instance.FunctionGuide.ShowGuideWithArrow(SystemTips.GetTipsContent("LWStar_Guide_ReviewOnWorld")
                        , false, null, traLWStarEnter, GuideArrowDir.Left, PrideLor.Client.Common.GameLayer.UI, string.Empty
                        , true, (Vector3.left * 160), true, Vector3.zero);
                }
            }
        }
    }

    #endregion
}

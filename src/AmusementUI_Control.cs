/*
 * Drives the amusement room window in two modes, the normal room and the catwalk room, chosen by a
 * bool passed as window data. OnShowWnd picks the mode, instantiates the prefab panels and calls
 * _InitWnd. _InitWnd builds the room or catwalk layout, registers red-dot callbacks and attaches
 * the media player and message box, and OnHideWnd undoes those attachments and registrations.
 * Button clicks, PlayMaker FSM events and Messenger broadcasts become client-to-server messages,
 * and server replies, wired up in Start, refresh labels, buttons and lists. Handlers share state
 * through AmusementData, CatWalkData and a few fields here, such as the current layout type, the
 * invite-forbidden flag and whether the action panel is open.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Transform;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Share;
using PrideLor.Client.Logic.Share;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Network.Vehicle;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Logic.MiShu;
using HutongGames.PlayMaker;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Couple;

public class AmusementUI_Control : UIMenuWnd, ISingleActionHandler, IMarryInteractHandler
{
    public AmusementUI_Control()
    {
    }

    /// <summary>
    /// Reads the inspector field m_IsCatWalk, not the runtime m_isCatWalk that OnShowWnd takes from
    /// window data. So the flag returned here, and every call that passes UIID (chat, mall, child
    /// home, star show, secretary), follows the prefab setting even if the runtime mode differs.
    /// </summary>
    public override UIFlag UIID
    {
        get
        {
            return this.m_IsCatWalk ? UIFlag.ui_catwalkroom : UIFlag.ui_amusementroom;
        }
    }

    /// <summary>
    /// Both scene ids are compared only with AmusementData.m_SceneId in OnStartPhotoCallback, to
    /// choose the analytics event sent when a device photo starts; any other scene id sends no
    /// event.
    /// </summary>
    private const byte AMUSEMENT_MUMA = 1;
    private const byte AMUSEMENT_BEAR = 2;

    // 娱乐室提供的插座
    [SerializeField]
    private bool m_IsCatWalk = false;
    [SerializeField]
    private Transform m_MediaPlayerDock;    // 媒体播放器
    [SerializeField]
    private Transform m_MsgBoxDock;         // 邀请消息框
    [SerializeField]
    private Transform m_PhotoCaptureDock;   // 拍照另存按钮
    [SerializeField]
    private Transform m_DevicePhotoDock;   // 道具拍照条
    [SerializeField]
    private Camera[] m_UICameras;

    // 界面列表
    [SerializeField]
    private GameObject m_OnDeviceUI;        // 设施UI
    [SerializeField]
    private GameObject m_OnCatWalkUI;        // 秀场UI
    [SerializeField]
    private GameObject m_OffDeviceUI;       // 普通UI
    [SerializeField]
    private AmusementUI_Invite m_Invite;                // 邀请UI
    [SerializeField]
    private AmusementUI_ChangeInfo m_RoomInfo;          // 改密码UI
    [SerializeField]
    private OverlappedGrid m_AmusementPlayGrid;         // 玩家列表Grid

    [SerializeField]
    private CatWalkAmuseUI_MemberControl m_CatWalkMemberList;   //回休息间成员列表
    [SerializeField]
    private AmusementUI_OptionList m_OptionList;        // 功能列表

    [SerializeField]
    private PlayMakerFSM m_FsmInvite;
    [SerializeField]
    private PlayMakerFSM m_FSMNormal;
    [SerializeField]
    private PlayMakerFSM m_FSMCatWalk;

    [SerializeField]
    private BoxCollider m_GuestBlock;   // 半黑色板

    [SerializeField]
    private UILabel m_GuestCount;       // 玩家数量

    [SerializeField]
    private UILabel m_RoomID = null;    // 额外房间显示ID
    [SerializeField]
    private UILabel m_RoomName = null;  // 额外房间显示名称
    [SerializeField]
    private UISprite m_RoomLock = null;     // 是否带锁
    [SerializeField]
    private UIImageButton m_RoomBtn = null; // 进入房间按钮

    [SerializeField]
    private UIImageButton m_RoomInviteBtn;       // 如果有按钮状态
    [SerializeField]
    private UILabel m_RoomInviteBtnLab;
    [SerializeField]
    private UIImageButton m_DeviceInviteBtn;       // 设施邀请按钮
    [SerializeField]
    private UILabel m_DeviceInviteBtnLab;
    [SerializeField]
    private Glob_FlyStateControl m_FlyStateCtrl;
    [SerializeField]
    private UIImageButton m_RequestCoupleBtn;   // 申请情侣
    [SerializeField]
    private UILabel m_RequestCoupleBtnLab;
    [SerializeField]
    private UILabel m_CurrentLine = null;   // 当前线路
    [SerializeField]
    private Vehicle_StateControl m_VehicleControl = null;   // 拼车控件
    [SerializeField]
    private AmusementUI_RoomInfomation m_RoomInformation;   // 房间信息控件

    [SerializeField]
    private GameObject m_BtnSwitch;     // 切换UI按钮
    [SerializeField]
    private Transform m_InfoGroup = null;
    // 秀场比赛相关
    [SerializeField]
    private UIImageButton m_btnBag;
    [SerializeField]
    private UIImageButton m_btnDanceGroupRank;
    [SerializeField]
    private UIImageButton m_btnPhoto;
    [SerializeField]
    private GameObject[] m_arrObjShowInCatWalk;
    [SerializeField]
    private GameObject[] m_arrObjHideInCatWalk;
    [SerializeField]
    private CatWalkAmuseUI_TimeCountDown m_CatWalkTimeCountDown;
    [SerializeField]
    private Color32 m_RequestCoupleBtnCor = (Color32)Color.white;

    // 档期后按钮的位置及大小
    [SerializeField]
    private Vector3 m_PoseScaleShow = Vector3.one;
    [SerializeField]
    private Vector3 m_PoseScaleHide = Vector3.one;
    [SerializeField]
    private Vector3 m_AmusePosePosShow = Vector3.zero;
    [SerializeField]
    private Vector3 m_AmusePosePosHide = Vector3.zero;
    [SerializeField]
    private Vector3 m_AmusePoseArrowPos = Vector3.zero;
    [SerializeField]
    private Vector3 m_TShowPosePosShow = Vector3.zero;
    [SerializeField]
    private Vector3 m_TShowPosePosHide = Vector3.zero;
    [SerializeField]
    private Vector3 m_TShowPoseArrowPos = Vector3.zero;
    [SerializeField]
    private float m_SinglePoseTweenTime = 0.3f;
    [SerializeField]
    private iTween.EaseType m_SinglePoseEaseType = iTween.EaseType.easeOutSine;
    [SerializeField]
    private UILabel m_LblCatWalkRankHelp;

    [SerializeField]
    private SingleActionList m_SingleActionList;     // 召唤表情/动作
    [SerializeField]
    private CreatePrefab m_SingleActionListPrefab;     // 召唤表情/动作
    [SerializeField]
    private BoxCollider m_SingleActionBlocking;
    private Vector3 m_SingleActionHidePos = Vector3.down * 200f;
    /// <summary>
    /// These two are copied in OnShowWnd from the TShow or Amuse inspector pairs, depending on the
    /// mode. They are the positions ToggleSingleList tweens the action panel between and the
    /// position HideSingleList snaps it to.
    /// </summary>
    private Vector3 m_PosePosHide = Vector3.zero;
    private Vector3 m_PosePosShow = Vector3.zero;
    [SerializeField]
    private CreatePrefab m_PersonBoardControl;          // 名片版面
    [SerializeField]
    private CreatePrefab m_PrefabHSCtrl;                // 横滚版面
    [SerializeField]
    private CreatePrefabJoystick m_PrefabJoystick;      // 摇杆版面
    [SerializeField]
    private CreatePrefab m_EmojiPrefab;                 // 表符菜单版面

    // 秀场星探
    [SerializeField]
    private GameObject m_GoStarShow = null;
    [SerializeField]
    private GameObject m_GoStarShowTips = null;

    // 拍照模式
    [SerializeField]
    private AmusementUI_PhotoMode m_PhotoMode;

    // 互动面板
    [SerializeField]
    private AmusementUI_InteractMainCtrl m_InteractMainCtrl;

    // 情侣交互（TEMP）
    [SerializeField]
    private MarryInteractCompoment m_MarryInteractComponent;

    // shouhui菜单new
    [SerializeField]
    private GameObject m_GoMenuNew;
    [SerializeField]
    private PlayMakerFSM m_FSMMenu;
    [SerializeField]
    private string m_FSMMsgBox;
    [SerializeField]
    private string m_FSMRecall;
    [SerializeField]
    private GameObject m_SecreatorRedPoint = null;

    // Pickup
    [SerializeField]
    private GameObject[] m_PickUpNeedHides = null;

    private AmusementUI_GuestItem m_SelectGuestItem;    // 选择的对象
    /// <summary>
    /// Records whether the room or the device layout was chosen last. InitRoom uses it to rebuild
    /// the same layout on refresh, and OnClickInviteBtn uses it to pick the room or the device
    /// invite list.
    /// </summary>
    private UIType m_CurUIType = UIType.Room;    // 当前UI类型
    /// <summary>
    /// Kept next to m_CurUIType so that a refresh while on a device can replay ChangeToDeviceUI
    /// with the same behaviour type.
    /// </summary>
    private BehaviourUIType m_curBehaviourUIType = BehaviourUIType.OnDeviceUI;	// 当前的设施UI类型
    /// <summary>
    /// Runtime mode flag, read by most branches in this class. Only OnShowWnd sets it, and only
    /// when ExData is present, so a show without ExData keeps the previous value (false at first).
    /// </summary>
    private bool m_isCatWalk = false;
    /// <summary>
    /// Set by ChangeDeviceInviteBtn for the device the player is on, and cleared when the player's
    /// own StopUseItem succeeds. While it is true, SetDeviceInviteBtn leaves the device invite
    /// button disabled.
    /// </summary>
    private bool m_ForbiddenInvite = false;

    private ChatUI_HSCtrl chatUI_HSCtrl;
    private EmojiList m_EmojiList; // 表符菜单
    private JoystickControl m_JoystickCtrl; // 摇杆控制
    private PersonalBoard_MainControl m_PersonBoardCtrl; // 私人信息栏
    private BusinessCardMain m_BusinessCardCtrl;

    /// <summary>
    /// True while the action panel is open or opening. ToggleSingleList flips it and HideSingleList
    /// clears it; it decides the tween target and whether the blocking collider is active.
    /// </summary>
    private bool m_IsToggleSinglePose = false;

    public bool IsCatWalk { get { return m_isCatWalk; } }

    /// <summary>
    /// Created on first use and bound to MainCoroutine.mainCoroutine running LoseJoystickCtrl. One
    /// instance is reused, so OnCancelVehicleRes stops the same helper that a collision result
    /// started.
    /// </summary>
    private CoroutineHelper<float> m_LoseJoystickCtrlCor;//禁用摇杆的协程
    private CoroutineHelper<float> LoseJoystickCtrlCor
    {
        get
        {
            if(null == m_LoseJoystickCtrlCor)
            {
                m_LoseJoystickCtrlCor = new CoroutineHelper<float>(MainCoroutine.mainCoroutine, LoseJoystickCtrl);
            }
            return m_LoseJoystickCtrlCor;
        }
    }

    #region wnd logic

    // Mono
    protected override void OnEnable()
    {
        // Each subscription here has a matching removal in OnDisable with the same key, generic
        // types and handler. A change on one side must be made on the other too, or the handler
        // stays subscribed after the window is disabled.
        base.OnEnable();

        // Share
        Messenger<ShareUIFlag, string>.AddListener("ShareSuc", OnShareHandler);

        // UI
        Messenger<BehaviourUIType>.AddListener("AMUSEMENT_CHANGE_TO_DEVICE_UI", ChangeToDeviceUI);
        Messenger.AddListener("AMUSEMENT_CHANGE_TO_ROOM_UI", ChangeToRoomUI);
        Messenger<List<int>, bool>.AddListener("AMUSEMENT_CHANGE_DEVICE_INVITE_BUTTON", ChangeDeviceInviteBtn);
        Messenger.AddListener("AMUSEMENT_REQUEST_STOP_POST", RequestStopPose);
        Messenger.AddListener("AMUSEMENT_REQUEST_STOP_MOVE", StopMove);
        Messenger<bool>.AddListener("AMUSEMENT_CHANGE_ON_DEVICE_UI", ChangeOnDeviceUI);
        Messenger<bool>.AddListener("AMUSEMENT_SHOW_PHOTO_MODE", ShowPhotoMode);

        // MsgBox
        Messenger<int>.AddListener("MsgBox_NoticeMsgBox", OnNoticeMsgBox);

        // Pickup
        AmusementData.m_PickUpingEvent += OnDelegatePickUping;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Share
        Messenger<ShareUIFlag, string>.RemoveListener("ShareSuc", OnShareHandler);

        // UI
        Messenger<BehaviourUIType>.RemoveListener("AMUSEMENT_CHANGE_TO_DEVICE_UI", ChangeToDeviceUI);
        Messenger.RemoveListener("AMUSEMENT_CHANGE_TO_ROOM_UI", ChangeToRoomUI);
        Messenger<List<int>, bool>.RemoveListener("AMUSEMENT_CHANGE_DEVICE_INVITE_BUTTON", ChangeDeviceInviteBtn);
        Messenger.RemoveListener("AMUSEMENT_REQUEST_STOP_POST", RequestStopPose);
        Messenger.RemoveListener("AMUSEMENT_REQUEST_STOP_MOVE", StopMove);
        Messenger<bool>.RemoveListener("AMUSEMENT_CHANGE_ON_DEVICE_UI", ChangeOnDeviceUI);
        Messenger<bool>.RemoveListener("AMUSEMENT_SHOW_PHOTO_MODE", ShowPhotoMode);

        // MsgBox
        Messenger<int>.RemoveListener("MsgBox_NoticeMsgBox", OnNoticeMsgBox);

        // Pickup
        AmusementData.m_PickUpingEvent -= OnDelegatePickUping;
    }

    // Share
    private void OnShareHandler(ShareUIFlag uiFlag, string ExStr)
    {
        // Only Studio shares are handled. When ShareData reports success, the server is told about
        // the share along with the current member count; a failed share or any other flag does
        // nothing.
        if (ShareUIFlag.Studio == uiFlag)
        {
            bool bSuc = ShareData.GetShareState(ShareUIFlag.Studio);
            if (bSuc)
            {
                ActivityStudioShareData studioData = new ActivityStudioShareData();
                studioData.m_PlayerConut = AmusementData.MemberCount;
                NetworkMgr.SendMsg(new GameMsg_C2S_ActivitySocialShare()
                {
                    m_nUIFlag = (byte)ShareUIFlag.Studio,
                    m_SocialData = studioData,
                });
            }
        }
    }

    //添加预设
    private void CreatePrefab()
    {
        //person board
        m_PersonBoardCtrl = m_PersonBoardControl.CreateItemPrefab<PersonalBoard_MainControl>();
        // CreatePrefab runs on every OnShowWnd. Each instantiated control is null-checked before
        // it is wired, and the business card comes from the person board, so it stays unset when
        // the board could not be created.
        if (null != m_PersonBoardCtrl)
        {
            //BusinessCard
            m_BusinessCardCtrl = m_PersonBoardCtrl.BusinessCardCtrl;
            m_PersonBoardCtrl.SetBelongUI(this);
        }

        // chat
        chatUI_HSCtrl = m_PrefabHSCtrl.CreateItemPrefab<ChatUI_HSCtrl>();
        if (null != chatUI_HSCtrl)
        {
            chatUI_HSCtrl.SetBelongUI(true, EChatWindowState.SmallChat, UIID);
        }

        // joystick
        if (null != m_PrefabJoystick)
        {
            // IsNew is set from the scene's camera-detection setting (TShowBar in catwalk mode,
            // AmusementCommon otherwise) before the joystick is instantiated. Because this reads
            // IsCatWalk, OnShowWnd must set m_isCatWalk before calling CreatePrefab.
            m_PrefabJoystick.IsNew = InstanceBase<SceneData>.Instance.IsOpenCameraDetection(IsCatWalk ? SceneMove.TShowBar : SceneMove.AmusementCommon);
            m_JoystickCtrl = m_PrefabJoystick.CreateItemPrefab<JoystickControl>();
        }

        // single action
        if (null == m_SingleActionList)
        {
            // The action list is instantiated only when none is assigned. Once set, later
            // CreatePrefab calls reuse the same list.
            m_SingleActionList = m_SingleActionListPrefab.CreateItemPrefab<SingleActionList>();
        }

        // emoji
        if (null != m_EmojiPrefab)
        {
            m_EmojiList = m_EmojiPrefab.CreateItemPrefab<EmojiList>();
        }
    }

    public bool IsBusy()
    {
        // The checks run in order. An active pose (m_MePoseID non-zero) is stopped at once and the
        // result is not busy. Otherwise, standing on a scene item (m_MeItemIndex non-zero) is
        // busy. Otherwise the interaction panel's IsOwnPlayingInteractAni decides. With no pose,
        // no item and no interaction panel, the result stays true.
        bool busy = true;
        if (0 != AmusementData.m_MePoseID)
        {
            AmusementMgr.RequestStopPose();
            busy = false;
        }
        else if (0 != AmusementData.m_MeItemIndex)
        {
            busy = true;
        }
        else if (null != m_InteractMainCtrl)
        {
            busy = m_InteractMainCtrl.IsOwnPlayingInteractAni;
        }
        return busy;
    }

    public void AddPlayer(uint roleID, uint actionID)
    {
        if (null != m_MarryInteractComponent)
        {
            // The role id is looked up in AmusementData, and the player found is passed with the
            // action id to the marry-interaction component. Nothing happens when that component is
            // not assigned.
            m_MarryInteractComponent.AddPlayer(AmusementData.GetAmusementPlayerById(roleID), actionID);
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // ExData is cast straight to bool, so when present it must be a boxed bool. When it is
        // null the mode from the previous show is kept.
        if (wndData.ExData != null)
        {
            m_isCatWalk = (bool)wndData.ExData;
        }

        // Runs after the mode is set, because the joystick setup in CreatePrefab reads IsCatWalk.
        this.CreatePrefab();

        if (m_isCatWalk)
        {
            // The pose panel positions are chosen per mode here, before _InitWnd, because _InitWnd
            // calls HideSingleList and that snaps the panel to m_PosePosHide.
            m_PosePosHide = m_TShowPosePosHide;
            m_PosePosShow = m_TShowPosePosShow;

            if (null != m_LblCatWalkRankHelp)
            {
                // The help text is a tips entry filled with CatWalkData.MaxFightingNum as its
                // argument.
                m_LblCatWalkRankHelp.text = SystemTips.GetTipsContent("CatWalkAmuse_RankHelp", null, CatWalkData.MaxFightingNum.ToString());
            }

            // 获取时间：用于秀场UI的界面显示
            GameMsg_C2S_TShow_GetStageInfo reqStageData = new GameMsg_C2S_TShow_GetStageInfo();
            // Both replies come back through handlers registered in Start: GetStageInfoRes sets
            // the catwalk button set in OnMsgCatWalkRefreshState, and GetFightingTimeRes starts
            // the countdown in OnGetFightTimeRes.
            NetworkMgr.SendMsg(reqStageData);
            GameMsg_C2S_TShow_GetFightingTime reqTimeData = new GameMsg_C2S_TShow_GetFightingTime();
            NetworkMgr.SendMsg(reqTimeData);
        }
        else
        {
            m_PosePosHide = m_AmusePosePosHide;
            m_PosePosShow = m_AmusePosePosShow;
        }

        _InitWnd();
    }

    public override void OnHideWnd()
    {
        //depose
        MediaPlayerMgr.DettachMedia();

        // Detaches the media player and message box that ShowPhotoMode(false) and ChangeToRoomUI
        // attached, then releases the title background atlas of the current room style.
        MsgBoxUI_BoxCtrl.DettachMsgBox();

        if (null != m_RoomInformation)
        {
            AmusementStyleInfo styleInfo = GetStyleInfo();
            if (null != styleInfo)
            {
                m_RoomInformation.ReleaseBackground(styleInfo.TitleBgAtlas);
            }
        }

        // These three removals pair with the registrations in _InitWnd; ShowSecreatorRedPoint was
        // registered with both QuestData and PushFuncData.
        StarShowData.UnRegistOnChangeTips(ShowStarShowTips);

        QuestData.UnRegisterOnChangeReward(ShowSecreatorRedPoint);
        PushFuncData.UnRegisterOnNewPush(ShowSecreatorRedPoint);

        // Both flags are cleared, so the next show starts with pickup and interaction off.
        AmusementData.m_IsPickUping = false;
        AmusementData.m_IsInteracting = false;

        if (null != m_BusinessCardCtrl)
        {
            m_BusinessCardCtrl.Release();
        }

        // The base teardown runs last, after all local cleanup.
        base.OnHideWnd();
    }

    public override void OnRefreshWnd()
    {
        // A refresh repeats the whole of _InitWnd: layout choice, server requests and callback
        // registration.
        _InitWnd();
    }

    private void _InitWnd()
    {
        // shouhui
        bool hasMishu = QuestData.HasRewardCount > 0 || PushFuncData.HasNewPush || QuestData.HasNewDailyPush || QuestData.HasNewSidePush || QuestData.HasNewActivityPush;
        // The menu red dot is shown when there are unread message box entries, star-show tips, or
        // any quest reward or push. This is the same condition ShowSecreatorRedPoint uses.
        RefreshMenuNew(MsgBoxData.NewCountAll > 0 || StarShowData.HasTips || hasMishu);

        // single action
        HideSingleList();
        
        // chat
        ShowScreenChatWindow();

        // joystick
        JoystickControl.Singletion.AddMoveCallBack(OnJoystickMoved);
        // Objects meant for the catwalk are shown and those hidden in it are hidden, according to
        // m_isCatWalk. Null entries are skipped, but both arrays must be non-null because their
        // Length is read directly.
        for (int i = 0; i < m_arrObjShowInCatWalk.Length; ++i)
        {
            if (null != m_arrObjShowInCatWalk[i])
            {
                m_arrObjShowInCatWalk[i].SetActive(m_isCatWalk);
            }
        }
        for (int i = 0; i < m_arrObjHideInCatWalk.Length; ++i)
        {
            if (null != m_arrObjHideInCatWalk[i])
            {
                m_arrObjHideInCatWalk[i].SetActive(!m_isCatWalk);
            }
        }

        if (null != m_InteractMainCtrl)
        {
            m_InteractMainCtrl.InitWnd();
        }

        // The catwalk room skips the camera mask change and the recommendation and pickup requests
        // made for normal rooms.
        if (m_isCatWalk)
        {
            InitCatWalkRoom();
        }
        else
        {
            // In normal rooms the Default layer is added to the main camera's event mask, the
            // server is asked for recommended interactions and pickup info, and then the room
            // layout is built.
            AddDefaultLayerToMainCamera();

            // 请求推荐的云交互
            AmusementMsgSender.SendAmusementRecommendInteractMsg();

            // 向服务器请求采集信息
            PrideLor.Client.Logic.Amusement.AmusementMsgSender.SendAmusementPickUpRefreshInfoMsg();

            InitRoom();
        }

        if (m_SingleActionList != null)
        {
            // The arrow position is chosen per mode before InitActionList receives this window as
            // its handler.
            m_SingleActionList.SetArrowPos(m_isCatWalk ? m_TShowPoseArrowPos : m_AmusePoseArrowPos);
            m_SingleActionList.InitActionList(this);
        }

        // Every show leaves photo mode, which also reattaches the media player and the message box
        // to their docks.
        ShowPhotoMode(false);

        // 星探
        InitStarShow();

        // 星探tips
        StarShowData.RegistOnChangeTips(ShowStarShowTips);

        // 密书红点
        QuestData.RegisterOnChangeReward(ShowSecreatorRedPoint);
        PushFuncData.RegisterOnNewPush(ShowSecreatorRedPoint);

        // The blocking collider is turned off to match the panel that HideSingleList has just
        // closed.
        UIUtils.SetActive(m_SingleActionBlocking, false);//singleaction屏蔽

        // The red dots and the FSM message box variable are set here for the current state when
        // the window opens.
        ShowSecreatorRedPoint();
        SetFSMMenu();

        // This coroutine runs on this component, so Unity stops it if the window's GameObject is
        // deactivated, and ReadyShow is then never set.
        StartCoroutine(LoadPersonBoard());
    }

    private IEnumerator LoadPersonBoard()  //为了防止卡片被顶掉,屏蔽摄像机碰撞
    {
        // The nested enumerator is stepped by hand and each yielded value is forwarded, so Unity
        // waits on whatever Load yields. ReadyShow becomes true even when there is no business
        // card.
        if (null != m_BusinessCardCtrl)
        {
            IEnumerator itor = m_BusinessCardCtrl.Load();
            while (itor.MoveNext())
            {
                yield return itor.Current;
            }
        }
        ReadyShow = true;
    }

    private void SetFSMMenu()
    {
        // Puts the message box panel parent into the FSM GameObject variable named by m_FSMMsgBox.
        // Nothing is written if the FSM, the variable or the panel parent is missing.
        if (null != m_FSMMenu)
        {
            FsmGameObject fsmGO = m_FSMMenu.FsmVariables.GetFsmGameObject(this.m_FSMMsgBox);
            if (null != fsmGO)
            {
                Transform trans = MsgBoxUI_BoxCtrl.BoxPanelParent;
                if (null != trans)
                {
                    fsmGO.Value = trans.gameObject;
                }
            }
        }
    }
    #endregion

    #region base UI

    /// <summary>
    /// 切换普通界面
    /// </summary>
    private void ChangeToRoomUI()
    {
        // The device layer is closed first, which also detaches the device photo strip, and then
        // the room layer is shown.
        m_CurUIType = UIType.Room;

        // 关闭设施UI和秀场UI
        ChangeOnDeviceUI(false);
        m_OffDeviceUI.SetActive(true);
        // The catwalk room keeps its own layer visible. A normal room hides it and shows the
        // vehicle control only when the Vehicle function is switched on.
        if (m_isCatWalk)
        {
            if (null != m_OnCatWalkUI)
            {
                m_OnCatWalkUI.SetActive(true);
            }
        }
        else
        {
            if (null != m_OnCatWalkUI)
            {
                m_OnCatWalkUI.SetActive(false);
            }

            m_OffDeviceUI.SetActive(true);
            // 拼车
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Vehicle))
            {
                m_VehicleControl.gameObject.SetActive(true);
                m_VehicleControl.CheckVehicleState();
            }
            else
            {
                m_VehicleControl.gameObject.SetActive(false);
            }
        }

        // 邀请框
        if (null != m_MsgBoxDock)
        {
            // The message box is reattached to the room dock at the dock's own local scale.
            MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock, m_MsgBoxDock.localScale);
        }
    }

    /// <summary>
    /// 切换设施界面
    /// </summary>
    private void ChangeToDeviceUI(BehaviourUIType behaviourUIType)
    {
        // The behaviour type is stored so a later InitRoom can replay this same switch.
        m_CurUIType = UIType.Device;
        m_curBehaviourUIType = behaviourUIType;

        // 关闭播放器和邀请框
        MediaPlayerMgr.DettachMedia();
        // The media player and message box are detached before the layouts swap; ChangeToRoomUI or
        // ShowPhotoMode(false) attach them again.
        MsgBoxUI_BoxCtrl.DettachMsgBox();

        // 关闭普通界面，打开设施界面
        m_OffDeviceUI.SetActive(false);
        if (null != m_OnCatWalkUI)
        {
            m_OnCatWalkUI.SetActive(false);
        }

        // Only OnDeviceUI opens the device panel and hides the vehicle control. OneShotAniUI hides
        // the off-device and catwalk layers and leaves m_OnDeviceUI as it was.
        if (behaviourUIType == BehaviourUIType.OnDeviceUI)
        {
            ChangeOnDeviceUI(true);
            m_VehicleControl.gameObject.SetActive(false);
        }
        else if (behaviourUIType == BehaviourUIType.OneShotAniUI)
        {
            // “汽车”设施UI。已改为了强制飞出视角
        }
    }

    /// <summary>
    /// 仅显示设施UI
    /// </summary>
    private void ChangeOnDeviceUI(bool show)
    {
        m_OnDeviceUI.SetActive(show);
        // Showing the device panel attaches the photo strip to the device dock with the same start
        // and end callbacks as photo mode. Hiding it detaches the strip.
        if (show)
        {
            if (null != m_DevicePhotoDock)
            {
                PhotoCaptureControl.AttachPhotoCapture(m_DevicePhotoDock, false,
                                                        OnStartPhotoCallback, OnEndPhotoCallback, ShareUIFlag.Studio);
            }
        }
        else
        {
            PhotoCaptureControl.DettachPhotoCapture();
        }
    }

    /// <summary>
    /// 更改设施邀请按钮
    /// </summary>
    private void ChangeDeviceInviteBtn(List<int> sceneItem, bool forbidden)
    {
        // The server sends a list of scene item indices. The flag and the button change only when
        // the player's current item index is in that list; otherwise the message is ignored.
        if (sceneItem.Contains(AmusementData.m_MeItemIndex))
        {
            m_ForbiddenInvite = forbidden;
            SetDeviceInviteBtn();
        }
    }

    /// <summary>
    /// 请求停止表演（用于撞墙）
    /// </summary>
    private void RequestStopPose()
    {
        // Sends the catwalk cancel-posing message or the normal StopPose action. It is sent
        // without checking whether a pose is running, since joystick moves call it on every move.
        if(m_isCatWalk)
        {
            GameMsg_C2S_GroupAmuse_CancelPosing msg = new GameMsg_C2S_GroupAmuse_CancelPosing();
            NetworkMgr.SendMsg(msg);
        }
        else
        {
            AmusementActionParam_StopPose param = new AmusementActionParam_StopPose();
            NetworkMgr.SendMsg(new GameMsg_C2S_DoAmusementAction()
            {
                m_ActionType = param.ActionType,
                m_Param = param,
            });
        }
        
    }

    /// <summary>
    /// 邀请其他人到设施
    /// </summary>
    public void RequestInviteDevice(uint roleID)
    {
        // ActionType is copied from the param object, so the message's action type always matches
        // the param it carries.
        AmusementActionParam_Invite param = new AmusementActionParam_Invite();
        param.m_RoleID = roleID;
        NetworkMgr.SendMsg(new GameMsg_C2S_DoAmusementAction()
        {
            m_ActionType = param.ActionType,
            m_Param = param,
        });
    }

    /// <summary>
    /// 邀请名单
    /// </summary>
    public void RequestInvitePlayer(List<uint> inviteList)
    {
        // The whole list goes out in one message; an empty list sends an empty invite.
        GameMsg_C2S_InviteAmusementPlayer msg = new GameMsg_C2S_InviteAmusementPlayer();
        msg.mInviteList.AddRange(inviteList);
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 请求修改房间信息
    /// </summary>
    public void RequestChangeInfo(string newName, string newPwd)
    {
        // Name and password are sent as given. The result comes back through OnRefreshRoomInfo or
        // OnChangeInfoFail.
        GameMsg_C2S_ChangeAmusementRoomInfo msg = new GameMsg_C2S_ChangeAmusementRoomInfo();
        msg.m_NewName = newName;
        msg.m_NewPwd = newPwd;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 请求设为房主
    /// </summary>
    public void RequestSetHost(uint roleID)
    {
        // The result comes back through OnRefreshRoomHost or OnChangeHostFail.
        GameMsg_C2S_ChangeAmusementRoomHost msg = new GameMsg_C2S_ChangeAmusementRoomHost();
        msg.m_NewHostID = roleID;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 踢出房间
    /// </summary>
    public void RequestKickPlayer(uint roleID)
    {
        // Each mode has its own kick message and its own failure handler, registered in Start.
        if (m_isCatWalk)
        {
            GameMsg_C2S_GroupAmuse_KickPlayer msg = new GameMsg_C2S_GroupAmuse_KickPlayer();
            msg.m_nPlayerID = roleID;
            NetworkMgr.SendMsg(msg);
        }
        else
        {
            GameMsg_C2S_KickAmusementPlayer msg = new GameMsg_C2S_KickAmusementPlayer();
            msg.m_RoleId = roleID;
            NetworkMgr.SendMsg(msg);
        }
        
    }
    
    /// <summary>
    /// 请求加入舞团
    /// </summary>
    /// <param name="roleID"></param>
    public void RequestAddToDanceGroup(uint roleID)
    {
        MainLogic.RequestAddToDanceGroup(roleID);
    }

    /// <summary>
    /// 打开互动界面
    /// </summary>
    public void OpenInteractionUI(AmusementPlayer amusementPlayer)
    {
        m_InteractMainCtrl.OpenInteractUI(amusementPlayer);
    }

    private void Start()
    {
        // 注册消息
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitAmuseRoomFail, OnQuitRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_QuitRoomFail, OnQuitCatWalkRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeAmuseRoomInfoSuc, OnRefreshRoomInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeAmuseRoomInfoFail, OnChangeInfoFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseKickPlayerFail, OnKickPlayerFailNormal);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_KickPlayerFail, OnKickPlayerFailCatWalk);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmusePromoteHostSuc, OnRefreshRoomHost);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmusePromoteHostFail, OnChangeHostFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseInvitePlayerSuc, OnInvitePlayerSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseInvitePlayerFail, OnInvitePlayerFail);
        // Normal and catwalk entry messages share OnPlayerEnter. Quits are split because only the
        // normal quit message carries a new host id.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseEnterPlayer, OnPlayerEnter);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_EnterPlayer, OnPlayerEnter);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseQuitPlayer, OnNormalPlayerQuit);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_QuitPlayer, OnCatWalkPlayerQuit);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoAmusementActionFail, OnDoActionFailNormal);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GroupAmuse_DoDeviceFail, OnDoActionFailCatWalk);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DoAmusementActionSuc, OnDoActionSucNormal);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmusementEventNotic, OnAmusementEvent);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeRoleNameResultNew, OnChangeName);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReceiveCarpoolVehicle, OnReceiveCarpoolVehicle);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReplyCarpoolVehicleRes, OnReplyCarpoolVehicle);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SwitchToRoomResult, OnSwitchToRoom);

        // 秀场
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetFightingTimeRes, OnGetFightTimeRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnlockPoseRes, OnUnlockPoseRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShowBackroom_GetListRes, OnCatWalkMemberList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetStageInfoRes, OnMsgCatWalkRefreshState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetSavedClothRes, OnGetSavedClothRes);




        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeAmuseRoomPosStateSuc, OnChangeAmuseRoomPosStateSuc);

        // These replies lock or unlock the joystick after collisions and vehicle cancels, and open
        // the child home.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CollisionJudgeRes, OnProcessCollisionMsg);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetHomeInfoRes, OnGetHomeInfoRes);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCancelVehicleRes, OnCancelVehicleRes);

        // Photo mode and the interaction panel are set up after the handlers. The interaction
        // panel gets the same NetObserver so it can register its own handlers.
        if (null != m_PhotoMode)
        {
            m_PhotoMode.Init();
        }

        if (null != m_InteractMainCtrl)
        {
            m_InteractMainCtrl.OnStart(NetObserver);
        }

        if (null != m_MarryInteractComponent)
        {
            m_MarryInteractComponent.OnInit(this);
        }
    }

    private void Update()
    {
        if (null != m_InteractMainCtrl)
        {
            // The interaction panel is driven every frame with Time.deltaTime.
            m_InteractMainCtrl.OnUpdate(Time.deltaTime);
        }
    }

    /// <summary>
    /// 秀场成员列表
    /// </summary>
    private void OnCatWalkMemberList(GameMsgBase msg)
    {
        if (null != m_CatWalkMemberList)
        {
            // The reply's member list is passed to the member control along with this GameObject.
            // The reply is ignored if it has another type or if there is no member control.
            GameMsg_S2C_TShowBackroom_GetListRes msgFinal = msg as GameMsg_S2C_TShowBackroom_GetListRes;
            if (null != msgFinal)
            {
                m_CatWalkMemberList.InitMemberControl(gameObject, msgFinal.m_listMember);
            }
        }
    }

    /// <summary>
    /// 调整菜单按钮
    /// </summary>
    private void OnMsgCatWalkRefreshState(GameMsgBase msg)
    {
        if (m_isCatWalk)
        {
            // Catwalk only. The photo button shows only in the BackstagePhoto stage, the bag only
            // in BackstageNormal, and the rank button in every stage except BackstagePhoto.
            // InitCatWalkRoom shows the bag in any stage other than BackstagePhoto, so in a third
            // stage the bag shown at init is hidden once this reply arrives.
            bool bIsInMainRoom = (CatWalkData.TimeStage == CatWalkTimeStage.BackstagePhoto);
            UIUtils.SetActive(m_btnPhoto, bIsInMainRoom);
            UIUtils.SetActive(m_btnBag, CatWalkData.TimeStage == CatWalkTimeStage.BackstageNormal);
            UIUtils.SetActive(m_btnDanceGroupRank, !bIsInMainRoom);
        }
    }

    /// <summary>
    /// 换衣包筛选好
    /// </summary>
    private void OnGetSavedClothRes(GameMsgBase Msg)
    {
        if (m_isCatWalk)
        {
            // This is the reply to SendLastClothGroup from OnClickBagBtn. The picker opens with
            // the group now cached in CatWalkData; outside the catwalk only an error is logged.
            OpenClothPick(CatWalkData.SavedClothGroup);
        }
        else
        {
            Debug.LogError("AmusementUI_Control.OnGetSavedClothRes m_isCatWalk must be true");
        }
    }

    private void OnUnlockPoseRes(GameMsgBase Msg)
    {
        if (m_SingleActionList != null)
        {
            // Reloads the action list so a newly unlocked pose shows up.
            m_SingleActionList.RefreshActionList();
        }
    }

    private void OnChangeAmuseRoomPosStateSuc(GameMsgBase Msg)
    {
        GameMsg_S2C_ChangeAmuseRoomPosStateSuc msg = Msg as GameMsg_S2C_ChangeAmuseRoomPosStateSuc;
        {
            // Any successful seat state change refreshes the count label and the grid state; both
            // do nothing in the catwalk.
            if (null != msg)
            {
                ResetGuestCount();
                ResetGuestList();
            }
        }
    }

    /// <summary> 处理碰撞结果信息 </summary>
    private void OnProcessCollisionMsg(GameMsgBase msg)
    {
        GameMsg_S2C_AmuseCollisionJudgeRes m = msg as GameMsg_S2C_AmuseCollisionJudgeRes;
        if (m != null)
        {
            // If the main player won the collision, the joystick is locked for s_VictorMoveTime.
            // Otherwise it is locked for s_CantOptTime only when the main player appears in
            // m_Infos. A player not involved is not locked.
            if (m.m_VictorId == CommonLogicData.MainPlayerID)
            {
                LoseJoystickCtrlCor.StartCoroutine(AmusementData.s_VictorMoveTime, true);
            }
            else
            {
                for (int i = 0; i < m.m_Infos.Count; ++i)
                {
                    if (m.m_Infos[i].m_RoleId == CommonLogicData.MainPlayerID)
                    {
                        LoseJoystickCtrlCor.StartCoroutine(AmusementData.s_CantOptTime, true);
                        break;
                    }
                }
            }
        }
    }

    /// <summary> 取消拼车响应 </summary>
    private void OnCancelVehicleRes(GameMsgBase Msg)
    {
        // Stops any pending lock and re-enables at once. Stopping alone would leave the joystick
        // and camera collider off, because the re-enable step after the wait would never run.
        LoseJoystickCtrlCor.StopCoroutine();
        SetSceneCameraEnable(true);
    }

    /// <summary> 关闭摇杆组件 </summary>
    private IEnumerator LoseJoystickCtrl(float time)
    {
        // Disables, waits the given seconds in scaled game time, then re-enables. For example, a
        // time of 2 keeps the joystick off for two seconds, or longer at a timeScale below 1.
        SetSceneCameraEnable(false);
        yield return new WaitForSeconds(time);
        SetSceneCameraEnable(true);
    }

    /// <summary> 取消禁用性质撞墙 和 播放表情 </summary>
    private void SetSceneCameraEnable(bool isEnable)
    {
        // The joystick object and the scene camera's collider are switched together. The collider
        // is switched only when the current scene camera is a CSceneCamera.
        UIUtils.SetActive(m_JoystickCtrl, isEnable);
        if (CommonLogicData.CurrentSceneBehaviour != null)
        {
            CSceneCamera cSceneCamera = CommonLogicData.CurrentSceneBehaviour.CameraControl as CSceneCamera;
            if (cSceneCamera != null)
            {
                cSceneCamera.SetColliderEnable(isEnable);
            }
        }
    }

    private void OnGetHomeInfoRes(GameMsgBase msg)
    {
        // Reply to the request sent by OnClickChildHome; opens the child home UI with this
        // window's UIID as its source.
        UIMgr.ShowUISync(UIFlag.ui_childhome, UIID, null, UIID);
    }

    /// <summary>
    /// 开始拍照回调
    /// </summary>
    private void OnStartPhotoCallback()
    {
        // Picks the analytics event from the scene id; a scene id matching neither constant sends
        // nothing.
        if (AmusementData.m_SceneId == AMUSEMENT_MUMA)
        {//木马拍照
            GlobalFunc.SendUmengEventName("shikong_photo_muma");
        }
        else if (AmusementData.m_SceneId == AMUSEMENT_BEAR)
        {//熊拍照
            GlobalFunc.SendUmengEventName("shikong_photo_bear");
        }

        // Scroll announcements are hidden, every UI camera is disabled and the person board camera
        // is turned off for the capture; OnEndPhotoCallback undoes each step. Every m_UICameras
        // entry must be non-null.
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);
        for (int amount = m_UICameras.Length, i = 0; i < amount; ++i)
        {
            m_UICameras[i].enabled = false;
        }

        if (null != m_PersonBoardCtrl)
        {
            m_PersonBoardCtrl.SetCamera(false);
        }
    }

    /// <summary>
    /// 结束拍照回调
    /// </summary>
    private void OnEndPhotoCallback()
    {
        // Mirrors OnStartPhotoCallback step by step.
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);
        for (int amount = m_UICameras.Length, i = 0; i < amount; ++i)
        {
            m_UICameras[i].enabled = true;
        }

        if (null != m_PersonBoardCtrl)
        {
            m_PersonBoardCtrl.SetCamera(true);
        }
    }
    #endregion

    #region public logic

    /// <summary>
    /// 显示老版聊天窗口
    /// </summary>
    private void ShowScreenChatWindow()
    {
        if (null != chatUI_HSCtrl)
        {
            // Initializes the chat control instantiated in CreatePrefab, if it was created.
            chatUI_HSCtrl.Init();
        }
    }

    /// <summary>
    /// 停止移动
    /// </summary>
    private void StopMove()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        // Stops auto-movement only when both the main player and its movement motor exist.
        if (null != player && null != player.MovementMotor)
        {
            player.MovementMotor.StopAutoMove();
        }
    }

    /// <summary>
    /// 摇杆移动
    /// </summary>
    private void OnJoystickMoved()
    {
        // Any joystick movement stops auto-move, asks the server to stop posing and sends the
        // recall event to the menu FSM.
        StopMove();
        RequestStopPose();
        RecallMenu();
    }

    private void RecallMenu()
    {
        if (null != m_FSMMenu)
        {
            // The event name comes from the inspector field m_FSMRecall.
            m_FSMMenu.SendEvent(this.m_FSMRecall);
        }
    }

    #endregion

    #region recieve msg

    ///////////////////////////////////////普通界面///////////////////////////////////////

    /// <summary>
    /// 显示基础UI
    /// </summary>
    private void InitRoom()
    {
        // A window last left on a device replays ChangeToDeviceUI. Otherwise the full room setup
        // runs, which first closes the invite panel, the info panel and the option list.
        if (m_CurUIType == UIType.Device)
        {
            ChangeToDeviceUI(m_curBehaviourUIType);
        }
        else
        {
            ChangeToRoomUI();

            // 都清空掉
            m_Invite.gameObject.SetActive(false);
            m_RoomInfo.gameObject.SetActive(false);
            m_OptionList.HideObject();

            // 名称
            m_RoomInformation.UpdateRoomInfo(AmusementData.m_RoomId, AmusementData.m_RoomName);
            // 密码锁
            m_RoomInformation.UpdateRoomLock(AmusementData.m_HasPwd);
            // 权限
            m_RoomInformation.SetAuthority(AmusementData.m_IsHost);

            // 整体配色
            AmusementStyleInfo styleInfo = GetStyleInfo();
            // The room style is looked up from the room color and tints the title; it is skipped
            // when no style exists for that color.
            if (null != styleInfo)
            {
                m_RoomInformation.ChangeRoomColor(styleInfo.TitleBgAtlas, styleInfo.TitleBgSprite);
            }

            // 飞行
            if (null != m_FlyStateCtrl)
            {
                m_FlyStateCtrl.AttachFlyState();
            }
            // 欢迎回家
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Vehicle))
            {
                m_VehicleControl.gameObject.SetActive(true);
                m_VehicleControl.CheckVehicleState();
            }
            else
            {
                m_VehicleControl.gameObject.SetActive(false);
            }

            // "D3" pads the id to at least three digits: 7 gives "007" and 42 gives "042", while
            // 1234 stays "1234".
            m_RoomID.text = AmusementData.m_RoomId.ToString("D3");
            m_RoomName.text = AmusementData.m_RoomName.ToString();

            // 玩家
            ResetGuestCount();

            // 获取当前线路
            string curLineName = null;
            PlayerBase player = CommonLogicData.MainPlayer;
            // The line name and the host check both need the main player's RoleAttr. Without it
            // the line label is cleared and an error logged, and curLineName stays null for the
            // label writes below.
            if (null != player && null != player.RoleAttr)
            {
                curLineName = player.RoleAttr.CurLineName;

                // 判断玩家是不是房主
                SetInviteBtnState(player.RoleAttr.RoleID);
            }
            else
            {
                UIUtils.LabelShow(m_CurrentLine, null);
                Debug.LogError("AmusementUI_Control InitRoom, NewPlayer can not be null.");
            }
            // This check reads the inspector flag m_IsCatWalk, not m_isCatWalk. InitRoom runs only
            // when m_isCatWalk is false, so the raw line name shows only when the prefab flag is
            // set; otherwise the name is formatted through the "Amusement_Line" tip.
            if (m_IsCatWalk)
            {
                UIUtils.LabelShow(m_CurrentLine, curLineName);
            }
            else
            {
                UIUtils.LabelShow(m_CurrentLine, "Amusement_Line", curLineName);
            }

            // 切换模式
            SetSwitchBtn();
        }
    }

    /// <summary>
    /// 重置玩家数量
    /// </summary>
    private void ResetGuestCount()
    {
        if (m_isCatWalk == false)
        {
            // Writes members over capacity, for example 3 members in an 8-seat room gives "3/8".
            // The label is left alone in the catwalk.
            m_GuestCount.text = AmusementData.MemberCount.ToString() + "/" + AmusementData.m_RoomCapacity.ToString();
        }
    }

    /// <summary>
    /// 重置玩家列表
    /// </summary>
    private void InitGuestList()
    {
        if (m_isCatWalk == false && null != m_AmusementPlayGrid)
        {
            // Rebuilds the grid from the seat index list with this window as its owner.
            // ResetGuestList only refreshes the states of the existing entries.
            m_AmusementPlayGrid.RefreshGrid(AmusementData.AllSeatIndexList, this, null);
        }
    }

    /// <summary>
    /// 刷新玩家列表
    /// </summary>
    private void ResetGuestList()
    {
        if (m_isCatWalk == false && null != m_AmusementPlayGrid)
        {
            m_AmusementPlayGrid.RefreshState();
        }
    }

    /// <summary>
    /// 设置邀请按钮
    /// </summary>
    private void SetInviteBtnState(uint roleID)
    {
        // The host gets an enabled invite button and any other guest a disabled one. If the guest
        // or the button is not found, the button is left unchanged.
        AmusementPlayer curGuest = AmusementData.GetAmusementGuestById(roleID);
        if (null != curGuest && null != m_RoomInviteBtn)
        {
            if (curGuest.m_IsHost)
            {
                m_RoomInviteBtn.isEnabled = true;
            }
            else
            {
                m_RoomInviteBtn.isEnabled = false;
            }
        }
    }

    /// <summary>
    /// 进入秀场房间
    /// </summary>
    private void InitCatWalkRoom()
    {
        // The catwalk layout shows the off-device and catwalk layers, hides the device layer,
        // closes the panels, hides the vehicle control, and hides the switch, room and lock
        // controls.
        m_OnDeviceUI.SetActive(false);
        m_OffDeviceUI.SetActive(true);

        if (null != m_OnCatWalkUI)
        {
            m_OnCatWalkUI.SetActive(true);
        }
        
        // 都清空掉
        m_Invite.gameObject.SetActive(false);
        m_RoomInfo.gameObject.SetActive(false);
        m_OptionList.HideObject();
        if (null != m_FlyStateCtrl)
        {
            m_FlyStateCtrl.AttachFlyState();
        }
        m_VehicleControl.gameObject.SetActive(false);

        m_RoomID.text = AmusementData.m_RoomId.ToString("D3");
        m_RoomName.text = AmusementData.m_RoomName.ToString();

        // 玩家
        ResetGuestCount();

        // 无切换按钮,无名称背景
        m_BtnSwitch.SetActive(false);
        m_RoomBtn.gameObject.SetActive(false);
        m_RoomLock.gameObject.SetActive(false);

        // 按钮组切换
        bool bIsInMainRoom = (CatWalkData.TimeStage == CatWalkTimeStage.BackstagePhoto);
        // Here the bag shows in any stage except BackstagePhoto; OnMsgCatWalkRefreshState later
        // narrows it to BackstageNormal.
        UIUtils.SetActive(m_btnPhoto, bIsInMainRoom);
        UIUtils.SetActive(m_btnBag, !bIsInMainRoom);
        UIUtils.SetActive(m_btnDanceGroupRank, !bIsInMainRoom);
    }

    // 设置邀请按钮
    private void SetDeviceInviteBtn()
    {
        // The button is reset to disabled first. It is enabled only when a scene exists, an item
        // sits at the player's index, invites are not forbidden, the item's invite type is not
        // NONE, and no other player is on the item. For example, a second player on the same seat
        // keeps it disabled.
        m_DeviceInviteBtn.isEnabled = false;
        m_DeviceInviteBtnLab.color = Color.white;
        m_DeviceInviteBtnLab.text = SystemTips.GetTipsContent("Amusement_InviteAll");

        if (null != CSceneBehaviour.Current)
        {
            ISceneItem item = CSceneBehaviour.Current.GetSceneObjByIndex(AmusementData.m_MeItemIndex);
            if (null != item && false == m_ForbiddenInvite)
            {
                if(ISceneItemInviteType.INVITE_TYPE_NONE != item.InviteType)
                {
                    // 获取设施上除自己以外其他玩家的roleid列表
                    List<uint> roleIDs = AmusementData.GetOtherPlayerOnItem(item.ItemIndex, AmusementData.m_MeInfo.m_RoleId);
                    if (roleIDs.Count == 0)
                    {
                        m_DeviceInviteBtn.isEnabled = true;

                        PlayerBase player = CommonLogicData.MainPlayer;

                        string tipsKey = string.Empty;
                        if (item.InviteType == ISceneItemInviteType.INVITE_TYPE_MIXED)
                        {
                            tipsKey = "Amusement_InviteAll";
                        }
                        else if (item.InviteType == ISceneItemInviteType.INVITE_TYPE_SOLO_SAME_SEX ||
                                 item.InviteType == ISceneItemInviteType.INVITE_TYPE_SOLO_DIFF_SEX)
                        {
                            tipsKey = "Amusement_InviteAll";
                        }

                        // The label is reloaded; the mixed and both solo invite types all use the
                        // "Amusement_InviteAll" tip.
                        m_DeviceInviteBtnLab.text = SystemTips.GetTipsContent(tipsKey);
                    }
                }
            }
        }
    }

    // 设置申请情侣
    private void SetRequestCoupleBtn()
    {
        // The enabled state and label color are computed only when the item's behaviour is
        // PlayerExpressLoveOnDevice, the player has no couple, and another player is on the item.
        // The last line hides the button in every case, so those values are kept but the button is
        // never visible when this returns.
        m_RequestCoupleBtn.isEnabled = false;
        m_RequestCoupleBtnLab.color = Color.white;
        m_RequestCoupleBtn.gameObject.SetActive(false);

        if (null != CSceneBehaviour.Current)
        {
            ISceneItem item = CSceneBehaviour.Current.GetSceneObjByIndex(AmusementData.m_MeItemIndex);
            if (null != item &&
                BehaviourID.PlayerExpressLoveOnDevice == item.SceneBehaviour.BehaviourID)
            {
                m_RequestCoupleBtn.gameObject.SetActive(true);
                if (CoupleData.m_HasCouple == false)
                {
                    // 获取设施上除自己以外其他玩家的roleid列表
                    List<uint> OtherPlayerOnItem = AmusementData.GetOtherPlayerOnItem(AmusementData.m_MeItemIndex, AmusementData.m_MeInfo.m_RoleId);
                    if (OtherPlayerOnItem.Count > 0)
                    {
                        m_RequestCoupleBtn.isEnabled = true;
                        m_RequestCoupleBtnLab.color = m_RequestCoupleBtnCor;
                    }
                }
            }
        }
        //屏蔽情侣按钮--从直接屏蔽改为显隐，方便后面的运营活动使用情侣功能
        m_RequestCoupleBtn.gameObject.SetActive(false);

    }

    /// <summary>
    /// 点击箭头
    /// </summary>
    private void OnClickArrowBtn() 
    {
        // 判断设施邀请按钮状态
        SetDeviceInviteBtn();

        // 判断情侣申请按钮状态
        SetRequestCoupleBtn();
    }

    /// <summary>
    /// 点击包裹
    /// </summary>
    private void OnClickBagBtn()
    {
        if (m_isCatWalk)
        {
            // A cached cloth group opens the picker at once. Otherwise the group is requested, and
            // OnGetSavedClothRes opens the picker when it arrives.
            Dictionary<ItemCloth_Type, uint> savedCloth = CatWalkData.SavedClothGroup;
            if (null != savedCloth)
            {
                OpenClothPick(savedCloth);
            }
            else 
            {
                CatWalkMsgSender.SendLastClothGroup();
            }
        }
        else
        {
            Debug.LogError("AmusementUI_Control.OnClickBagBtn m_isCatWalk must be true");
        }
    }

    /// <summary>
    /// 打开换装筛选界面，先把上次的角色状态筛选好
    /// </summary>
    /// <param name="savedCloth"></param>
    private void OpenClothPick(Dictionary<ItemCloth_Type, uint> savedCloth)
    {
        // The picker is set up as coming from the catwalk main UI, titled from
        // CatWalkData.StrTitle, saving through SendChangeClothGroup, opening on the saved cloth,
        // covering all cloth types with the filter kept on. The action panel is hidden afterwards.
        ItemBagPickParam param = new ItemBagPickParam();
        param.m_UIFrom = UIFlag.ui_catwalkmain;
        param.m_OtherData = CatWalkData.StrTitle;
        param.m_SaveCallBack = CatWalkMsgSender.SendChangeClothGroup;
        param.m_DefaultShow = savedCloth;
        param.m_PermanentFilter = true;
        param.m_ClothTypeArr = CommonDef.ALL_ITEM_CLOTH_TYPE;
        UIMgr.ShowUISync(UIFlag.ui_itembagpick, param);

        HideSingleList();
    }

    /// <summary>
    /// 点击商城按钮
    /// </summary>
    private void OnClickMallBtn()
    {// 进入商城则停止动画和移动
        // Movement stops always and the pose only if one is running. Then the mall opens with this
        // window's UIID, and an open action panel closes with its animation.
        StopMove();
        if (0 != AmusementData.m_MePoseID)
        {
            AmusementMgr.RequestStopPose();
        }
        UIMgr.ShowUISync(UIFlag.ui_mall, UIID);
        TryHideSingleList();
    }

    /// <summary>
    /// 点击邀请按钮
    /// </summary>
    public void OnClickInviteBtn()
    {
        // The invite panel is shown before it is filled. The room layout lists room invites; the
        // device layout picks the list from the item's invite type. With INVITE_TYPE_NONE or no
        // item, the panel shows unfilled.
        m_Invite.gameObject.SetActive(true);
        if (m_CurUIType == UIType.Room)
        {
            m_Invite.InitRoomInviteList();
        }
        else if (m_CurUIType == UIType.Device)
        {
            if (null != CSceneBehaviour.Current)
            {
                ISceneItem item = CSceneBehaviour.Current.GetSceneObjByIndex(AmusementData.m_MeItemIndex);
                if (null != item)
                {
                    if (item.InviteType == ISceneItemInviteType.INVITE_TYPE_MIXED)
                    {
                        m_Invite.InitDeviceInviteAllList();
                    }
                    else if (item.InviteType == ISceneItemInviteType.INVITE_TYPE_SOLO_SAME_SEX)
                    {
                        m_Invite.InitDeviceInviteSameSexList();
                    }
                    else if (item.InviteType == ISceneItemInviteType.INVITE_TYPE_SOLO_DIFF_SEX)
                    {
                        m_Invite.InitDeviceInviteDiffSexList();
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// 点击encrypt按钮
    /// </summary>
    private void OnClickPasswordBtn() 
    {
        // The panel is activated before InitChangeInfo, which fills it.
        m_RoomInfo.gameObject.SetActive(true);
        m_RoomInfo.InitChangeInfo();
    }    

    /// <summary>
    /// 点击舞团排行榜
    /// </summary>
    private void OnClickCatWalkDanceGroupRank()
    {
        // Sends a request for the dance group top list; this window registers no handler for the
        // reply.
        GameMSG_C2S_TShow_GetTopList getTopListMsg = new GameMSG_C2S_TShow_GetTopList();
        NetworkMgr.SendMsg(getTopListMsg);
    }

    /// <summary>
    /// 点击返回到秀场主界面的按钮
    /// </summary>
    private void OnClickCatWalkPhoto()
    {
        // HasRoom is cleared before quitting to CatWalkPhoto. MsgWaitMgr waits for either
        // QuitRoomSuc or QuitRoomFail, and a failure shows the tip from OnQuitCatWalkRoomFail.
        CatWalkBackStageData.Instance.HasRoom = false;
        NetworkMgr.SendMsg(new GameMsg_C2S_GroupAmuse_QuitRoom() { m_nQuitTo = RoomQuitTo.CatWalkPhoto });
        MsgWaitMgr.StartWaiting((GameMsgType.MSG_S2C_GroupAmuse_QuitRoomSuc), (GameMsgType.MSG_S2C_GroupAmuse_QuitRoomFail));
    }

    /// <summary>
    /// 点击秀友名单
    /// </summary>
    private void OnClickCatWalkMemberList()
    {
        // The reply is handled by OnCatWalkMemberList.
        GameMsg_C2S_TShowBackroom_GetList msg = new GameMsg_C2S_TShowBackroom_GetList();
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 点击动作召唤
    /// </summary>
    private void OnClickActionBtn() 
    {
        // The menu is recalled before the action panel is toggled.
        RecallMenu();
        ToggleSingleList();
    }

    /// <summary>
    /// 点击拍照模式
    /// </summary>
    private void OnClickPhotoMode() 
    {
        // 必须要停止移动,否则拍照过程中支撑点一直滚动
        StopMove();
        // After movement stops, the action panel closes, photo mode starts and the player's emoji
        // is hidden.
        HideSingleList();
        ShowPhotoMode(true);
        PlayerBase player = CommonLogicData.MainPlayer;
        if (null != player)
        {
            player.HidePlayerEmoji();
        }
    }

    /// <summary>
    /// 表演动画
    /// </summary>
    /// <param name="id">表演ID</param>
    private void OnPose(byte id)
    {
        // The catwalk sends a posing message; a normal room wraps the pose id in a Pose action
        // param.
        if(m_isCatWalk)
        {
            GameMsg_C2S_GroupAmuse_Posing msg = new GameMsg_C2S_GroupAmuse_Posing();
            msg.m_nPoseId = id;
            NetworkMgr.SendMsg(msg);
        }
        else
        {
            AmusementActionParam_Pose param = new AmusementActionParam_Pose();
            param.m_PoseAniID = id;
            NetworkMgr.SendMsg(new GameMsg_C2S_DoAmusementAction()
            {
                m_ActionType = param.ActionType,
                m_Param = param,
            });
        }
    }

    /// <summary>
    /// 点击玩家数量
    /// </summary>
    private void OnClickGuestBtn() 
    {
        // Clicking the guest count rebuilds the whole grid, updates the count and closes an open
        // action panel.
        InitGuestList();
        ResetGuestCount();
        TryHideSingleList();
    }

    /// <summary>
    /// 响应玩家选中
    /// </summary>
    public void OnClickGuestItem(GameObject go)
    {
        if (null != go)
        {
            // Catwalk list entries carry AmusementUI_GuestItem and normal ones
            // AmusementUI_PlayerItem. A click on the main player's own entry is ignored; otherwise
            // the option list opens anchored at the clicked item.
            if (m_isCatWalk)
            {
                AmusementUI_GuestItem item = go.GetComponent<AmusementUI_GuestItem>();
                if (null != item && !CommonLogicData.IsMainPlayer(item.m_GuestId))
                {
                    m_OptionList.ShowOptionList(item.transform, item.m_GuestInfo);
                }
            }
            else
            {
                AmusementUI_PlayerItem item = go.GetComponent<AmusementUI_PlayerItem>();
                if (null != item && !CommonLogicData.IsMainPlayer(item.m_GuestId))
                {
                    m_OptionList.ShowOptionList(item.transform, item.m_GuestInfo);
                }
            }
            
        }
    }

    /// <summary>
    /// 置空选择目标
    /// </summary>
    public void ReleaseSelectGuestItem()
    {
        if (null != m_SelectGuestItem)
        {
            // Turns off the menu hook on the selected item before clearing the reference.
            m_SelectGuestItem.EnableMenuHook(false);
            m_SelectGuestItem = null;
        }
    }

    /// <summary>
    /// 发送玩家列表点击事件
    /// </summary>
    private void ClickMemberListBtnFSM()
    {
        // The catwalk sends "OnClick" to m_FSMCatWalk. A normal room sends "shouhui" to
        // m_FSMNormal and then recalls the menu. A missing FSM only logs an error.
        if (m_isCatWalk)
        {
            if (null != m_FSMCatWalk)
            {
                m_FSMCatWalk.Fsm.Event("OnClick");
            }
            else
            {
                Debug.LogError("AmusementUI_Control ClickMemberListBtnFSM, m_FSMCatWalk can not be null.");
            }
        }
        else
        {
            if (null != m_FSMNormal)
            {
                m_FSMNormal.Fsm.Event("shouhui");
            }
            else
            {
                Debug.LogError("AmusementUI_Control ClickMemberListBtnFSM, m_FSMNormal can not be null.");
            }

            RecallMenu();
        }
    }

    /// <summary>
    /// 响应遮罩物体的点击（回复玩家列表）
    /// </summary>
    private void OnClickBlocking()
    {
        ClickMemberListBtnFSM();
    }

    /// <summary>
    /// SingleActionList的BeforeTween事件
    /// </summary>
    private void OnBoardToShow()
    {
        // An active guest block means the member list is open, so it is closed through the FSM and
        // the option list hidden. The emoji menu is hidden too, and the view type stays
        // PersonBoard until OnBoardToHide sets it back to None.
        if(m_GuestBlock.gameObject.activeSelf)
        {
            ClickMemberListBtnFSM();
            m_OptionList.HideObject();
        }
        if (null != m_EmojiList)
        {
            m_EmojiList.HideMenuPanel();
        }
        AmusementData.UIViewType = EUIViewType.PersonBoard;
    }

    private void OnBoardToHide()
    {
        AmusementData.UIViewType = EUIViewType.None;
    }

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    private void OnClickBackBtn()
    {
        // Asks for confirmation; DoLeaveRoom runs only on yes.
        string str = SystemTips.GetTipsContent("Room_LeaveRoom");
        TipsBoxMgr.ShowYesNoTipsBox(str, DoLeaveRoom);
    }

    private void DoLeaveRoom()
    {
        // 退出场景前先缩小所有穿戴物到普通尺寸，防止进场景报错
        MainCoroutine.mainCoroutine.StartCoroutine(ProcBefroeHideWind());

        // The revert coroutine runs on MainCoroutine.mainCoroutine rather than on this component,
        // so it keeps going while this window hides. The quit message is sent right away without
        // waiting for it: the catwalk quits to the backstage and waits for success or failure, and
        // a normal room sends a quit with the hall set to Unknown.
        if (m_isCatWalk)
        {
            CatWalkBackStageData.Instance.HasRoom = false;
            NetworkMgr.SendMsg(new GameMsg_C2S_GroupAmuse_QuitRoom() { m_nQuitTo = RoomQuitTo.CatWalkBackStage });
            MsgWaitMgr.StartWaiting((GameMsgType.MSG_S2C_GroupAmuse_QuitRoomSuc), (GameMsgType.MSG_S2C_GroupAmuse_QuitRoomFail));
        }
        else
        {
            GameMsg_C2S_QuitAmusementRoom msg = new GameMsg_C2S_QuitAmusementRoom();
            msg.m_HallId = RoomQuitToOther.Unknown;   //进入服务器随机大厅 配合双线大厅功能穿衣间问题
            NetworkMgr.SendMsg(msg);
        }
    }

    /// <summary>
    /// 还原角色形象和特效
    /// </summary>
    private IEnumerator ProcBefroeHideWind()
    {
        PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
        // The body is fully reverted before the effects. Each step yields null, one frame per
        // inner step, and drops whatever the inner enumerators yield. With no main player the
        // coroutine ends at once.
        if (gtMainPlayer != null)
        {
            IEnumerator itor = gtMainPlayer.ReverBodyToNormalImageAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = gtMainPlayer.RevertEffectAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    private void OnClickStopBtn()
    {
        if (null != CSceneBehaviour.Current)
        {
            // Stops the current item by invoking RequestStopUseAmusementItem on the scene
            // behaviour's GameObject through Unity SendMessage.
            CSceneBehaviour.Current.gameObject.SendMessage("RequestStopUseAmusementItem");
        }
    }

    /// <summary>
    /// 没有离开休息间成功
    /// </summary>
    private void OnQuitRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_QuitAmusementRoomFail finalMsg = msg as GameMsg_S2C_QuitAmusementRoomFail;

        if (null != finalMsg)
        {
            // The server's m_strError is used as a tips key and shown in an OK box. The failure
            // handlers below follow the same pattern, and a message of another type is ignored.
            string str = SystemTips.GetTipsContent(finalMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(str);
        }
    }

    /// <summary>
    /// 没有离开秀场成功
    /// </summary>
    private void OnQuitCatWalkRoomFail(GameMsgBase msg)
    {
        GameMsg_S2C_GroupAmuse_QuitRoomFail finalMsg = msg as GameMsg_S2C_GroupAmuse_QuitRoomFail;
        if (null != finalMsg)
        {
            string str = SystemTips.GetTipsContent(finalMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(str);
        }
    }

    private void OnChangeInfoFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeAmusementRoomInfoFail failmsg = msg as GameMsg_S2C_ChangeAmusementRoomInfoFail;
        if (null != failmsg)
        {
            string str = SystemTips.GetTipsContent(failmsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(str);
        }
    }

    private void OnKickPlayerFailNormal(GameMsgBase msg)
    {
        GameMsg_S2C_KickAmusementPlayerFail failmsg = msg as GameMsg_S2C_KickAmusementPlayerFail;
        if (null != failmsg)
        {
            string str = SystemTips.GetTipsContent(failmsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(str);
        }

    }

    private void OnKickPlayerFailCatWalk(GameMsgBase msg)
    {
        GameMsg_S2C_GroupAmuse_KickPlayerFail failmsg = msg as GameMsg_S2C_GroupAmuse_KickPlayerFail;
        if (null != failmsg)
        {
            string str = SystemTips.GetTipsContent(failmsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(str);
        }

    }

    private void OnChangeHostFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeAmusementRoomHostFail failmsg = msg as GameMsg_S2C_ChangeAmusementRoomHostFail;
        if (null != failmsg)
        {
            string str = SystemTips.GetTipsContent(failmsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(str);
        }
    }

    private void OnInvitePlayerSuc(GameMsgBase msg)
    {
        // Success shows the same fixed tip whatever the message holds.
        string str = SystemTips.GetTipsContent("Amusement_InviteSuc");
        TipsBoxMgr.ShowOKTipsBox(str);
    }

    private void OnInvitePlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_InviteAmusementPlayerFail failmsg = msg as GameMsg_S2C_InviteAmusementPlayerFail;
        if (null != failmsg)
        {
            string str = SystemTips.GetTipsContent(failmsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(str);
        }
    }


    /// <summary> 动作失败 </summary>
    private void OnDoActionFailNormal(GameMsgBase msg)
    {
        GameMsg_S2C_DoAmusementActionFail failmsg = msg as GameMsg_S2C_DoAmusementActionFail;
        if (null != failmsg)
        {
            string str = SystemTips.GetTipsContent(failmsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(str);
        }
    }

    /// <summary> 动作失败---秀场 </summary>
    private void OnDoActionFailCatWalk(GameMsgBase msg)
    {
        GameMsg_S2C_GroupAmuse_DoDeviceFail failmsg = msg as GameMsg_S2C_GroupAmuse_DoDeviceFail;
        if (null != failmsg)
        {
            string str = SystemTips.GetTipsContent(failmsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(str);
        }
    }

    /// <summary>
    /// 有玩家进入休息间
    /// </summary>
    private void OnPlayerEnter(GameMsgBase msg)
    {
        // An entry refreshes grid states and the count; only OnClickGuestBtn rebuilds the grid.
        ResetGuestList();
        ResetGuestCount();
    }

    /// <summary>
    /// 有普通玩家退出休息间
    /// </summary>
    private void OnNormalPlayerQuit(GameMsgBase msg)
    {
        GameMsg_S2C_QuitAmusementPlayer quitmsg = msg as GameMsg_S2C_QuitAmusementPlayer;
        if (null != quitmsg)
        {
            // If the new host id is the player's own, the room button shows, invites are enabled
            // and a tip appears. For any quit, the grid, the count and the device and couple
            // buttons refresh, since a leaving player can leave the player alone on the device.
            if (quitmsg.m_NewHostId == AmusementData.m_MeInfo.m_RoleId)
            {
                // 变成房主
                m_RoomBtn.gameObject.SetActive(true);
                if (null != m_RoomInviteBtn)
                {
                    m_RoomInviteBtn.isEnabled = true;
                }

                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_BeHost"));
            }
            ResetGuestList();
            ResetGuestCount();
            SetDeviceInviteBtn();
            SetRequestCoupleBtn();
        }
    }

    /// <summary>
    /// 有秀场玩家退出休息间
    /// </summary>
    private void OnCatWalkPlayerQuit(GameMsgBase msg)
    {
        // Same refresh as a normal quit, without host handling, since the catwalk quit message
        // carries no host id.
        ResetGuestList();
        ResetGuestCount();
        SetDeviceInviteBtn();
        SetRequestCoupleBtn();
    }

    /// <summary>
    /// 修改房间信息
    /// </summary>
    private void OnRefreshRoomInfo(GameMsgBase msg)
    {
        // The lock icon follows AmusementData.m_HasPwd, and the labels use the same format as
        // InitRoom. The values come from AmusementData, not from the message.
        if(AmusementData.m_HasPwd)
        {
            m_RoomLock.gameObject.SetActive(true);
        }
        else
        {
            m_RoomLock.gameObject.SetActive(false);
        }
        
        m_RoomID.text = AmusementData.m_RoomId.ToString("D3");
        m_RoomName.text = AmusementData.m_RoomName.ToString();
    }

    /// <summary>
    /// 修改房主
    /// </summary>
    private void OnRefreshRoomHost(GameMsgBase msg)
    {
        // Host state is read from AmusementData.m_IsHost. The host gets the room button, an
        // enabled invite button and a tip; others get them hidden and disabled with a white label.
        // The grid is refreshed either way.
        if (AmusementData.m_IsHost)
        {
            m_RoomBtn.gameObject.SetActive(true);

            if (null != m_RoomInviteBtn)
            {
                m_RoomInviteBtn.isEnabled = true;
            }
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_BeHost"));
        }
        else
        {
            m_RoomBtn.gameObject.SetActive(false);

            if (null != m_RoomInviteBtn)
            {
                m_RoomInviteBtn.isEnabled = false;
            }

            if (null != m_RoomInviteBtnLab)
            {
                m_RoomInviteBtnLab.color = Color.white;
            }
        }

        ResetGuestList();
    }

    /// <summary>动作成功</summary>
    private void OnDoActionSucNormal(GameMsgBase msg)
    {
        GameMsg_S2C_DoAmusementActionSuc sucmsg = msg as GameMsg_S2C_DoAmusementActionSuc;
        if (null != sucmsg)
        {
            FsmBool fsmBool = m_FsmInvite.FsmVariables.GetFsmBool("shouqi");

            // 开始动作
            if (sucmsg.m_ActionType == AmusementAction.UseItem)
            {
                // On UseItem, "OnClick" is sent when the FSM bool "shouqi" is false; on
                // StopUseItem, it is sent when the bool is true. The assignments write back the
                // value just tested.
                if (false == fsmBool.Value)
                {
                    fsmBool.Value = false;
                    m_FsmInvite.SendEvent("OnClick");
                }

                // Direct cast: for UseItem, m_Param must be an AmusementActionParam_UseItem, or an
                // InvalidCastException is thrown.
                AmusementActionParam_UseItem param = (AmusementActionParam_UseItem)sucmsg.m_Param;
                if (null != param && null != CSceneBehaviour.Current)
                {
                    ISceneItem scenitem = CSceneBehaviour.Current.GetSceneObjByIndex(param.m_ItemIndex);
                    // On the Egg device, the player's own use shows a tip and is stopped at once
                    // through OnClickStopBtn. Other players on an egg cause nothing here.
                    if (null != scenitem && scenitem.DeviceID == (int)DeviceID.Egg)
                    {
                        if (param.m_RoleID == CommonLogicData.MainPlayerID)
                        {
                            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("TimeEgg_ShowTips"));
                            OnClickStopBtn();
                        }
                    }
                    else if (param.m_ItemIndex == AmusementData.m_MeItemIndex) //规避无项列表发起交互的请求
                    {
                        // 判断设施邀请按钮状态
                        SetDeviceInviteBtn();

                        // 判断情侣申请按钮状态
                        SetRequestCoupleBtn();

                        // 隐藏表情栏
                        HideSingleList();
                    }
                }
            }
            // 停止动作
            else if (sucmsg.m_ActionType == AmusementAction.StopUseItem)
            {
                // Mirror of the UseItem branch: "OnClick" goes out only when "shouqi" is true.
                if (fsmBool.Value == true)
                {
                    fsmBool.Value = true;
                    m_FsmInvite.SendEvent("OnClick");
                }

                // 判断设施邀请按钮状态
                SetDeviceInviteBtn();

                // 判断情侣申请按钮状态
                SetRequestCoupleBtn();

                // Direct cast as above. When the stop is the main player's own, the
                // invite-forbidden flag is cleared.
                AmusementActionParam_StopUseItem param = (AmusementActionParam_StopUseItem)sucmsg.m_Param;

                // 停止自己的
                if (CommonLogicData.IsMainPlayer(param.m_RoleID))
                {
                    m_ForbiddenInvite = false;
                }

                if (null != m_MsgBoxDock)
                {
                    // The message box is reattached to the room dock after every successful stop.
                    MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock, m_MsgBoxDock.localScale);
                }
            }
        }
    }

    /// <summary>
    /// 氛围事件
    /// </summary>
    private void OnAmusementEvent(GameMsgBase msg)
    {
        GameMsg_S2C_AmusementEventNotic eventNotic = msg as GameMsg_S2C_AmusementEventNotic;
        if (eventNotic != null)
        {
            // Only the MerryGoRound event is handled, and the invite panel closes only when the
            // player's current item is a merry-go-round device.
            if (eventNotic.m_EventID == AmusementEvent.MerryGoRound)
            {
                if (null != CSceneBehaviour.Current)
                {
                    ISceneItem scenitem = CSceneBehaviour.Current.GetSceneObjByIndex(AmusementData.m_MeItemIndex);
                    if (null != scenitem && scenitem.DeviceID == (int)DeviceID.MerryGoRound)
                    {
                        m_Invite.gameObject.SetActive(false);   // 关闭'我的'邀请框
                    }
                }
            }
        }
    }

    /// <summary>
    /// 时装秀昵称更改
    /// </summary>
    private void OnChangeName(GameMsgBase msg)
    {
        ResetGuestList();
    }

    /// <summary>
    /// 收到拼车请求
    /// </summary>
    private void OnReceiveCarpoolVehicle(GameMsgBase msg)
    {
        // An invite is accepted unless the player wears transform clothes, is on an item, is on a
        // vehicle or is picking up. In any of those cases it is dropped and no reply is sent from
        // here.
        bool isSucc = true;

        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        // 玩家处于变身装扮状态
        if (mainPlayer != null && mainPlayer.RoleItem != null && mainPlayer.RoleItem.HasTransformCloth())
        {
            isSucc = false;
        }

        if (AmusementData.m_MeItemIndex != 0)
        {
            isSucc = false;
        }

        if (VehicleData.IsOnVehicle)
        {
            isSucc = false;
        }

        if (AmusementData.m_IsPickUping)
        {
            isSucc = false;
        }

        if (isSucc)
        {
            GameMsg_S2C_ReceiveCarpoolVehicle finalMsg = msg as GameMsg_S2C_ReceiveCarpoolVehicle;

            if (null != finalMsg)
            {
                // An accepted invite becomes a Vehicle message box entry that opens
                // ui_vehiclereceive, labelled with the inviter's name.
                VehicleInviteInfo inviteInfo = new VehicleInviteInfo();
                inviteInfo.m_nVehicleID = finalMsg.m_nVehicleID;
                inviteInfo.m_nInviteID = finalMsg.m_nInviterID;
                inviteInfo.m_strInviteName = finalMsg.m_strInviterName;
                inviteInfo.m_nSceneID = finalMsg.m_nSceneID;

                MsgBoxData.AddMsg(MsgBoxInfoType.Vehicle, UIFlag.ui_vehiclereceive, inviteInfo, finalMsg.m_strInviterName);
            }
        }
    }

    /// <summary>
    /// 发送拼车回复结果
    /// </summary>
    private void OnReplyCarpoolVehicle(GameMsgBase msg)
    {
        GameMsg_S2C_ReplyCarpoolVehicleRes finalMsg = msg as GameMsg_S2C_ReplyCarpoolVehicleRes;

        // 有错误
        if (finalMsg != null && finalMsg.m_nErrorType != 0)
        {
            // The tip key is built from the error type, for example 3 gives
            // "Vehicle_ReplyCarpoolRes_3". An error type of 0 shows nothing.
            string text = SystemTips.GetTipsContent("Vehicle_ReplyCarpoolRes_" + finalMsg.m_nErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(text);
        }
    }

    /// <summary> 获取房间风格 </summary>
    private AmusementStyleInfo GetStyleInfo()
    {
        // Both InitRoom and OnHideWnd call this, so the atlas released at hide time belongs to the
        // room color current at that moment.
        return TransfomrInfoMgr.GetStyleInfo(AmusementData.m_RoomColor);
    }

    #endregion

    #region style button

    ///////////////////////////////////////切换新旧版娱乐室相关///////////////////////////////////////

    private void OnClickBtnSwitch()
    {
        // The button acts only when ClothEffectTransformID is non-zero, and then asks for
        // confirmation before sending.
        if (AmusementData.m_ClothEffectTransformID != 0)
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("AmusementRoom_SwitchMode"), OnClickSwitchToRoom);
        }
    }

    private void OnClickSwitchToRoom()
    {
        // The OS value is sent as a byte; the result comes back through OnSwitchToRoom.
        NetworkMgr.SendMsg(new GameMsg_C2S_SwitchToRoom()
        {
            m_PhoneOS = (byte)CommonValue.PhoneOS
        });
    }

    #endregion

    #region mishu

    /// <summary>
    /// 点击密书按钮
    /// </summary>
    private void OnClickMiShuBtn()
    {
        // CanJump is cleared before the secretary window opens with this window's UIID.
        QuestData.CanJump = false;
        UIMgr.ShowUISync(UIFlag.ui_mishu, UIID, null, UIID);
    }

    private void SetSwitchBtn()
    {
        // The switch shows only when the transform id is non-zero and the player is host; a host
        // with id 0, or a guest with any id, sees it hidden.
        bool bActive = (AmusementData.m_ClothEffectTransformID != 0);

        bActive &= AmusementData.m_IsHost;

        m_BtnSwitch.SetActive(bActive);
    }

    private void OnClickMenuBtn(bool isOut)
    {
        // When isOut is true the dot is hidden. When false it shows only for quest rewards or
        // pushes; message box count and star-show tips are not checked here, unlike the other
        // callers of RefreshMenuNew.
        bool isShow = false;
        if (!isOut)
        {
            isShow = QuestData.HasRewardCount > 0 ||
                                PushFuncData.HasNewPush ||
                                QuestData.HasNewDailyPush ||
                                QuestData.HasNewSidePush ||
                                QuestData.HasNewActivityPush;
        }

        UIUtils.SetActive(m_GoMenuNew, isShow);
    }

    #endregion

    // 儿童模式
    private void OnClickChildHome()
    {
        // With the Child function on, home info is requested and OnGetHomeInfoRes opens the home
        // UI. Otherwise a tip says the feature is not open.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Child))
        {
            MsgSender.SendMsg<GameMsg_C2S_GetHomeInfo>(null, GameMsgType.MSG_S2C_GetHomeInfoRes);
        }
        else
        {
            string text = SystemTips.GetTipsContent("ChildUse_Not_Open");
            TipsBoxMgr.ShowOKTipsBox(text);
        }
    }

    private void OnSwitchToRoom(GameMsgBase msg)
    {
        GameMsg_S2C_SwitchToRoomResult failmsg = msg as GameMsg_S2C_SwitchToRoomResult;
        // A non-zero code is appended to the tip key, for example 2 gives
        // "Room_SwitchToAmusementError_2". A code of 0 shows nothing.
        if (null != failmsg && failmsg.m_ErrorCode != 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_SwitchToAmusementError_" + failmsg.m_ErrorCode));
        }
    }

    #region ISingleActionList

    private void ToggleSingleList()
    {
        if (null != m_SingleActionList)
        {
            // The panel is activated with its content hidden and any running tweens stopped. It
            // then moves and scales over m_SinglePoseTweenTime toward the hide values if it was
            // open, or the show values if it was closed. The scale tween calls
            // OnFinishTweenSinglePose on this GameObject when it completes.
            GameObject posePanel = m_SingleActionList.gameObject;
            posePanel.SetActive(true);
            m_SingleActionList.ShowPanel(false);
            iTween.Stop(posePanel, "move");
            iTween.Stop(posePanel, "scale");
            iTween.MoveTo(posePanel, iTween.Hash("time", m_SinglePoseTweenTime, "islocal", true, "position", m_IsToggleSinglePose ? m_PosePosHide : m_PosePosShow, "easetype", m_SinglePoseEaseType));
            iTween.ScaleTo(posePanel, iTween.Hash("time", m_SinglePoseTweenTime, "scale", m_IsToggleSinglePose ? m_PoseScaleHide : m_PoseScaleShow, "oncomplete", "OnFinishTweenSinglePose", "oncompletetarget", gameObject, "easetype", m_SinglePoseEaseType));
            // The flag flips after the tweens start, so during the tween it holds the target
            // state.
            m_IsToggleSinglePose = !m_IsToggleSinglePose;
        }

        // The blocking collider follows the new flag even when there is no action list.
        UIUtils.SetActive(m_SingleActionBlocking, m_IsToggleSinglePose);
    }

    private void OnFinishTweenSinglePose()
    {
        // Acts only after an opening tween: the content is shown and reloaded. A closing tween
        // leaves the panel active at the hide position with its content hidden.
        if (m_IsToggleSinglePose && null != m_SingleActionList)
        {
            m_SingleActionList.ShowPanel(true);
            m_SingleActionList.RefreshActionList();
        }
    }

    private void HideSingleList()
    {
        if (null != m_SingleActionList)
        {
            // Closes without animation: tweens stop, the panel is deactivated and placed at the
            // hide position and scale, and the flag is cleared.
            Transform trans = m_SingleActionList.transform;
            GameObject posePanel = m_SingleActionList.gameObject;
            if (null != posePanel)
            {
                iTween.Stop(posePanel, "mov");
                iTween.Stop(posePanel, "scale");
                posePanel.SetActive(false);
            }

            if (null != trans)
            {
                trans.localPosition = m_PosePosHide;
                trans.localScale = m_PoseScaleHide;
            }

            m_IsToggleSinglePose = false;
        }
    }

    private void TryHideSingleList()
    {
        // Closes an open panel with the toggle animation; a closed panel is left alone.
        if(m_IsToggleSinglePose)
        {
            ToggleSingleList();
            m_IsToggleSinglePose = false;
        }
    }

    public void OnPoseSingleAction(PrideLor.Client.Data.Pose.PoseInfo poseInfo)
    {
        // While on a vehicle the pose is refused with a tip; a null poseInfo is ignored.
        if (VehicleData.IsOnVehicle)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pose_Fail_IsOnVehicle"));
        }
        else if (null != poseInfo)
        {
            OnPose(poseInfo.PoseId);
        }
    }

    #endregion


    // 秀场星探
    private void OnClickStarShow()
    {
        StarShowData.ShowBreifStarShow(this.UIID);
    }

    private void InitStarShow()
    {
        if (null != m_GoStarShow)
        {
            // The star-show entry shows only when its function switch is on and the room is not
            // the catwalk; its tip dot follows StarShowData.HasTips.
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.StarShow) && (false == IsCatWalk))
            {
                m_GoStarShow.gameObject.SetActive(true);
                ShowStarShowTips(StarShowData.HasTips);
            }
            else
            {
                m_GoStarShow.gameObject.SetActive(false);
            }
        }
    }

    private void OnShowItemBag()
    {
        HideSingleList();
    }

    /// <summary>
    /// 响应获取秀场时间
    /// </summary>
    private void OnGetFightTimeRes(GameMsgBase msg)
    {
        GameMsg_S2C_TShow_GetFightingTime msgFinal = msg as GameMsg_S2C_TShow_GetFightingTime;
        // The countdown starts from the reply's m_nTime. The reply is ignored when there is no
        // countdown control.
        if (null != msgFinal && null != m_CatWalkTimeCountDown)
        {
            m_CatWalkTimeCountDown.InitTimeCountDown(msgFinal.m_nTime);
        }
    }

    private void ShowPhotoMode(bool isShow)
    {
        // The flag is stored in AmusementData first. Entering photo mode attaches the capture bar
        // to the photo dock and detaches the media player and message box; leaving reverses each
        // step.
        AmusementData.IsPhotoMode = isShow;
        if (isShow)
        {
            PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock, false,
                                                    OnStartPhotoCallback, OnEndPhotoCallback, ShareUIFlag.Studio);
            MediaPlayerMgr.DettachMedia();
            MsgBoxUI_BoxCtrl.DettachMsgBox();
        }
        else
        {
            PhotoCaptureControl.DettachPhotoCapture();
            MediaPlayerMgr.AttachMedia(m_MediaPlayerDock);
            if (null != m_MsgBoxDock)
            {
                MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock, m_MsgBoxDock.localScale);
            }
        }

        if (null != m_PhotoMode)
        {
            m_PhotoMode.Show(isShow);
        }
    }

    private void OnClickQuitPhotoMode()
    {
        ShowPhotoMode(false);
    }

    private void ShowStarShowTips(bool isShowTips)
    {
        if (null != m_GoStarShowTips)
        {
            m_GoStarShowTips.SetActive(isShowTips);
        }
    }

    #region FSMCallback

    private void OnFSMMsgFinishSinglePose()
    {
        // FSM callback that closes an open action panel with animation.
        TryHideSingleList();
    }

    private void AddDefaultLayerToMainCamera()
    {
        if (null != Camera.main)
        {
            UICamera uicamera = Camera.main.GetComponent<UICamera>();
            if (null != uicamera)
            {
                // ORing with 1 sets bit 0, the Default layer, and keeps the other bits: a mask of
                // 32 (layer 5 only) becomes 33. Running it again changes nothing.
                uicamera.eventReceiverMask = uicamera.eventReceiverMask.value | 1;
            }
        }
    }

    #endregion
    
    #region MsgBox

    private void OnNoticeMsgBox(int nCount)
    {
        // Combines the count from the event with star-show tips only; quest and push state is not
        // included here.
        RefreshMenuNew(nCount > 0 || StarShowData.HasTips);
    }

    /// <summary>
    /// 刷新菜单红点icon
    /// </summary>
    /// <param name="show">红点icon显示开关</param>
    private void RefreshMenuNew(bool show)
    {
        UIUtils.SetActive(m_GoMenuNew, show);
    }

    #endregion

    #region shouhui button

    /// <summary>
    /// 密书红点
    /// </summary>
    private void ShowSecreatorRedPoint()
    {
        // Same condition as in _InitWnd. The menu dot also counts message box entries and
        // star-show tips, while the secretary dot reflects only quests and pushes.
        bool isShow = QuestData.HasRewardCount > 0 ||
              PushFuncData.HasNewPush ||
              QuestData.HasNewDailyPush ||
              QuestData.HasNewSidePush ||
              QuestData.HasNewActivityPush ;

        // shouhui红色icon和密书红点保持一致
        RefreshMenuNew(MsgBoxData.NewCountAll > 0 || StarShowData.HasTips || isShow);
        UIUtils.SetActive(m_SecreatorRedPoint, isShow);
    }

    #endregion

    #region Pickup

    // 采集
    private void OnDelegatePickUping(bool isShow)
    {
        if (null != m_PickUpNeedHides)
        {
            // Each listed object is set active to isShow, and the device panel gets the opposite:
            // true hides the device panel and detaches its photo strip, false shows it and
            // attaches the strip. A null array skips the loop.
            for (int i = 0; i < m_PickUpNeedHides.Length; ++i)
            {
                UIUtils.SetActive(m_PickUpNeedHides[i], isShow);
            }
        }

        ChangeOnDeviceUI(!isShow);
    }

    #endregion
    /// <summary>
    /// Byte-sized layout type stored in m_CurUIType; Room is the default for a new window.
    /// </summary>
    public enum UIType : byte
    {
        Room = 0,
        Device = 1,
    }
}

/*
 * Runs the window shown inside a studio. It shows the studio's name, id, remaining time and
 * players, and it turns button clicks into client-to-server studio requests. It also updates its
 * buttons when the server replies. Start registers the server message handlers once. OnShowWnd
 * attaches photo capture and media, builds the layout through InitSutdioUI and
 * ChangeOperateBtnState, and adds messenger listeners that OnHideWnd removes again. Button state
 * follows one path: UpdateBtnState reads StudioData and hands off to the host or guest toggle. The
 * single and multiple action panels slide in and out according to m_CurShowType, which records
 * which of the two is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.MediaPlayer;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Logic.Share;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Studio;
using PrideLor.Client.Network.Share;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Studio;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Tips;

/// <summary>
/// Window controller for the studio interior. It also implements ISingleActionHandler, which is why
/// OnShowWnd passes this object to the single action list.
/// </summary>
public class StudioUI_InteriorCtrl : UIWnd, ISingleActionHandler
{
    public override UIFlag UIID
    {
        get { return UIFlag.ui_studio_interior; }
    }

    #region CopyBackStage
    [SerializeField]
    private UILabel m_StudioNameLabel;
    [SerializeField]
    private UILabel m_StudioIdLabel;
    [SerializeField]
    private GameObject m_OtherGroupObj;
    /// <summary>
    /// Slides between (0,-200,0), hidden, and the origin, shown, through MultiPanelMoveToggle.
    /// ToggleHostBtnState also snaps it down directly when the studio returns to Ready.
    /// </summary>
    [SerializeField]
    private GameObject m_MultipleGroupObj;
    /// <summary>
    /// Slides between (0,-200,0) and the origin through SinglePanelMoveToggle. HideSingle snaps it
    /// down without a tween.
    /// </summary>
    [SerializeField]
    private GameObject m_SingleGroupObj;
    [SerializeField]
    private UILabel m_ShowNameLabel;

    [SerializeField]
    private UIImageButton m_CloseImageBtn;
    [SerializeField]
    private UIImageButton m_RenewalsImageBtn;
    [SerializeField]
    private UILabel m_RenewalsLabel;
    [SerializeField]
    private UIImageButton m_MultipleImageBtn;
    [SerializeField]
    private UIImageButton m_SingleImageBtn;
    [SerializeField]
    private UIImageButton m_ChangeCurtainImageBtn;
    [SerializeField]
    private UIImageButton m_ItemBagImageBtn;
    [SerializeField]
    private UIImageButton m_MallImageBtn;
    [SerializeField]
    private UISprite m_BottomBackGround;
    [SerializeField]
    private RoomUI_Invite m_InviteCtrl;
    [SerializeField]
    private UIImageButton m_InviteImageBtn;

    [SerializeField]
    private UIImageButton m_BeginImageBtn;
    [SerializeField]
    private UILabel m_BeginLabel;

    [SerializeField]
    private StudioUI_PlayerList m_PlayerList;

    /// <summary>
    /// Cameras switched off during photo capture and preview. Every entry is expected to carry a
    /// UICamera component on the same object.
    /// </summary>
    [SerializeField]
    private Camera[] m_UICameras;
    #endregion

    [SerializeField]
    private Transform m_CaptureDock;
    [SerializeField]
    private Transform m_MediaPlayerDock;
    [SerializeField]
    private StudioUI_ActionList m_StudioUIActionList;

    [SerializeField]
    private UILabel m_Time;
    /// <summary>
    /// Set once the countdown reaches zero. It stops Update from rewriting the timer label until
    /// OnShowWnd clears it.
    /// </summary>
    bool m_TimeUp = false;
    /// <summary>
    /// Reused for every timer refresh to split the remaining seconds into day, hour, minute and
    /// second fields.
    /// </summary>
    private GameTime mGT = new GameTime();

    [SerializeField]
    private GameObject m_PreviewUI;

    [SerializeField]
    private UILabel m_LabelCurLine;

    [SerializeField]
    private Transform m_NewGuidePoseDock;
    [SerializeField]
    private Transform m_NewGuidePhotoDock;
    [SerializeField]
    private Transform m_NewGuideCloseDock;
    [SerializeField]
    private CreatePrefab m_PrefabHSCtrl;
    [SerializeField]
    private SingleActionList m_SingleActionList;
    [SerializeField]
    private Transform m_NewGuideClickPoseDock;

    /// <summary>
    /// Ensures the three studio chat hints are posted once per component, even if the window is
    /// shown again.
    /// </summary>
    bool m_bHasShowTip = false;

    /// <summary>
    /// Holds the group action chosen in OnSelectGroup until OnSelectGroupYesCallback sends it. The
    /// gap matters because the send can be deferred behind a confirmation box.
    /// </summary>
    private byte m_TempGroupActionID = 1;
    /// <summary>
    /// Player count sampled when a photo starts. ShareStudioHandler reports it after a successful
    /// share. It stays 0 if no photo was taken since this component was created.
    /// </summary>
    int m_PlayCount = 0;    
    /// <summary>
    /// True while player titles are visible. The name label then offers the opposite action.
    /// </summary>
    private bool mbShowName = true;
    private ChatUI_HSCtrl m_chatUI_HSCtrl;
    /// <summary>
    /// Records which action panel is open: Single, Multiple or None. The slide toggles read it
    /// before the click handlers update it.
    /// </summary>
    StudioType m_CurShowType = StudioType.None;
    /// <summary>
    /// True while preview mode has hidden the UI cameras. OnEndPhotoCallback leaves the cameras off
    /// in this mode.
    /// </summary>
    bool isPreview = false;
    void Start()
    {
        // Start runs once per component, so these server handlers are registered once, not on each
        // OnShowWnd.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitStudioFail, new NetMsgProcessor(OnQuitStudioFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CloseStudioFail, new NetMsgProcessor(OnCloseStudioFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteStudioPlayerSuc, new NetMsgProcessor(OnInviteStudioPlayerSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteStudioPlayerFail, new NetMsgProcessor(OnInviteStudioPlayerFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterStudioPlayer, new NetMsgProcessor(OnEnterPlayer));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuitStudioPlayer, new NetMsgProcessor(OnQuitPlayer));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyStudioPlayerState, new NetMsgProcessor(OnNotifyPlayerState));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyChangeStudioState, new NetMsgProcessor(OnNotifyChangeStudioState));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyStudioSoonClose, new NetMsgProcessor(OnNotifyStudioSoonClose));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioKickOutPlayerSuc, new NetMsgProcessor(OnKickOutPlayerSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioKickOutPlayerFail, new NetMsgProcessor(OnKickOutPlayerFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeCurtainFail, new NetMsgProcessor(OnChangeCurtainFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMovementFail, new NetMsgProcessor(OnChangeMovementFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioChangePlayerStateSuc, new NetMsgProcessor(OnChangePlayerStateSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioChangePlayerStateFail, new NetMsgProcessor(OnChangePlayerStateFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeStudioStateSuc, new NetMsgProcessor(OnChangeStateSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeStudioStateFail, new NetMsgProcessor(OnChangeStateFail));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioRenewSuc, new NetMsgProcessor(OnRenewSuc));        
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioRenewFail, new NetMsgProcessor(OnRenewFail));

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRoleInfo, new NetMsgProcessor(OnGetOtherPlayerInfo));
    }

    protected override void Awake()
    {
        base.Awake();        
        // Starts the extra group collapsed, so the first OnOtherGroupClickEvent sees a scale other
        // than one and expands it.
        m_OtherGroupObj.transform.localScale = Vector3.one * 0.001f;        
    }

    void CreatePrefab()
    {
        // Creates the chat overlay controller used by ShowScreenChatWindow.
        m_chatUI_HSCtrl = m_PrefabHSCtrl.CreateItemPrefab<ChatUI_HSCtrl>();
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Resets the open-panel record so the first Single or Multiple click slides its panel in,
        // not out.
        m_CurShowType = StudioType.None;
        CreatePrefab();
        Messenger.AddListener("NewGuide_ShowGuideArrow_StudioClose", ShowNewGuideArrow_Close);
        // The capture callbacks hide and restore the UI around a photo. The button callback
        // reports the chosen photo mode back into StudioData.
        PhotoCaptureControl.AttachPhotoCapture(m_CaptureDock, false, OnStartPhotoCallback, OnEndPhotoCallback, OnButtonCallback, StudioData.m_StudioType, ShareUIFlag.Studio);
        MediaPlayerMgr.AttachMedia(m_MediaPlayerDock);
        m_InviteCtrl.gameObject.SetActive(false);
        m_TimeUp = false;
        base.OnShowWnd(wndData);
        // Only hosts of non-single studios get the group action list.
        if (StudioData.m_StudioType != StudioType.Single && StudioData.m_Me.m_bHost)
        {
            m_StudioUIActionList.InitActionList(StudioData.m_StudioType);
        }

        if(null != m_SingleActionList)
        {
            m_SingleActionList.InitActionList(this);
        }

        // Star studios hide invite and the player list. InitSutdioUI runs afterwards, and
        // ChangeOperateBtnState inside it sets the player list's active state again from
        // BeginGroup.
        if (StudioData.m_StudioType == StudioType.Star)
        {
            m_InviteImageBtn.gameObject.SetActive(false);
            m_PlayerList.gameObject.SetActive(false);
        }

        // StudioData.SwitchState runs before InitSutdioUI, so the UI build reads whatever state
        // that call leaves behind.
        StudioData.SwitchState();
        InitSutdioUI();

        if (StudioData.BeginGroup)
        {
            ShowTips();
        }
        ShowScreenChatWindow();
        ShowNewGuideArrow();
        AddEventListerer();
    }

    void ShowTips()
    {
        if (!m_bHasShowTip)
        {
            ChatData.AddChatHint(ChatChannel.System, SystemTips.GetTipsContent("Studio_Tips1"));
            ChatData.AddChatHint(ChatChannel.System, SystemTips.GetTipsContent("Studio_Tips2"));
            ChatData.AddChatHint(ChatChannel.System, SystemTips.GetTipsContent("Studio_Tips3"));
            m_bHasShowTip = true;
        }
    }

    /// <summary>
    /// Undoes what OnShowWnd attached: capture dock, media dock, guide arrow, the guide messenger
    /// listener and the share listener. It then calls the base hide.
    /// </summary>
    public override void OnHideWnd()
    {
        PhotoCaptureControl.DettachPhotoCapture();
        MediaPlayerMgr.DettachMedia();
        HideNewGuideArrow();
        Messenger.RemoveListener("NewGuide_ShowGuideArrow_StudioClose", ShowNewGuideArrow_Close);
        RemoveEventListener();
        base.OnHideWnd();
    }

    /// <summary>
    /// A successful invite closes the invite panel. A failed invite reopens it in
    /// OnInviteStudioPlayerFail.
    /// </summary>
    void OnInviteStudioPlayerSuc(GameMsgBase msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_InviteSuc"), null);
        m_InviteCtrl.gameObject.SetActive(false);
    }

    void OnEnterPlayer(GameMsgBase msg)
    {        
        RefreshStudioPlayer();
    }

    void RefreshStudioPlayer()
    {        
        m_PlayerList.RefreshStudioPlayer();
    }

    void OnQuitPlayer(GameMsgBase msg)
    {
        // The cast yields null for any other message type, which the check ignores.
        GameMsg_S2C_QuitStudioPlayer m = msg as GameMsg_S2C_QuitStudioPlayer;
        if (m != null)
        {
            QuitPlayer(m.m_QuitPlayerId);
        }
    }

   

    void OnNotifyPlayerState(GameMsgBase msg)
    {
        RefreshStudioPlayer();
    }

    void OnNotifyChangeStudioState(GameMsgBase msg)
    {
        // A studio state change resets the single panel to its hidden position before the buttons
        // are recomputed for either role.
        HideSingle();
        UpdateBtnState();        
    }

    void OnKickOutPlayerSuc(GameMsgBase msg)
    {
        GameMsg_S2C_StudioKickOutPlayerSuc m = msg as GameMsg_S2C_StudioKickOutPlayerSuc;
        if (m != null)
        {
            QuitPlayer(m.m_PlayerRoleId);
        }        
    }

    void OnNotifyStudioSoonClose(GameMsgBase msg)
    {
        // Every member stores the new remaining time, so the timer in Update follows it. Only the
        // host is offered a renewal.
        GameMsg_S2C_NotifyStudioSoonClose m = msg as GameMsg_S2C_NotifyStudioSoonClose;
        if (m != null)
        {            
            StudioData.m_StudioTimeRemain = m.m_Time;
            if (StudioData.m_Me.m_bHost)
            {
                if (m.m_NotifyType == (byte)StudioNotifyType.StudioClosed || m.m_NotifyType == (byte)StudioNotifyType.StudioBoardClosed)
                {
                    int temIndex;

                    
                    // Converts the remaining seconds to whole minutes with integer division. For
                    // example, 150 seconds shows 2 minutes.
                    temIndex = (m.m_Time / 60);

                    // Choosing renew goes to CheckRenew(false), so no second cost confirmation
                    // appears after this box.
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Stuido_TimeRemain", new string[] { "", temIndex.ToString() }), SystemTips.GetTipsContent("All_Renewal"), OnNotifyRenewCallback);
                }
            }
        }
    }    

    void OnChangePlayerStateSuc(GameMsgBase msg)
    {
        GameMsg_S2C_StudioChangePlayerStateSuc m = msg as GameMsg_S2C_StudioChangePlayerStateSuc;
        if (m != null)
        {
            ToggleGuestBtnState(m.m_State, StudioData.m_Me.m_bHost);
        }
    }

    /// <summary>
    /// Sets button states for guests only; it does nothing when isHost is true. Guests can never
    /// invite or change the curtain. The begin button toggles between preparing and cancelling the
    /// guest's ready state.
    /// </summary>
    void ToggleGuestBtnState(byte state, bool isHost)
    {
        if (!isHost)
        {
            m_InviteImageBtn.isEnabled = false;
            m_ChangeCurtainImageBtn.isEnabled = false;
            if ((StudioPlayerState)state == StudioPlayerState.None)    // player cancel ready
            {
                m_SingleImageBtn.isEnabled = true;
                m_BeginLabel.text = SystemTips.GetTipsContent("Studio_Prepare");
                m_BeginImageBtn.isEnabled = true;
            }
            else if ((StudioPlayerState)state == StudioPlayerState.Ready)
            {
                m_SingleImageBtn.isEnabled = false;
                m_BeginLabel.text = SystemTips.GetTipsContent("Studio_Cancel");
                // A ready guest can cancel only before the studio has begun.
                m_BeginImageBtn.isEnabled = !StudioData.m_StudioBegin;
            }
        }
    }
    /// <summary>
    /// Single entry point for recomputing buttons from StudioData. The host path uses the studio
    /// state, the guest path the player's own state. Nothing happens when m_Me is not yet set.
    /// </summary>
    void UpdateBtnState()
    {
        if (StudioData.m_Me != null)
        {
            bool isHost = StudioData.m_Me.m_bHost;
            if (isHost)
            {
				ToggleHostBtnState((byte)StudioData.StudioState, isHost);
            }
            else
            {
                ToggleGuestBtnState(StudioData.m_Me.m_State, isHost);
            }
        }
        
    }

    /// <summary>
    /// 刷新工作室
    /// </summary>
    /// <param name="state">工作室状态</param>
    /// <param name="isHost">是否为主机</param>
    void ToggleHostBtnState(byte state, bool isHost)
    {
        // Sets button states for the host only. In Ready, the host may invite and use single
        // poses, and the multiple panel is snapped down. In Begin, those are locked and multiple
        // poses open. The curtain button is enabled in both states.
        if (isHost)
        {
            if ((StudioState)state == StudioState.Ready)
            {
                m_BeginLabel.text = SystemTips.GetTipsContent("Studio_Begin");
                m_SingleImageBtn.isEnabled = true;
                m_MultipleImageBtn.isEnabled = false;                
                m_InviteImageBtn.isEnabled = true;
                m_MultipleGroupObj.transform.localPosition = new Vector3(0,-200,0);
            }
            else if ((StudioState)state == StudioState.Begin)
            {
                m_SingleImageBtn.isEnabled = false;
                m_MultipleImageBtn.isEnabled = true;                
                m_InviteImageBtn.isEnabled = false;
                m_BeginLabel.text = SystemTips.GetTipsContent("Studio_Cancel");
            }
            m_ChangeCurtainImageBtn.isEnabled = true;
        }
    }

    void OnChangeStateSuc(GameMsgBase msg)
    {
        HideSingle();
        // ToggleHostBtnState does nothing for guests, so only a host's buttons change here.
        ToggleHostBtnState((byte)StudioData.StudioState, StudioData.m_Me.m_bHost);
    }

    void OnRenewSuc(GameMsgBase msg)
    {
        // only notify host
        if (StudioData.m_Me.m_bHost)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_RenewSuc"), null);
        }
    }


    void QuitPlayer(uint playerRoleId)
    {
        // update all player's state
        UpdateBtnState();
        RefreshStudioPlayer();
    }
    void Update()
    {
        // Runs every frame while time remains and the countdown has not finished. A negative
        // remaining time shows nothing new.
        if (StudioData.m_StudioTimeRemain >= 0 && !m_TimeUp)
        {
            SetRemaindTime(StudioData.m_StudioTimeRemain);
        }
    }
    void InitSutdioUI()
    {
        m_StudioNameLabel.text = StudioData.m_StudioName;
        // The id is shown as its plain decimal text.
        m_StudioIdLabel.text = StudioData.m_StudioId.ToString();
        
        PlayerBase localPlayer = CommonLogicData.MainPlayer;
        if (null != localPlayer)
        {
            // Shows the local player's current line name, or clears the label when no main player
            // exists.
            m_LabelCurLine.text = localPlayer.RoleAttr.CurLineName;
        }
        else
        {
            m_LabelCurLine.text = string.Empty;
        }


        if (StudioData.m_Me != null)
        {
            bool bSelf = StudioData.m_Me.m_bHost;
            // Only the host can close the studio.
            m_CloseImageBtn.isEnabled = bSelf;                
        }

        ChangeOperateBtnState();

        // The player list is initialised after the operate buttons have set its active state.
        m_PlayerList.InitSutdioPlayer();

        //isShowName
        
        mbShowName = StudioData.m_ShowTitle;
        // The label names the action a click would take, so visible names show the "hide" text.
        if(mbShowName)
        {
            m_ShowNameLabel.text = SystemTips.GetTipsContent("Studio_HideNameTxt");
        }
        else
        {
            m_ShowNameLabel.text = SystemTips.GetTipsContent("Studio_ShowNameTxt");
        }
    }
    void OnStartPhotoCallback()
    {
        // Hides the chat scroller, UI cameras and preview UI so they are left out of the picture.
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);
        SetUICamera(false);
        m_PreviewUI.SetActive(false);
        // Samples the studio's player count now for a later share report.
        m_PlayCount = StudioData.GetStudioPlayers().Count;
    }

    void OnEndPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);
        // In preview mode the cameras were already off by choice, so they stay off after the
        // photo.
        if (!isPreview)
        {
            SetUICamera(true);
        }

        m_PreviewUI.SetActive(true);
        // Tells the server the photo button was pressed once capture has finished.
        GameMsg_C2S_PressPhotoButtonAction m = new GameMsg_C2S_PressPhotoButtonAction();
        NetworkMgr.SendMsg(m);        
    }

    void OnButtonCallback(object obj)
    {
        // The capture control passes a boxed StudioType. Anything else is logged and ignored.
        if (obj == null || !(obj is StudioType))
        {
            Debug.LogError("OnButtonCallback:  Invalid object type !");
            return;
        }

        StudioType type = (StudioType)obj;
        // Lover, Multiple and Single each report a quest function and then overwrite the current
        // studio type. Other values change nothing.
        switch (type)
        {
            case StudioType.Lover:
                Messenger<uint>.Broadcast("QuestFunction", (uint)PrideLor.Client.Data.Quest.CompleteUseFunction.UF_PhotographLover, MessengerMode.DONT_REQUIRE_LISTENER);
                StudioData.m_StudioType = type;
                break;
            case StudioType.Multiple:
                Messenger<uint>.Broadcast("QuestFunction", (uint)PrideLor.Client.Data.Quest.CompleteUseFunction.UF_PhotographMuti, MessengerMode.DONT_REQUIRE_LISTENER);
                StudioData.m_StudioType = type;
                break;
            case StudioType.Single:
                Messenger<uint>.Broadcast("QuestFunction", (uint)PrideLor.Client.Data.Quest.CompleteUseFunction.UF_PhotographSingle, MessengerMode.DONT_REQUIRE_LISTENER);
                StudioData.m_StudioType = type;
                break;
        }
    }

    void AddEventListerer()
    {        
        Messenger<ShareUIFlag, string>.AddListener("ShareSuc", ShareStudioHandler);
    }

    void RemoveEventListener()
    {
        Messenger<ShareUIFlag, string>.RemoveListener("ShareSuc", ShareStudioHandler);
    }

    void ShareStudioHandler(ShareUIFlag uiFlag, string ExStr)
    {
        // Reacts only to shares raised from the studio and only when ShareData confirms success.
        // It then reports the studio type and the sampled player count to the server.
        if (uiFlag == ShareUIFlag.Studio)
        {
            bool isSharedSuc = ShareData.GetShareState(ShareUIFlag.Studio);
            if (isSharedSuc)
            {
                ActivityStudioShareData data = new ActivityStudioShareData();
                data.m_StudioType = (byte)StudioData.m_StudioType;
                data.m_PlayerConut = m_PlayCount;

                NetworkMgr.SendMsg(new GameMsg_C2S_ActivitySocialShare() { m_nUIFlag = (byte)ShareUIFlag.Studio, m_SocialData = data });
            }
            
        }
    }
    void SetUICamera(bool isVisible)
    {
        // Turns both the Camera and its UICamera on or off, so the UI neither renders nor takes
        // input while hidden. Null entries are logged and skipped.
        int len = m_UICameras.Length;
        for (int i = 0; i < len; ++i)
        {
            Camera cam = m_UICameras[i];
            if (null != cam)
            {
                cam.enabled = isVisible;
                cam.gameObject.GetComponent<UICamera>().enabled = isVisible;
            }
            else
            {
                Debug.LogError("StudioUI_InteriorCtrl SetUICamera failed.Camera can not be null.");
            }
        }
    }

    /// <summary>
    /// Builds the bottom bar for the current mode. BeginGroup decides whether group controls
    /// appear. UpdateBtnState then sets the final enabled flags, so its result overrides the
    /// defaults set here.
    /// </summary>
    void ChangeOperateBtnState()
    {
        if (StudioData.m_Me != null)
        {
            bool isSingleBegan = StudioData.BeginGroup;
            // Disabled by default; UpdateBtnState re-enables it for a host whose studio has begun.
            m_MultipleImageBtn.isEnabled = false;
            m_BeginImageBtn.isEnabled = isSingleBegan;
            m_PlayerList.gameObject.SetActive(isSingleBegan);

            bool bSelf = StudioData.m_Me.m_bHost;
            // Renewal is available only to the host and only in group mode.
            m_RenewalsImageBtn.isEnabled = bSelf && isSingleBegan;

            // hide some btn while single act is not began
            if (!isSingleBegan)
            {
                m_MultipleImageBtn.gameObject.SetActive(false);
                m_BeginImageBtn.gameObject.SetActive(false);
                m_InviteImageBtn.gameObject.SetActive(false);

                // Without group controls the remaining buttons and the background are packed into
                // a compact layout at fixed local positions and scale.
                m_SingleImageBtn.transform.localPosition = new Vector3(221f, 35f, 0f);

                m_ChangeCurtainImageBtn.transform.localPosition = new Vector3(358f, 24f, 0f);
                m_ItemBagImageBtn.transform.localPosition = new Vector3(498f, 30f, 0f);
                m_MallImageBtn.transform.localPosition = new Vector3(617f, 30f, 0f);
                m_BottomBackGround.cachedTransform.localPosition = new Vector3(413f, 36f, 11f);
                m_BottomBackGround.cachedTransform.localScale = new Vector3(570f, 78f, 1f);
            }

            UpdateBtnState();
        }
    }

    void OnBeginClickEvent()
    {
        // The host toggles the whole studio: Ready goes to Begin, and any other state goes back to
        // Ready. A guest toggles only its own state: None goes to Ready, and anything else goes
        // back to None. Buttons change only when the server replies.
        bool isHost = StudioData.m_Me.m_bHost;
        if (isHost)
        {
            StudioState state = StudioData.StudioState;
            GameMsg_C2S_StudioChangeState msg = new GameMsg_C2S_StudioChangeState();
            if (state == StudioState.Ready)
            {
                msg.m_StudioState = (byte)StudioState.Begin;
            }
            else
            {
                msg.m_StudioState = (byte)StudioState.Ready;
            }
            NetworkMgr.SendMsg(msg);
        }
        else
        {
            StudioPlayerState state = (StudioPlayerState)StudioData.m_Me.m_State;
            GameMsg_C2S_StudioChangePlayerState msg = new GameMsg_C2S_StudioChangePlayerState();
            if (state == StudioPlayerState.None)
            {
                msg.m_State = (byte)StudioPlayerState.Ready;
            }
            else
            {
                msg.m_State = (byte)StudioPlayerState.None;
            }
            NetworkMgr.SendMsg(msg);
        }
    }

    void OnBackClickEvent()
    {
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Studio_LeaveStudio"), OnBackYesCallback);
    }

    void OnBackYesCallback()
    {
        // Sent only after the player confirms leaving. A refusal comes back through
        // OnQuitStudioFail.
        GameMsg_C2S_QuitStudio msg = new GameMsg_C2S_QuitStudio();
        NetworkMgr.SendMsg(msg);
    }

    void OnOtherGroupClickEvent()
    {
        // Fully expanded collapses to 0.001 scale over half a second. Any other scale, including
        // partway through a tween, expands to full size.
        if (m_OtherGroupObj.transform.localScale == Vector3.one)
        {
            iTween.ScaleTo(m_OtherGroupObj, Vector3.one * 0.001f, 0.5f);
        }
        else
        {
            iTween.ScaleTo(m_OtherGroupObj, Vector3.one, 0.5f);
        }
    }

    void OnCloseSutdioClickEvent()
    {
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Studio_Close"), OnCloseStudioYesCallback);        
    }

    void OnCloseStudioYesCallback()
    {
        // Sent only after the host confirms. Refusals are shown by OnCloseStudioFail.
        GameMsg_C2S_CloseStudio msg = new GameMsg_C2S_CloseStudio();
        NetworkMgr.SendMsg(msg);
    }

    void OnShowNameClickEvent()
    {
        // Flips title visibility, updates the label to offer the opposite action and applies the
        // change through StudioData.
        mbShowName = !mbShowName;
        if (mbShowName)
        {            
            m_ShowNameLabel.text = SystemTips.GetTipsContent("Studio_HideNameTxt");
        }
        else
        {
            m_ShowNameLabel.text = SystemTips.GetTipsContent("Studio_ShowNameTxt");
        }
        StudioData.ShowPlayerTitles(mbShowName);
    }

    void OnSingleClickEvent()
    {
        // Closes the multiple panel first if it is open. Each toggle reads m_CurShowType before it
        // is updated here. For example, from Multiple, the multiple panel slides down, the single
        // panel slides up, and the state becomes Single.
        if (this.m_CurShowType == StudioType.Multiple)
        {
            MultiPanelMoveToggle();
        }
        SinglePanelMoveToggle();
        m_CurShowType = m_CurShowType == StudioType.Single ? StudioType.None : StudioType.Single;
    }
    
    void OnChangeCurtainClickEvent()
    {
        // Requests the next curtain from StudioData. The id is narrowed to a byte for the message.
        GameMsg_C2S_ChangeCurtain msg = new GameMsg_C2S_ChangeCurtain() { m_CurtainIndex = (byte)StudioData.GetNextCurtainID() };
        NetworkMgr.SendMsg(msg);
    }

    // jump to item bag ui
    void OnOpenItemBagClickEvent()
    {
        // Resets the multiple camera before the item bag opens with this window as its parent.
        StudioData.ResetMulitCamera();
        UIMgr.ShowUISync(UIFlag.ui_itembag, UIID/*parent*/, UIID);
    }

    void OnNotifyRenewCallback()
    {
        // Called from the soon-close box, where the player already agreed to renew, so no cost
        // confirmation follows.
        CheckRenew(false);
    }

    void OnClickRenew()
    {
        CheckRenew(true);
    }

    /// <summary>
    /// Renews at once when the theme's renewal cost is zero. Otherwise it needs the main player and
    /// compares their count of the renewal item with the required count. Enough items leads to a
    /// confirmation box or, if showTips is false, a direct request. Too few opens a buy prompt that
    /// passes the item id to OnGotoMallCart.
    /// </summary>
    void CheckRenew(bool showTips)
    {
        StudioType studioType = StudioData.m_StudioType;
        // check renew cost item count
        CStudioThemeInfo studioThemeData = StudioInfoMgr.GetThemeInfoByID((byte)studioType);
        if (studioThemeData.m_nRenewRequirtedItemCount == 0)
        {
            OnRenewYesCallBack();
        }
        else
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (null != mainPlayer)
            {
                uint itemCount = mainPlayer.RoleItem.GetAllItemTotalCount(31020u);
                ushort tipsValue = studioThemeData.m_nRenewRequirtedItemCount;
                // Meeting the requirement exactly is enough. For example, 3 owned against 3
                // required allows renewal.
                if (itemCount >= tipsValue)
                {
                    if (showTips)
                    {
                        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Stuido_IsRenew", new string[] { "", studioThemeData.m_nRenewRequirtedItemCount.ToString() }), SystemTips.GetTipsContent("All_Renewal"), OnRenewYesCallBack);
                    }
                    else
                    {
                        OnRenewYesCallBack();
                    }
                }
                else
                {
                    //jump to buy
                    string name = string.Empty;
                    PrideLor.Client.Data.Item.CItemInfo info = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(31020u);
                    if (null != info)
                    {
                        name = info.m_strName;
                    }
                    // The item's name fills the purchase prompt and stays empty if the item is not
                    // found.
                    string tipsMsg = SystemTips.GetTipsContent("Signin_NoReSignCard", new string[] { "", name });
                    TipsBoxMgr.ShowYesNoTipsBox(tipsMsg, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, 31020u);
                }
            }
            else
            {
                Debug.LogError("StudioUI_InteriorCtrl CheckRenew, NewPlayer can not be null.");
            }
        }
        
    }
    void OnRenewYesCallBack()
    {
        GameMsg_C2S_StudioRenew msg = new GameMsg_C2S_StudioRenew();
        NetworkMgr.SendMsg(msg);
    }

    void OnOpenMallClickEvent()
    {
        // Resets the multiple camera before the mall opens with this window as its parent.
        StudioData.ResetMulitCamera();
        UIMgr.ShowUISync(UIFlag.ui_mall, UIID/*parent*/, UIID);
    }

    void OnInviteClickEvent()
    {
        // Invitations need theme data for the current studio type. Without it the click does
        // nothing.
        CStudioThemeInfo studioData = StudioInfoMgr.GetThemeInfoByID((byte)StudioData.m_StudioType);
        if (studioData == null) return;
        
        int curCount = StudioData.GetStudioPlayers().Count;

        // Refuses once the player count equals the theme's maximum.
        if (curCount == studioData.m_MaxPlayerCount)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Stuido_InviteeMaxPlayer"), null);            
            return;
        }

        List<FriendInfo> inviteList = new List<FriendInfo>();
        // Lover studios may invite only the couple partner. A player without a couple is refused.
        // The partner is listed only if found among friends with state 0.
        if(StudioData.m_StudioType == StudioType.Lover)
        {
            if (!CoupleData.m_HasCouple)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_NoCouple"), null);
                return;
            }
            FriendInfo couple = FriendData.GetFriend(CoupleData.m_MyCoupleInfo.m_CoupleRoleId);
            if (null != couple && couple.m_State == 0)
            {
                inviteList.Add(couple);
                m_InviteCtrl.ResetInviteFriendList(inviteList, InviteeType.Studio);
            }

        }
        else
        {                        
            List<FriendInfo> templist = FriendData.m_FriendList;
            for (int i = 0, count = templist.Count; i < count; i++)
            {
                FriendInfo info = templist[i];
                if (null != info)
                {
                    // Other studio types list friends whose state is 0 and who are not already in
                    // the studio.
                    if (info.m_State == 0 && null == StudioData.GetStudioPlayer(info.m_nRoleID))
                    {
                        inviteList.Add(info);
                    }
                }
                else
                {
                    Debug.LogError("StudioUI_InteriorCtrl OnInviteClickEvent failed.Var can not be null.");
                }
                
            }

            m_InviteCtrl.ResetInviteFriendList(inviteList, InviteeType.Studio);
        }
        

        

        // The panel is shown and initialised after its list is set.
        m_InviteCtrl.gameObject.SetActive(true);
        m_InviteCtrl.InitInvite();
    }

    /// <summary>
    /// Shows days folded into the hour field. For example, Day 1, Hour 2, Minute 3, Second 4 gives
    /// "26:03:04". Zero or less shows "00:00:00" and ends the countdown.
    /// </summary>
    void SetRemaindTime(float times)
    {
        if (times > 0)
        {
            mGT.UpdateTime(times);
            m_Time.text = (mGT.Hour + mGT.Day * 24).ToString("D2") + ":" + mGT.Minute.ToString("D2") + ":" + mGT.Second.ToString("D2");
        }
        else
        {
            m_TimeUp = true;
            m_Time.text = "00:00:00";
        }
    }
    void RequestInvite(object[] arr)
    {        
        // Expects a List<uint> of role ids at index 0 and a boxed byte invite type at index 1.
        // Other types make these casts throw.
        List<uint> list = (List<uint>)arr[0];
        byte type = (byte)arr[1];
        GameMsg_C2S_InviteStudioPlayer msg = new GameMsg_C2S_InviteStudioPlayer() { mInviteList = list, mInviteType = type };
        NetworkMgr.SendMsg(msg);
    }    

    public void RequestKickOutPlayer(uint roleId)
    {
        // Sends the kick request. Success arrives in OnKickOutPlayerSuc, which refreshes the list.
        GameMsg_C2S_StudioKickOutPlayer msg = new GameMsg_C2S_StudioKickOutPlayer() { m_PlayerRoleId = roleId };
        NetworkMgr.SendMsg(msg);
    }
    void OnMultipleClickEvent()
    {        
        // Mirrors OnSingleClickEvent: an open single panel slides down first, then the multiple
        // panel toggles based on the not-yet-updated state.
        if (this.m_CurShowType == StudioType.Single)
        {
            SinglePanelMoveToggle();
        }
        MultiPanelMoveToggle();
        m_CurShowType = m_CurShowType == StudioType.Multiple ? StudioType.None : StudioType.Multiple;
    }

    void MultiPanelMoveToggle()
    {
        // Stopping any running move first keeps an earlier half-finished slide from competing with
        // this one.
        iTween.Stop(m_MultipleGroupObj, "move");
        Hashtable param = new Hashtable();
        param.Add("time", 0.5f);
        param.Add("islocal", true);
        // If the panel is open, it slides down to (0,-200,0). Otherwise it slides up to the origin
        // over half a second in local space.
        if (m_CurShowType == StudioType.Multiple)
        {
            param.Add("position", new Vector3(0, -200, 0));
        }
        else
        {
            param.Add("position", Vector3.zero);
        }
        iTween.MoveTo(m_MultipleGroupObj, param);
    }

    void SinglePanelMoveToggle()
    {
        iTween.Stop(m_SingleGroupObj, "move");
        Hashtable param = new Hashtable();
        param.Add("time", 0.5f);
        param.Add("islocal", true);
        // Closing the single panel returns the guide arrow to the pose dock. Opening it points the
        // arrow at a pose to click.
        if (m_CurShowType == StudioType.Single)
        {
            ShowNewGuideArrow();
            param.Add("position", new Vector3(0, -200, 0));
        }
        else
        {
            ShowNewGuideClickPose();
            param.Add("position", Vector3.zero);
        }
        iTween.MoveTo(m_SingleGroupObj, param);
    }


    public void OnSelectGroup(int index)
    {
        // The index is stored as a byte, so only 0 to 255 keep their value. Group actions already
        // owned are sent at once. Others need enough of the consumed item: with enough, the player
        // confirms before sending; with too few, a buy prompt appears.
        m_TempGroupActionID = (byte)index;
        if(StudioData.HasGroupAction((ushort)index))
        {
            OnSelectGroupYesCallback();
        }
        else
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (null != mainPlayer)
            {
                CStudioGroupActionInfo studioData = StudioInfoMgr.GetGroupActionInfoByID((uint)index);
                uint itemCount = mainPlayer.RoleItem.GetAllItemTotalCount(31021u);
                ushort tipsValue = studioData.m_nConsumeItemCount;
                // Owning exactly the consumed count is enough to proceed.
                if (itemCount >= tipsValue)
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Stuido_GroupActionCardTip", new string[] { "", tipsValue.ToString() }), OnSelectGroupYesCallback);
                }
                else
                {
                    //jump to buy
                    string name = string.Empty;
                    PrideLor.Client.Data.Item.CItemInfo info = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(31021u);
                    if (null != info)
                    {
                        name = info.m_strName;
                    }
                    string tipsMsg = SystemTips.GetTipsContent("Signin_NoReSignCard", new string[] { "", name });
                    TipsBoxMgr.ShowYesNoTipsBox(tipsMsg, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, 31021u);
                }


            }
            else
            {
                Debug.LogError("StudioUI_InteriorCtrl OnSelectGroup, NewPlayer can not be null.");
            }
        }
    }

    void OnGotoMallCart(object idObj)
    {
        // The buy prompts pass a boxed uint item id. The cart opens with that single item.
        uint itemId = (uint)idObj;
        CartControl.CallMallCart(CartControl.CartType.Studio, new List<uint>() { itemId });        
    }

    void OnSelectGroupYesCallback()
    {
        // Sends the group action chosen most recently in OnSelectGroup.
        GameMsg_C2S_ChangeMovement msg = new GameMsg_C2S_ChangeMovement() { m_bMovementID = m_TempGroupActionID };
        NetworkMgr.SendMsg(msg);
    }

    void OnClickPreview()
    {
        // Entering preview hides the UI cameras and leaving it shows them again.
        if (isPreview)
        {
            SetUICamera(true);
        }else
        {
            SetUICamera(false);
        }
        isPreview = !isPreview;
    }

    void OnQuitStudioFail(GameMsgBase msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_QuitFail"), null);
    }
    void OnCloseStudioFail(GameMsgBase msg)
    {
        GameMsg_S2C_CloseStudioFail m = msg as GameMsg_S2C_CloseStudioFail;
        if (m != null)
        {
            // The failure text key ends with the error enum's name. A value without a named member
            // yields its number. The other failure handlers below build their keys the same way.
            CloseStudioError error = (CloseStudioError)m.m_ErrorType;
            string tips = "Stuido_CloseFail_" + error.ToString();
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(tips), null);
        }        
    }

    void OnInviteStudioPlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_InviteStudioPlayerFail m = msg as GameMsg_S2C_InviteStudioPlayerFail;
        if (m != null)
        {
            InviteStudioError error = (InviteStudioError)m.m_ErrorType;
            string tips = "Studio_InviteFail_" + error.ToString();
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(tips), null);
            // Reopens the invite panel so the player can try again.
            m_InviteCtrl.gameObject.SetActive(true);
        }
    }

    void OnKickOutPlayerFail(GameMsgBase msg)
    {
        GameMsg_S2C_StudioKickOutPlayerFail m = msg as GameMsg_S2C_StudioKickOutPlayerFail;
        if (m != null)
        {
            KickStudioPlayerError error = (KickStudioPlayerError)m.m_ErrorType;
            string tips = "Stuido_KickPlayerError_" + error.ToString();
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(tips), null);
        }
    }

    void OnChangeCurtainFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeCurtainFail m = msg as GameMsg_S2C_ChangeCurtainFail;
        if (m != null)
        {
            ChangeStudioBGError error = (ChangeStudioBGError)m.m_ErrorType;
            string tips = "Studio_ChangeCurtainFail_" + error.ToString();
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(tips), null);
        }
    }
    void OnChangeMovementFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeMovementFail m = msg as GameMsg_S2C_ChangeMovementFail;
        if (m != null)
        {
            ChangeStudioActionError error = (ChangeStudioActionError)m.m_ErrorType;
            string tips = "Studio_ChangeActionFail_" + error.ToString();
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(tips), null);
        }
    }

    void OnChangeStateFail(GameMsgBase msg)
    {
        GameMsg_S2C_StudioChangeStateFail m = msg as GameMsg_S2C_StudioChangeStateFail;
        if (m != null)
        {
            ChangeStudioStateError error = (ChangeStudioStateError)m.m_ErrorType;
            string tips = "Stuido_ChangeStateError_" + error.ToString();
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(tips), null);
        }
    }
    void OnChangePlayerStateFail(GameMsgBase msg)
    {
        GameMsg_S2C_StudioChangePlayerStateFail m = msg as GameMsg_S2C_StudioChangePlayerStateFail;
        if (m != null)
        {
            StudioPlayerChangeStateError error = (StudioPlayerChangeStateError)m.m_ErrorType;
            string tips = "Stuido_ChangePlayerStateFail_" + error.ToString();
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(tips), null);
        }
    }

    void OnRenewFail(GameMsgBase msg)
    {
        GameMsg_S2C_StudioRenewFail m = msg as GameMsg_S2C_StudioRenewFail;
        if (m != null)
        {
            RenewStudioError error = (RenewStudioError)m.m_ErrorType;
            string tips = "Studio_RenewFail_" + error.ToString();
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(tips), null);
        }
    }
        

    void ShowScreenChatWindow()
    {
        if (null != m_chatUI_HSCtrl)
        {
            // Refreshes the small and horn chat lists when the overlay exists.
            m_chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();
            m_chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();
        }
    }
    void ShowNewGuideArrow_Close()
    {
        // The close-button arrow appears only at guide step 4 during the photo guide. The pose,
        // click-pose and photo arrows below appear only before step 4.
        if(NewGuideData.m_CurrentStep == 4 && NeedShowGuide())
        {            
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.UpDown);
        }
    }
    void ShowNewGuideClickPose()
    {
        if(NewGuideData.m_CurrentStep < 4 && NeedShowGuide())
        {            
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideClickPoseDock,GuideArrowDir.Forward);
        }
    }
    void ShowNewGuideArrow_Photo()
    {
        if (NewGuideData.m_CurrentStep < 4 && NeedShowGuide())
        {            
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuidePhotoDock, GuideArrowDir.UpDown);
        }
    }
    void ShowNewGuideArrow()
    {
        if (NewGuideData.m_CurrentStep < 4 && NeedShowGuide())
        {            
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuidePoseDock, GuideArrowDir.Forward);
        }
    }
    void HideNewGuideArrow()
    {
        // Detaches at step 4 and earlier, covering the close arrow as well as the earlier ones.
        if (NewGuideData.m_CurrentStep <= 4 && NeedShowGuide())
        {            
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }
    bool NeedShowGuide()
    {
        // Guide arrows apply only while the new-player guide is on its photo stage.
        return (NewGuideData.m_NewGuideStep == NewGuideStep.GuidePhoto);
    }
    void OnGetOtherPlayerInfo(GameMsgBase msg)
    {
        GlobalFunc.GetOtherPlayerInfo(msg);
    }
    public void OnPoseSingleAction(PrideLor.Client.Data.Pose.PoseInfo info)
    {
        if (CanPlaySingle())
        {
            // Runs the pose change as a coroutine on the shared main coroutine host. The photo
            // guide arrow is offered whether or not the pose played.
            MainCoroutine.mainCoroutine.StartCoroutine(StudioData.ChangeIndividualAction(info));
        }
        ShowNewGuideArrow_Photo();
    }

    bool CanPlaySingle()
    {
        bool canPlayerSignle = true;
        // Single poses are blocked only once a non-single studio has begun.
        if (StudioData.m_StudioType != StudioType.Single && StudioData.m_StudioBegin)
        {
            canPlayerSignle = false;
        }
        return canPlayerSignle;
    }

    void HideSingle()
    {
        // Snaps the single panel to its hidden position at once, with no tween.
        m_SingleGroupObj.transform.localPosition = new Vector3(0, -200, 0);
    }
}

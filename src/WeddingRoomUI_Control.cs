/*
 * Drives the wedding room screen: showing it spawns the child prefabs, docks the shared message
 * box, media player and photo capture panels, and fills the room header from the static
 * MyWeddingRoomData. Server replies registered in Start refresh the guest list, guest count, host
 * buttons and lock icon, or open tip boxes on failure, while Update redraws the remaining room
 * time every frame until it reaches zero. Button handlers only send requests through NetworkMgr
 * and leave the view update to the matching reply handler. OnHideWnd detaches what _InitWnd
 * attached, so every show must be paired with a hide.
 */
using System.Collections;

using UnityEngine;

/**
 * @brief 婚礼房间
 */
public class WeddingRoomUI_Control : UIMenuWnd
{
    #region WNDCONTROLS
    /// <summary>
    /// Hidden on every window init and shown only by the reset button, which also calls
    /// PrepareReset on it.
    /// </summary>
    [SerializeField]
    private WeddingRoomUI_ChangePwd m_ChangePwd;            // 修改房间密码界面
    [SerializeField]
    private WeddingRoomUI_GuestList m_GuestList;            // 宾客列表
    /// <summary>
    /// Action popup for a clicked guest; hidden on init and closed by OnBoardToShow when the guest
    /// blocker is active.
    /// </summary>
    [SerializeField]
    private WeddingRoomUI_OptionList m_OptionList;          // 宾客操作列表
    /// <summary>
    /// Receives the "OnClick" event both from a click on the blocking collider and from
    /// OnBoardToShow.
    /// </summary>
    [SerializeField]
    private PlayMakerFSM m_FSM;
    /// <summary>
    /// Only its active state is read, in OnBoardToShow, to decide whether the guest option popup
    /// must be closed.
    /// </summary>
    [SerializeField]
    private BoxCollider m_GuestBlock;
    /// <summary>
    /// ShowRoomInfo switches this against m_StartWedding_hui, the greyed variant, based on host,
    /// couple and groom/bride presence.
    /// </summary>
    [SerializeField]
    private UIImageButton m_StartWedding;
    [SerializeField]
    private GameObject m_StartWedding_hui;
    [SerializeField]
    private UIImageButton m_ReviewWedding;
    [SerializeField]
    private UIImageButton m_ChangeBtn;
    [SerializeField]
    private UISprite m_RoomLock;
    [SerializeField]
    private UILabel m_RoomId;
    [SerializeField]
    private UILabel m_RoomName;
    /// <summary>
    /// Holds the countdown as hours:minutes:seconds, rewritten each frame by Update through
    /// SetRemaindTime.
    /// </summary>
    [SerializeField]
    private UILabel m_Time;
    [SerializeField]
    private UILabel m_GuestCount;
    [SerializeField]
    private UILabel m_CurrentLine;

    /// <summary>
    /// These three docks parent shared panels that _InitWnd attaches and OnHideWnd detaches; the
    /// message box dock is also re-attached by ChangeVehicleUI.
    /// </summary>
    [SerializeField]
    private Transform m_MsgBoxDock;
    [SerializeField]
    private Transform m_MediaPlayerDock;
    [SerializeField]
    private Transform m_PhotoCaptureDock;

    [SerializeField]
    private Glob_FlyStateControl m_FlyStateCtrl;
	/// <summary>
	/// Exactly one of the two envelope buttons is activated by ShowRoomInfo: groom or bride get the
	/// look button, every other player gets the send button.
	/// </summary>
	[SerializeField]
	private GameObject m_BtnLookEnvelope;
	[SerializeField]
	private GameObject m_BtnSendEnvelope;
	[SerializeField]
	private WeddingRoomUI_WeddingGiftList m_RedEnvelopeInfoUI;
	/// <summary>
	/// Activated and checked only when the Vehicle function switch is on; otherwise hidden on each
	/// init.
	/// </summary>
	[SerializeField]
	private Vehicle_StateControl m_VehicleControl;
	/// <summary>
	/// Toggled by ChangeVehicleUI: hidden while on a vehicle, shown when off it.
	/// </summary>
	[SerializeField]
	private GameObject m_GoOffVehicleUI;

	#endregion

	#region PREFABS
	/// <summary>
	/// Spawners instantiated by CreatePrefab on every show; the joystick and emoji spawners may be
	/// left unassigned.
	/// </summary>
	[SerializeField]
    private CreatePrefab m_PersonBoardControl;
    [SerializeField]
    private CreatePrefab m_PrefabHSCtrl;
    [SerializeField]
    private CreatePrefabJoystick m_PrefabJoystick;
    [SerializeField]
    private CreatePrefab m_EmojiPrefab;
    #endregion

    /// <summary>
    /// Every camera here is disabled when a photo starts and re-enabled when it ends.
    /// </summary>
    [SerializeField]
    private Camera[] m_UICameras;
    #region PRIVATE

    // 房间生命剩余时间是否归零
    private bool m_TimeUp = false;
    
    // 当前房间系统消息滚屏窗口对象
    private ChatUI_HSCtrl chatUI_HSCtrl;
    /// <summary>
    /// Null if the personal board prefab fails to spawn; OnStartPhotoCallback and
    /// OnEndPhotoCallback call it without a check.
    /// </summary>
    private PersonalBoard_MainControl m_PersonBoardCtrl;
    /// <summary>
    /// Taken from the personal board; loaded by LoadPersonBoard and released in OnHideWnd, and null
    /// whenever the board is null.
    /// </summary>
    private BusinessCardMain m_BusinessCardCtrl;

    /// <summary>
    /// Stays null when no emoji spawner is assigned; OnBoardToShow checks for that.
    /// </summary>
    private EmojiList m_EmojiList;

    #endregion

    #region OVERRIDE

    /// <summary>
    /// Identifies this window to UIMgr and is passed as the owner to the chat scroller and the mall
    /// window.
    /// </summary>
    public override PrideLor.Client.Common.UIFlag UIID
    {
        get
        {
            return PrideLor.Client.Common.UIFlag.ui_weddingroom;
        }
    }

    /// <summary>
    /// The VEHICLE_CHANGE_UI listener exists only while enabled; OnDisable removes the same
    /// delegate so listeners do not pile up across enable cycles.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();

		PrideLor.Client.Common.Messengers.Messenger<bool>.AddListener("VEHICLE_CHANGE_UI", ChangeVehicleUI);
	}

    protected override void OnDisable()
    {
        base.OnDisable();

		PrideLor.Client.Common.Messengers.Messenger<bool>.RemoveListener("VEHICLE_CHANGE_UI", ChangeVehicleUI);
	}

    /// <summary>
    /// Runs on every OnShowWnd before _InitWnd, since _InitWnd uses chatUI_HSCtrl and
    /// LoadPersonBoard uses m_BusinessCardCtrl; the board and chat spawners are used without a null
    /// check, the joystick and emoji spawners only if assigned.
    /// </summary>
    private void CreatePrefab()
    {
        m_PersonBoardCtrl = m_PersonBoardControl.CreateItemPrefab<PersonalBoard_MainControl>();
        if (m_PersonBoardCtrl != null)
        {
            m_PersonBoardCtrl.SetBelongUI(this);

            m_BusinessCardCtrl = m_PersonBoardCtrl.BusinessCardCtrl;
        }

        chatUI_HSCtrl = m_PrefabHSCtrl.CreateItemPrefab<ChatUI_HSCtrl>();
        if (chatUI_HSCtrl != null)
        {
            chatUI_HSCtrl.SetBelongUI(true, PrideLor.Client.Common.EChatWindowState.SmallChat, UIID);
        }

        if (m_PrefabJoystick != null)
        {
            // IsNew must be set before CreateItemPrefab so the spawned joystick is built in the
            // right mode, chosen by whether camera detection is open for the WeddingOut scene
            // move.
            m_PrefabJoystick.IsNew = PrideLor.Client.Logic.Scene.SceneData.Instance.IsOpenCameraDetection(PrideLor.Client.Common.SceneMove.WeddingOut);
            m_PrefabJoystick.CreateItemPrefab();
        }

        if (m_EmojiPrefab != null)
        {
            m_EmojiList = m_EmojiPrefab.CreateItemPrefab<EmojiList>();
        }
    }

    /// <summary>
    /// Order matters: prefabs are created first so _InitWnd finds the chat scroller and business
    /// card controller in place.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        CreatePrefab();
        _InitWnd();
    }

    /// <summary>
    /// Undoes _InitWnd: photo capture scale goes back from 0.85 to 1.0 before detaching, the card
    /// controller is released, and the base hide runs last.
    /// </summary>
    public override void OnHideWnd()
    {
        MsgBoxUI_BoxCtrl.DettachMsgBox();
		PrideLor.Client.Logic.MediaPlayer.MediaPlayerMgr.DettachMedia();

		PhotoCaptureControl.ChangeScale(1.0f);
        PhotoCaptureControl.DettachPhotoCapture();

        if (m_BusinessCardCtrl != null)
        {
            m_BusinessCardCtrl.Release();
        }

        base.OnHideWnd();
    }

    /// <summary>
    /// Re-runs init without spawning prefabs again, so the docks are re-attached and the card load
    /// coroutine starts again.
    /// </summary>
    public override void OnRefreshWnd()
    {
        _InitWnd();
    }

    #endregion

    #region INTERFACE
    /// <summary>
    /// Shared by show and refresh: attaches the docked panels, hides the password, envelope and
    /// option popups, redraws room info, restarts the countdown, sets up vehicle UI and starts
    /// loading the business card.
    /// </summary>
    private void _InitWnd()
    {
        ShowScreenChatWindow();

        MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);
		PrideLor.Client.Logic.MediaPlayer.MediaPlayerMgr.AttachMedia(m_MediaPlayerDock);

		PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock, false, OnStartPhotoCallback, OnEndPhotoCallback);
        // Shrinks the docked photo capture panel; OnHideWnd restores scale 1.0.
        PhotoCaptureControl.ChangeScale(0.85f);

        m_ChangePwd.gameObject.SetActive(false);
		m_RedEnvelopeInfoUI.gameObject.SetActive(false);
		m_OptionList.HideObject();

        ShowRoomInfo();

        m_TimeUp = false;

        if (m_FlyStateCtrl != null)
        {
            m_FlyStateCtrl.AttachFlyState();
        }

		// The function switch decides whether the vehicle control is shown and checked at all.
		if (PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(PrideLor.Client.Common.FunctionSwitch.Vehicle))
		{
			m_VehicleControl.gameObject.SetActive(true);
			m_VehicleControl.CheckVehicleState();
		}
		else
		{
			m_VehicleControl.gameObject.SetActive(false);
		}
		
		// 加载名片界面操作
		StartCoroutine(LoadPersonBoard());

    }

    /// <summary>
    /// Steps the card's Load iterator by hand and yields each of its values, so Unity waits on them
    /// as if the routine were nested; ReadyShow is set once loading ends, or at once when there is
    /// no card controller.
    /// </summary>
    IEnumerator LoadPersonBoard()
    {
        if (m_BusinessCardCtrl != null)
        {
            IEnumerator itor = m_BusinessCardCtrl.Load();
            while (itor.MoveNext())
            {
                yield return itor.Current;
            }
        }

        ReadyShow = true;
    }

    /**
    * @brief 发送修改密码消息
    * @param pwd
    */
    public void RequestChangePwd(string pwd)
    {
        // Fire-and-forget; the outcome arrives as the password success or fail message registered
        // in Start.
        PrideLor.Client.Network.NetworkMgr.SendMsg(new PrideLor.Client.Network.Wedding.GameMsg_C2S_ChangeWeddingRoomPwd()
        {
            m_NewPwd = pwd
        });
    }

    /**
    * @brief 设置玩家类型
    */
    public void RequestSetPalyerType(uint roleId, byte type)
    {
        // The byte type is sent unchanged; success or a notify from the server both land in
        // OnSetPlayerType, failure in OnSetPlayerTypeFail.
        PrideLor.Client.Network.NetworkMgr.SendMsg(new PrideLor.Client.Network.Wedding.GameMsg_C2S_SetWeddingPlayerType()
        {
            m_RoleId = roleId,
            m_PlayerType = type
        });
    }

    /*
     * @brief 请求踢人
     */
    public void RequestKickOutPlayer(uint roleId)
    {
        // Result comes back through OnKickPlayerSuc or OnKickPlayerFail.
        PrideLor.Client.Network.NetworkMgr.SendMsg(new PrideLor.Client.Network.Wedding.GameMsg_C2S_KickWeddingPlayer()
        {
            m_RoleId = roleId
        });
    }

    /**
    * @brief 拍照回调
    */
    void OnStartPhotoCallback()
    {
        // Hides the chat scroll, turns off every UI camera and the personal board camera;
        // OnEndPhotoCallback turns them back on in the same order.
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(false);

        for (int i = 0, count = m_UICameras.Length; i < count; ++i)
        {
            m_UICameras[i].enabled = false;
        }

        m_PersonBoardCtrl.SetCamera(false);
    }

    /**
    * @brief 结束拍照
    */
    void OnEndPhotoCallback()
    {
        ChatUI_ScrollAnCtrl.Instance.ShowScorllAn(true);

        for (int i = 0, count = m_UICameras.Length; i < count; ++i)
        {
            m_UICameras[i].enabled = true;
        }

        m_PersonBoardCtrl.SetCamera(true);
    }

	/// <summary>
	/// Raised through the VEHICLE_CHANGE_UI message; boarding detaches the message box and hides
	/// the go-off panel, leaving re-attaches the box and shows the panel.
	/// </summary>
	void ChangeVehicleUI(bool onVehicle)
	{
		if (onVehicle)
		{
			MsgBoxUI_BoxCtrl.DettachMsgBox();
			m_GoOffVehicleUI.SetActive(false);
		}
		else
		{
			MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);
			m_GoOffVehicleUI.SetActive(true);
		}
	}

	#endregion

	#region MSG
	/// <summary>
	/// Handlers are registered once per component; OnSetPlayerType serves both the success reply
	/// and the server-side change notification.
	/// </summary>
	void Start()
    {
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_RequestStartWeddingFail, OnStartWeddingFail);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_AutoStartWeddingFail, OnAutoWeddingFail);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_QuitWeddingRoomFail, OnQuitRoomFail);

        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_EnterWeddingPlayer, OnPlayerEnter);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_QuitWeddingPlayer, OnPlayerQuit);

        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_ChangeWeddingRoomPwdSuc, OnChangePwdSuc);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_ChangeWeddingRoomPwdFail, OnChangePwdFail);

        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_SetWeddingPlayerTypeSuc, OnSetPlayerType);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_SetWeddingPlayerTypeFail, OnSetPlayerTypeFail);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_NotifyChangeWeddingPlayerType, OnSetPlayerType);

        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_KickWeddingPlayerSuc, OnKickPlayerSuc);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_KickWeddingPlayerFail, OnKickPlayerFail);

        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_WeddingRoomStateChanged, WeddingRoomStateChange);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_ChangeRoleNameResultNew, OnChangeName);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_BlessingError, OnBlessingError);
		NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_GetCoupleRedEnvelopeGiftInfoResult, OnGetCoupleRedEnvelopeGiftInfoResult);

		NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_ReceiveCarpoolVehicle, OnReceiveCarpoolVehicle);
		NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_ReplyCarpoolVehicleRes, OnReplyCarpoolVehicle);
	}

    /// <summary>
    /// A negative remaining time skips the update and leaves the label as is; once m_TimeUp is set,
    /// the label stays at 00:00:00.
    /// </summary>
    void Update()
    {
        if (PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_WeddingTimeRemain >= 0.0f && !m_TimeUp)
        {
            SetRemaindTime(PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_WeddingTimeRemain);
        }
    }

    /**
	* @breif 显示屏幕聊天窗口
        */
    void ShowScreenChatWindow()
    {
        // Does nothing when the chat scroller failed to spawn.
        if (chatUI_HSCtrl != null)
        {
            chatUI_HSCtrl.Init();
        }
    }

    /// <summary>
    /// Host buttons appear only for the host with a couple: married couples get the review button,
    /// others get the start button only when groom and bride are both present, otherwise the greyed
    /// one; non-hosts always see the greyed one.
    /// </summary>
    void ShowRoomInfo()
    {
        if (PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_IsHost && PrideLor.Client.Logic.Couple.CoupleData.m_HasCouple)
        {
            m_ChangeBtn.gameObject.SetActive(true);
            if (PrideLor.Client.Logic.Couple.CoupleData.m_MyCoupleInfo.m_HasMarried)
            {
                m_StartWedding.gameObject.SetActive(false);
                m_ReviewWedding.gameObject.SetActive(true);
                m_StartWedding_hui.SetActive(false);
            }
            else
            {
                bool canWedding = PrideLor.Client.Logic.Wedding.MyWeddingRoomData.IsGroomInRoom() && PrideLor.Client.Logic.Wedding.MyWeddingRoomData.IsBrideInRoom();
                m_StartWedding.gameObject.SetActive(canWedding);
                m_ReviewWedding.gameObject.SetActive(false);
                m_StartWedding_hui.SetActive(!canWedding);
            }
        }
        else
        {
            m_ChangeBtn.gameObject.SetActive(false);
            m_StartWedding.gameObject.SetActive(false);
            m_ReviewWedding.gameObject.SetActive(false);
            m_StartWedding_hui.SetActive(true);
        }

        if (PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_HasPwd)
        {
            m_RoomLock.gameObject.SetActive(true);
        }
        else
        {
            m_RoomLock.gameObject.SetActive(false);
        }

        // "D3" pads to at least three digits, so room 7 reads "007" while 1234 stays "1234".
        m_RoomId.text = PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_WeddingRoomId.ToString("D3");
        m_RoomName.text = PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_WeddingRoomName;
        // Guests are shown against a fixed 8, e.g. 3 guests read "3/8"; the same string is rebuilt
        // by the enter, quit, kick and state-change handlers.
        m_GuestCount.text = PrideLor.Client.Logic.Wedding.MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();

        var player = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
        if (player != null)
        {
            m_CurrentLine.text = player.RoleAttr.CurLineName;
            if (player.RoleAttr != null)
            {
                // Compares the player's role id with the groom and bride ids to choose which
                // envelope button to show.
                var id = player.RoleAttr.RoleID;
                if (id == PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_GroomId || id == PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_BrideId)
                {
                    m_BtnLookEnvelope.SetActive(true);
                    m_BtnSendEnvelope.SetActive(false);
                }
                else
                {
                    m_BtnLookEnvelope.SetActive(false);
                    m_BtnSendEnvelope.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Whole days are folded into hours: if GameTime splits 90061 seconds into 1 day, 1 hour, 1
    /// minute and 1 second, the label reads "25:01:01"; zero or less writes "00:00:00" and sets
    /// m_TimeUp.
    /// </summary>
    void SetRemaindTime(float times) // in seconds
    {
        if (times > 0.0f)
        {
            PrideLor.Client.Common.GameTime t = new PrideLor.Client.Common.GameTime(times);

            m_Time.text = (t.Hour + (t.Day * 24)).ToString("D2") + ":" + t.Minute.ToString("D2") + ":" + t.Second.ToString("D2");
        }
        else
        {
            m_TimeUp = true;
            m_Time.text = "00:00:00";
        }
    }

    /**
    * @brief 点击重设按钮
    */
    void OnClickResetBtn()
    {
        // The panel is activated before PrepareReset so it runs on an active object.
        m_ChangePwd.gameObject.SetActive(true);
        m_ChangePwd.PrepareReset();
    }

    /**
    * @brief 商城按钮
    */
    void OnClickMallBtn()
    {
        UIMgr.ShowUISync(PrideLor.Client.Common.UIFlag.ui_mall, UIID);
    }

    /**
    * @brief 点击宾客列表按钮
    */
    void OnClickGuestBtn()
    {
        m_GuestList.InitGuestList();
    }

    /**
    * @brief 点击婚礼列表按钮
    */
    void OnClickWeddingBtn()
    {
        // Asks for confirmation first; only the yes answer calls DoWedding.
        string content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Couple_CheckWedding");
        PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(content, DoWedding);
    }

    /**
    * @brief 进行结婚操作
    */
    void DoWedding()
    {
        // The server answers failures with OnStartWeddingFail.
        PrideLor.Client.Network.Wedding.GameMsg_C2S_RequestStartWedding msg = new PrideLor.Client.Network.Wedding.GameMsg_C2S_RequestStartWedding();
        PrideLor.Client.Network.NetworkMgr.SendMsg(msg);
    }


    /**
    * @brief 点击回顾按钮
    */
    void OnClickReviewBtn()
    {
        // Uses the same tip key and the same DoWedding confirmation as the start button, so
        // confirming sends a start-wedding request.
        string content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Couple_CheckWedding");
        PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(content, DoWedding);
    }

    /**
    * @brief 返回按钮
    */
    void OnClickBackBtn()
    {
        // Confirming sends a quit request back to the wedding hall; a failure comes back through
        // OnQuitRoomFail.
        PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Room_LeaveRoom"), QuitWeddingRoom);
    }

    void QuitWeddingRoom()
    {
        PrideLor.Client.Network.NetworkMgr.SendMsg(new PrideLor.Client.Network.Wedding.GameMsg_C2S_QuitWeddingRoom() { m_HallId = PrideLor.Client.Common.EWeddingRoomQuitTo.QuitTo_WeddingHall });
    }

    /// <summary>
    /// Ignores clicks on objects without a guest item and on the main player's own entry; others
    /// open the option popup anchored at the item.
    /// </summary>
    void OnClickGuestItem(GameObject go)
    {
        if (go != null)
        {
            WeddingRoomUI_GuestItem item = go.GetComponent<WeddingRoomUI_GuestItem>();
            if (item != null)
            {
                if (PrideLor.Client.Logic.CommonLogicData.IsMainPlayer(item.m_GuestInfo.m_RoleId))
                {
                    return;
                }

                m_OptionList.ShowOptionList(item.transform, item.m_GuestInfo);
            }
        }
    }

    void OnClickBlocking()
    {
        m_FSM.Fsm.Event("OnClick");
    }

    /// <summary>
    /// Closes the guest popup only if the blocker is active, then hides the emoji menu if one
    /// exists.
    /// </summary>
    void OnBoardToShow()
    {
        if (m_GuestBlock.gameObject.activeSelf)
        {
            m_FSM.Fsm.Event("OnClick");
            m_OptionList.HideObject();
        }
        if (m_EmojiList != null)
        {
            m_EmojiList.HideMenuPanel();
        }
    }

    /**
    * @brief 开始婚礼失败
    */
    void OnStartWeddingFail(PrideLor.Client.Network.GameMsgBase msg)
    {
        // When the error type is 8, the tip is formatted with an empty second argument and
        // m_MinIntiForMarry as the third; other types use the error key alone.
        PrideLor.Client.Network.Wedding.GameMsg_S2C_RequestStartWeddingFail re = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_RequestStartWeddingFail;
        if (re != null)
        {
            string box_content = string.Empty;

            if (re.m_ErrorType == 8)
            {
                box_content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(
                    re.m_Error,
                    string.Empty,
                    PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.m_MinIntiForMarry.ToString());
            }
            else
            {
                box_content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(re.m_Error);
            }

            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(box_content);
        }
    }

    /*
	 * @brief 自动婚礼失败
	 */
    void OnAutoWeddingFail(PrideLor.Client.Network.GameMsgBase msg)
    {
        // Same formatting rule as OnStartWeddingFail but keyed on error type 6, and closing the
        // box runs QuitRoom, which leaves to the world map.
        PrideLor.Client.Network.Wedding.GameMsg_S2C_AutoStartWeddingFail re = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_AutoStartWeddingFail;
        if (re != null)
        {
            string box_content = string.Empty;

            if (re.m_ErrorType == 6)
            {
                box_content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(
                    re.m_Error,
                    string.Empty,
                    PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.m_MinIntiForMarry.ToString());
            }
            else
            {
                box_content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(re.m_Error);
            }

            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(box_content, QuitRoom);
        }
    }

    /**
	 * @brief 退出婚礼房间失败
	 */
    void OnQuitRoomFail(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Wedding.GameMsg_S2C_QuitWeddingRoomFail re = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_QuitWeddingRoomFail;
        if (re != null)
        {
            string box_content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(re.m_Error);
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(box_content);
        }
    }

    /**
	 * @brief 有玩家进入消息
	 */
    void OnPlayerEnter(PrideLor.Client.Network.GameMsgBase msg)
    {
        // The host re-evaluates the start button only when the groom or bride enters, since it
        // needs both in the room; the guest list and count refresh for every entry.
        PrideLor.Client.Network.Wedding.GameMsg_S2C_EnterWeddingPlayer re = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_EnterWeddingPlayer;
        if (re != null)
        {
            // 新郎新娘进入了
            if (re.m_PlayerInfo.m_RoleId == PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_GroomId || re.m_PlayerInfo.m_RoleId == PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_BrideId)
            {
                if (PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_IsHost)
                {
                    ShowRoomInfo();
                }
            }

            // 刷新界面
            m_GuestList.InitGuestList();
            m_GuestCount.text = PrideLor.Client.Logic.Wedding.MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
        }
    }

    /**
	 * @brief 有玩家退出消息
	 */
    void OnPlayerQuit(PrideLor.Client.Network.GameMsgBase msg)
    {
        // Mirrors OnPlayerEnter: a leaving groom or bride can grey out the host's start button.
        PrideLor.Client.Network.Wedding.GameMsg_S2C_QuitWeddingPlayer re = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_QuitWeddingPlayer;
        if (re != null)
        {
            // 新郎新娘退出了
            if (re.m_QuitPlayerId == PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_GroomId || re.m_QuitPlayerId == PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_BrideId)
            {
                if (PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_IsHost)
                {
                    ShowRoomInfo();
                }
            }

            // 刷新界面
            m_GuestList.InitGuestList();
            m_GuestCount.text = PrideLor.Client.Logic.Wedding.MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
        }
    }

    /**
	 * @brief 修改密码成功
	 */
    void OnChangePwdSuc(PrideLor.Client.Network.GameMsgBase msg)
    {
        // Ignores the message body and reads m_HasPwd, the same flag ShowRoomInfo uses for the
        // lock icon.
        if (PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_HasPwd)
        {
            m_RoomLock.gameObject.SetActive(true);
        }
        else
        {
            m_RoomLock.gameObject.SetActive(false);
        }
    }

    /**
	 * @brief 修改密码失败
	 */
    void OnChangePwdFail(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Wedding.GameMsg_S2C_ChangeWeddingRoomPwdFail re = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_ChangeWeddingRoomPwdFail;
        if (re != null)
        {
            string box_content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(re.m_Error);
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(box_content);
        }
    }

    /**
	 * @brief 改变玩家类型失败
	 */
    void OnSetPlayerTypeFail(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Wedding.GameMsg_S2C_SetWeddingPlayerTypeFail re = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_SetWeddingPlayerTypeFail;
        if (re != null)
        {
            string box_content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(re.m_Error);
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(box_content);
        }
    }

    /**
	 * @brief 改变玩家类型
	 */
    void OnSetPlayerType(PrideLor.Client.Network.GameMsgBase msg)
    {
        m_GuestList.InitGuestList();
    }

    /**
	 * @brief 踢玩家成功
	 */
    void OnKickPlayerSuc(PrideLor.Client.Network.GameMsgBase msg)
    {
        m_GuestList.InitGuestList();
        m_GuestCount.text = PrideLor.Client.Logic.Wedding.MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
    }

    /**
	 * @brief 踢玩家失败
	 */
    void OnKickPlayerFail(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Wedding.GameMsg_S2C_KickWeddingPlayerFail re = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_KickWeddingPlayerFail;
        if (re != null)
        {
            string box_content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(re.m_Error);
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(box_content);
        }
    }

    /// <summary>
    /// A state change redraws everything room-related: buttons, header, guest list and count.
    /// </summary>
    void WeddingRoomStateChange(PrideLor.Client.Network.GameMsgBase msg)
    {
        ShowRoomInfo();
        m_GuestList.InitGuestList();
        m_GuestCount.text = PrideLor.Client.Logic.Wedding.MyWeddingRoomData.GetGuestCount().ToString() + "/" + 8.ToString();
    }

    /// <summary>
    /// Runs on MainCoroutine rather than this component, so the quit coroutine keeps going if this
    /// window is disabled during it.
    /// </summary>
    void QuitRoom()
    {
        MainCoroutine.mainCoroutine.StartCoroutine(PrideLor.Client.Logic.Wedding.MyWeddingRoomData.QuitRoom(PrideLor.Client.Common.EWeddingRoomQuitTo.QuitTo_WorldMap));
    }

    /**
	*@brief 玩家改名
	*/
    void OnChangeName(PrideLor.Client.Network.GameMsgBase msg)
    {
        m_GuestList.InitGuestList();
    }

    // 恭贺新禧错误码
    void OnBlessingError(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Wedding.GameMsg_S2C_BlessingError Res = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_BlessingError;
        if (Res != null)
        {
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(Res.m_errorCode));
        }
    }

	/// <summary>
	/// 点击查看红包
	/// </summary>
	void OnClickLookRedEnvelope()
	{
		// The result comes back in OnGetCoupleRedEnvelopeGiftInfoResult; MsgWaitMgr waits on that
		// message type.
		PrideLor.Client.Network.NetworkMgr.SendMsg(new PrideLor.Client.Network.Wedding.GameMsg_C2S_GetCoupleRedEnvelopeGiftInfo {
			m_PairID = PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_PairID,
		});

		PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(PrideLor.Client.Network.GameMsgType.MSG_S2C_GetCoupleRedEnvelopeGiftInfoResult);
	}

	void OnClickSendRedEnvelope()
	{
		// The pair id is passed as the window's data.
		UIMgr.ShowUISync(PrideLor.Client.Common.UIFlag.ui_sendredenvelope, PrideLor.Client.Logic.Wedding.MyWeddingRoomData.m_PairID);
	}

	/// <summary>
	/// 收到红包消息
	/// </summary>
	void OnGetCoupleRedEnvelopeGiftInfoResult(PrideLor.Client.Network.GameMsgBase msg)
	{
		// Opens the envelope panel before Inited fills it with the server result.
		PrideLor.Client.Network.Wedding.GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult m_GetCoupleRedEnvelopeGiftInfoResult = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult;
		if (m_GetCoupleRedEnvelopeGiftInfoResult != null)
		{
			#region 打开查看红包界面

			m_RedEnvelopeInfoUI.gameObject.SetActive(true);
			m_RedEnvelopeInfoUI.Inited(m_GetCoupleRedEnvelopeGiftInfoResult);
			#endregion
		}
	}

	/// <summary>
	/// The invitation is dropped when the main player has a transform cloth, m_MeItemIndex is
	/// nonzero, or the player is already on a vehicle; otherwise its fields are copied into a
	/// VehicleInviteInfo and queued in MsgBoxData.
	/// </summary>
	void OnReceiveCarpoolVehicle(PrideLor.Client.Network.GameMsgBase msg)
	{
		bool showReceiveUI = true;
		PlayerBase player = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
		if (player != null && player.RoleItem != null && player.RoleItem.HasTransformCloth())
		{
			showReceiveUI = false;
		}
		
		if (PrideLor.Client.Logic.Amusement.AmusementData.m_MeItemIndex != 0)
		{
			showReceiveUI = false;
		}

		if(PrideLor.Client.Logic.Vehicle.VehicleData.IsOnVehicle)
		{
			showReceiveUI = false;
		}

		if(showReceiveUI)
		{
			PrideLor.Client.Network.Vehicle.GameMsg_S2C_ReceiveCarpoolVehicle receiveCarpoolVehicleMsg = msg as PrideLor.Client.Network.Vehicle.GameMsg_S2C_ReceiveCarpoolVehicle;
			if (receiveCarpoolVehicleMsg != null)
			{
				PrideLor.Client.Common.VehicleInviteInfo CarpoolInfo = new PrideLor.Client.Common.VehicleInviteInfo();

				CarpoolInfo.m_nVehicleID = receiveCarpoolVehicleMsg.m_nVehicleID;
				CarpoolInfo.m_nInviteID = receiveCarpoolVehicleMsg.m_nInviterID;
				CarpoolInfo.m_strInviteName = receiveCarpoolVehicleMsg.m_strInviterName;
				CarpoolInfo.m_nSceneID = receiveCarpoolVehicleMsg.m_nSceneID;
				
				PrideLor.Client.Logic.MsgBox.MsgBoxData.AddMsg(PrideLor.Client.Common.MsgBoxInfoType.Vehicle, PrideLor.Client.Common.UIFlag.ui_vehiclereceive, CarpoolInfo, receiveCarpoolVehicleMsg.m_strInviterName);
			}
		}
	}

	void OnReplyCarpoolVehicle(PrideLor.Client.Network.GameMsgBase msg)
	{
		PrideLor.Client.Network.Vehicle.GameMsg_S2C_ReplyCarpoolVehicleRes replyCarpoolVehicleRes = msg as PrideLor.Client.Network.Vehicle.GameMsg_S2C_ReplyCarpoolVehicleRes;
		// Error type 0 is passed over silently; any other value builds the tip key, e.g. type 3
		// gives "Vehicle_ReplyCarpoolRes_3".
		if (replyCarpoolVehicleRes != null&& replyCarpoolVehicleRes.m_nErrorType != 0)
		{
			string box_content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Vehicle_ReplyCarpoolRes_" + replyCarpoolVehicleRes.m_nErrorType);
			PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(box_content);
		}
	}
	#endregion
}

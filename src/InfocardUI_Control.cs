/*
 * Runs the window that shows another player's info card: it takes a PlayerCardInfo from the window
 * data, fills in the name, VIP, sex, equipment and medal panels, and builds a 3D model of the
 * player inside a UI camera rectangle. Server replies come in through the handlers registered in
 * Start and start the next steps. A couple person-info reply builds the partner model and a paired
 * animation loop, and a medal-info reply refreshes the icons. A bless-card reply opens the wedding
 * page once its texture loads, and a star-show sign-up reply builds a separately dressed copy of
 * the model. Tab clicks go through SortBtns, which records the current MenuType. OnHideWnd and
 * OnClickCloseBtn destroy every model this class created and release its animations and registered
 * positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InfocardUI_Control : UIMenuWnd
{
    /// <summary>
    /// Selects which right-hand page SortBtns activates; Info is 0 and each later value is one
    /// higher.
    /// </summary>
    private enum MenuType : byte
    {
        Info = 0,
        Wish = 1,
        Medal,
        Wedding,
    }

    #region UI

    #region RightPart
    /// <summary>
    /// Right-hand page controllers; SortBtns deactivates all of them and then activates the one for
    /// the chosen MenuType.
    /// </summary>
    [SerializeField] InfocardUI_Infomation m_InfomationControl = null;
    [SerializeField] MedalUI_MedalInfoCardEquip m_MedalControl = null;
    /// <summary>
    /// Rebuilt from m_PlayerInfo.m_ListDesire whenever the Wish tab opens or a wish is sent
    /// successfully.
    /// </summary>
    [SerializeField] InfocardUI_WishList m_WishList = null;
    [SerializeField] GameObject m_WishControl = null;
    /// <summary>
    /// Kept hidden by PrepareAllInfo and activated only when OnGetSomeGoodsResult finds both a good
    /// and a type list.
    /// </summary>
    [SerializeField] InfocardUI_SendWish m_SendWishControl = null;

    [SerializeField] InfocardUI_EquiptList m_EquiptList = null;

    [SerializeField] UILabel m_PlayerName = null;
    [SerializeField] UISprite m_PlayerSexBoy = null;
    [SerializeField] UISprite m_PlayerSexGirl = null;
    [SerializeField] UISprite m_spriteVIPLevel = null;

    #endregion

    #region LeftPart
    /// <summary>
    /// Each tab checkbox is paired with a checked sprite; SortBtns clears every sprite first so
    /// that exactly one of the four ends up active.
    /// </summary>
    [SerializeField] UICheckboxExtern m_InfoBtn = null;
    [SerializeField] GameObject m_InfoCheckedSprite = null;
    [SerializeField] UICheckboxExtern m_WishBtn = null;
    [SerializeField] GameObject m_WishCheckedSprite = null;
    /// <summary>
    /// Second wish sprite; the code hides it only together with the wish button under the
    /// HideForIos function switch.
    /// </summary>
    [SerializeField] GameObject m_WishCheckedSprite2 = null;
    [SerializeField] UICheckboxExtern m_MedalBtn = null;
    [SerializeField] GameObject m_MedalCheckedSprite = null;
    [SerializeField] UICheckboxExtern m_WeddingCheckedBtn = null;
    [SerializeField] GameObject m_WeddingCheckedSprite = null;

    /// <summary>
    /// Corners whose world positions frame the model in the UI role camera on every page except
    /// Wedding.
    /// </summary>
    [SerializeField] Transform m_ShowRectTL = null;
    [SerializeField] Transform m_ShowRectBR = null;
    /// <summary>
    /// Camera handed to CreateUIRoleCamera and UpdateUIRoleCamera for every model shown in this
    /// window.
    /// </summary>
    [SerializeField] Camera m_ShowCamera = null;

    /// <summary>
    /// Alternative framing corners that RefreshCameraPos(true) uses while the Wedding page is open.
    /// </summary>
    [SerializeField] Transform m_WeddingRectTL = null;
    [SerializeField] Transform m_WeddingRectBR = null;
    /// <summary>
    /// CreateBodyCamera gives this control the same AllPlayBase target as m_ScrutinizeControl.
    /// </summary>
    [SerializeField] PlayerScrutinizeControl m_WeddingScrutinizeControl = null;

    /// <summary>
    /// Its target is the main model normally, and is switched to the star-show copy in
    /// ShowStarShowDressPlayer.
    /// </summary>
    [SerializeField] PlayerScrutinizeControl m_ScrutinizeControl = null;

    [SerializeField] GameObject m_VIPEffect = null;

    [SerializeField] Transform m_NewGuideAddFriendDock = null;
    [SerializeField] Transform m_NewGuideCloseDock = null;

    /// <summary>
    /// Fixed set of medal icon slots; InitMedalIconOnShow fills the first slots from the
    /// shown-medal list and frees the remaining ones.
    /// </summary>
    [SerializeField] MedalGlodIcon[] m_arrMedalIcon = null;

    [SerializeField] DesireControl m_Desire = null;

    /// <summary>
    /// Wedding bless-card page; active only while MenuType.Wedding is selected.
    /// </summary>
    [SerializeField] WeddingBlessCard_Content m_WeddineContent = null;

    /// <summary>
    /// Backdrop that SortBtns turns on for every page and then turns off again for the Wedding
    /// page.
    /// </summary>
    [SerializeField] GameObject m_Background = null;
    #endregion

    #region WeddingInfo

    /// <summary>
    /// Exactly one of this pair is active, chosen by ActiveWeddingInfoBtn from m_CouplePairID.
    /// </summary>
    [SerializeField] GameObject m_WeddingEnable = null;
    [SerializeField] GameObject m_WeddingDisable = null;

    #endregion

    /// <summary>
    /// Loading indicator toggled by ShowPlayerLoading while a model is being built.
    /// </summary>
    [SerializeField]
    UISprite m_PlayerLoading = null;

    [SerializeField]
    UILabel m_CheckBoardLabel = null;

    [SerializeField]
    UILabel m_OfflineTip = null;

    /// <summary>
    /// Prefab source used to create m_StarShowPraiseFlowerCtrl the first time a star-show dress has
    /// to be shown.
    /// </summary>
    [SerializeField]
    CreatePrefab m_PrefabPraiseFlowerCtrl = null;

    //---------------------Star Show----------------------
    [SerializeField]
    GameObject mSwithStarShowBtn = null;
    [SerializeField]
    GameObject mStarShowTitleObj = null;
    [SerializeField]
    UILabel mStarShowTitleLabel = null;
    [SerializeField]
    GameObject mEquipBtn = null;
    [SerializeField]
    PlayerScrutinizeControl mPlayerScrutinzieControl = null;
    /// <summary>
    /// Shown in place of the star-show model when the target is offline or has no cloth list.
    /// </summary>
    [SerializeField]
    GameObject mOfflineObj = null;
    /// <summary>
    /// Local positions for the star-show switch button: the first is used in the normal view, the
    /// second while the star-show board is open.
    /// </summary>
    [SerializeField]
    Vector3 mSwitchBtnCommonPos = Vector3.zero;
    [SerializeField]
    Vector3 mSwitchBtnStarShowPos = Vector3.zero;
    //---------------------Star Show----------------------

    [SerializeField]
    BoxCollider m_WeddingScrutinizeControlBoxCollider = null;
    /// <summary>
    /// Colliders that ControlScrutinizeStatus disables while a model is loading, so the model views
    /// take no input until it is ready.
    /// </summary>
    [SerializeField]
    BoxCollider m_ScrutinizeControlBoxCollider = null;

    /// <summary>
    /// Enabled only while the card's player is online, as worked out in PrepareAllInfo.
    /// </summary>
    [SerializeField]
    UIImageButton m_ChatBtn = null;
    
    /// <summary>
    /// Its enabled state is set in PrepareAllInfo and forced off after a friend acceptance arrives.
    /// </summary>
    [SerializeField]
    UIImageButton m_AddFriendBtn = null;

    /// <summary>
    /// Optional business-card view; every use checks it for null, and its load decides when
    /// ReadyShow is set.
    /// </summary>
    [SerializeField]
    BusinessCardMain m_BusinessCardMain = null;

    #endregion
    #region 模型

    /// <summary>
    /// Main model, created at most once per show by ShowMainPlayerModel because of its null check,
    /// and destroyed in HidePlayerModel.
    /// </summary>
    private PlayerBase m_ModelPlayer = null;
    /// <summary>
    /// Replaced by a registered position on first init; the main model takes only its x, while the
    /// couple model takes all three components.
    /// </summary>
    private Vector3 m_playerPosition = PrideLor.Client.Logic.ObjectPosition.ObjectPositionData.DefaultPositon;

    /// <summary>
    /// Role id of the main model; CreatModelByAttr compares a child's BringOutID against it, and it
    /// is reset to 0 when the model is destroyed.
    /// </summary>
    private uint m_ModelPlayerId = 0;

    /// <summary>
    /// Kept across shows: OnShowWnd replaces it only when the window data carries ExData, so
    /// OnRefreshWnd rebuilds from the last card.
    /// </summary>
    private PrideLor.Client.Network.Friend.PlayerCardInfo m_PlayerInfo = null;

    private PlayerBase m_CouplePlayer = null;

    /// <summary>
    /// Role id of the partner model, matched against BringOutID in the same way as m_ModelPlayerId.
    /// </summary>
    private uint m_CouplePlayerId = 0;

    /// <summary>
    /// Seconds left before Update plays the next couple animation pair; it is reset to 2 after each
    /// trigger and in HidePlayerModel.
    /// </summary>
    private float interval = 2.0f;

    /// <summary>
    /// Set by PlayAinmationEvent to start the countdown; Update clears it when the countdown fires,
    /// so each event gives one replay.
    /// </summary>
    private bool startWatch = false;

    /// <summary>
    /// Parallel lists: entry i of the boy list and entry i of the girl list form one pair, so
    /// PlayAnimation needs their counts to match.
    /// </summary>
    private List<string> m_boyAniList = null;
    private List<string> m_girlAniList = null;
    /// <summary>
    /// Created lazily from m_PrefabPraiseFlowerCtrl and then reused; HideStarShowPlayer only clears
    /// and hides it.
    /// </summary>
    private StarShowPraiseFlowerCtrl m_StarShowPraiseFlowerCtrl = null;
    /// <summary>
    /// True while the star-show board is open; it decides which branch OnClickSwitchBtn takes.
    /// </summary>
    private bool m_IsStarShowBoard = false;
    /// <summary>
    /// Set from the latest sign-up reply; ShowStarShowDressPlayer does nothing without it, and
    /// OnHideWnd clears it.
    /// </summary>
    private PrideLor.Client.Network.StarShow.StarShowDressInfo mStarShowDressInfo = null;
    /// <summary>
    /// Copy of the main model used for the star-show dress; HideStarShowPlayer destroys it.
    /// </summary>
    private PlayerBase mStarShowPlayer = null;

    /// <summary>
    /// Second registered position, where the star-show copy is placed; it is unregistered together
    /// with m_playerPosition.
    /// </summary>
    private Vector3 mRegisPos = Vector3.zero;

    /// <summary>
    /// Keeps _InitWnd from registering positions again on refresh; OnHideWnd clears it after
    /// unregistering both positions.
    /// </summary>
    private bool m_PositionRegistered = false;

    #endregion

    #region 主逻辑

    /// <summary>
    /// Also passed as the parent window id when this window opens chat or mail windows.
    /// </summary>
    public override PrideLor.Client.Common.UIFlag UIID
    {
        get
        {
            return PrideLor.Client.Common.UIFlag.ui_infocard;
        }
    }


    /// <summary>
    /// Registers every server-message handler this window reacts to; they fire for any matching
    /// message that arrives after Start.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT, OnGetSomeGoodsResult);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_SendFriendDesireSec, OnGetSendWishSuc);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_SendFriendDesireFail, OnGetSendWishFail);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_FriendApplicationSuc, OnSendFriendApplySuc);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_AcceptApplicationSuc, OnAcceptFriendSuc);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_AddBlackListSuc, OnBlackListAddSucc);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo, GetSimpleGroupInfo);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_GetPersonInfoResult, OnGetPersonInfoResult);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_GET_MEDALINFO, OnMsg_GetMedalInfo);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_RequestEnterDanceGroupResult, OnGetApplyResult);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_GetCoupleInfoResult, OnGetCoupleInfoResponse);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_StarShow_GetRoleSignUpInfoRes, OnGetRoleSignUpInfoRes);
        // A child-info reply is routed to whichever displayed model brought the child out.
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_GetChildByParentIDRes, CreatModelByAttr);
    }

    /// <summary>
    /// Drives the couple animation loop: after PlayAinmationEvent arms it, the first frame on which
    /// interval drops below zero (about 120 frames at 60 fps for 2 s) plays a new random pair.
    /// </summary>
    void Update()
    {
        if (startWatch == true)
        {
            interval -= Time.deltaTime;

            if (interval < 0)
            {
                interval = 2.0f;
                startWatch = false;
                PlayAnimation();

            }
        }
    }

    /// <summary>
    /// A null wndData or missing ExData keeps the previous m_PlayerInfo, so reopening without data
    /// shows the last card again.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_PlayerInfo = (PrideLor.Client.Network.Friend.PlayerCardInfo)wndData.ExData;
        }

        _InitWnd(m_PlayerInfo);

        // Every show starts in the normal view: the board flag is cleared, and the label and
        // button position are restored to their normal state.
        m_IsStarShowBoard = false;
        m_CheckBoardLabel.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("InfoCard_CheckStarShow_Txt");
        mSwithStarShowBtn.transform.localPosition = mSwitchBtnCommonPos;
    }

    public override void OnRefreshWnd()
    {
        // Rebuilds from the stored card without taking new window data.
        _InitWnd(m_PlayerInfo);
    }

    /// <summary>
    /// Registers the two model positions once per show and then starts the coroutines that fill the
    /// window.
    /// </summary>
    private void _InitWnd(PrideLor.Client.Network.Friend.PlayerCardInfo info)
    {
        if (!m_PositionRegistered)
        {
            m_playerPosition = PrideLor.Client.Logic.ObjectPosition.ObjectPositionData.RegistModelPosition();
            mRegisPos = PrideLor.Client.Logic.ObjectPosition.ObjectPositionData.RegistModelPosition();
            m_PositionRegistered = true;
        }
        if (info != null)
        {
            // Started by name so that OnHideWnd can stop them by the same names.
            this.StartCoroutine("PrepareAllInfo");
            this.StartCoroutine("LoadingHeadImage");
        }
        m_Desire.Init();
        // Tells listeners that an info card is now open; OnHideWnd broadcasts false.
        PrideLor.Client.Common.Messengers.Messenger<bool>.Broadcast("ShowInfoCardInRanking", true);

        // The business-card load runs even when there is no card info, and it is the step that
        // sets ReadyShow.
        this.StartCoroutine(LoadBusinessCardMain(info.m_BusinessCardEquip));
    }

    /// <summary>
    /// Forwards each value yielded by the business-card loader, then sets ReadyShow; when there is
    /// no business-card view, ReadyShow is set at once.
    /// </summary>
    private System.Collections.IEnumerator LoadBusinessCardMain(Dictionary<PrideLor.Client.Common.EBusinessCardType, uint> info)
    {
        if (m_BusinessCardMain != null)
        {
            var itor = m_BusinessCardMain.Load(info);
            while (itor.MoveNext()) { yield return itor.Current; }
        }
        this.ReadyShow = true;
    }

    /// <summary>
    /// Stops the named coroutines before destroying the models, so a stopped coroutine cannot
    /// resume on a destroyed player.
    /// </summary>
    public override void OnHideWnd()
    {
        m_IsStarShowBoard = false;
        mStarShowDressInfo = null;
        this.StopCoroutine("ShowCoupleModel");
        this.StopCoroutine("PrepareAllInfo");
        this.StopCoroutine("LoadingHeadImage");
        this.StopCoroutine("ShowStarShowDressPlayer");
        HidePlayerModel();
        HideStarShowPlayer();
        m_MedalControl.ClearAllEquipResources();
        // The head image is released by the same role id that LoadingHeadImage used to load it.
        m_InfomationControl.ReleaseImage(m_PlayerInfo.m_nRoleID);
        PrideLor.Client.Common.Messengers.Messenger<bool>.Broadcast("ShowInfoCardInRanking", false);

        // UnRegistModelPosition returns a position that is stored back into each field.
        m_playerPosition = PrideLor.Client.Logic.ObjectPosition.ObjectPositionData.UnRegistModelPosition(m_playerPosition);
        mRegisPos = PrideLor.Client.Logic.ObjectPosition.ObjectPositionData.UnRegistModelPosition(mRegisPos);
        // Lets the next _InitWnd register fresh positions.
        m_PositionRegistered = false;

        if (m_BusinessCardMain != null)
        {
            m_BusinessCardMain.Release();
        }

        base.OnHideWnd();
    }

    #endregion

    #region event

    /// <summary>
    /// Steps the head-image loader to the end, yielding one frame per inner step instead of the
    /// inner value.
    /// </summary>
    IEnumerator LoadingHeadImage()
    {
        if (m_PlayerInfo != null)
        {
            var itor = m_InfomationControl.SetImage(m_PlayerInfo.m_nRoleID);
            while (itor.MoveNext()) { yield return null; }
        }
        else
        {
            Debug.Log("Loading Head Image Error: Player Info is null");
        }
    }

    /// <summary>
    /// Fills every panel from m_PlayerInfo and then builds the model: directly when there is no
    /// couple, or by requesting the partner's data when there is one.
    /// </summary>
    IEnumerator PrepareAllInfo()
    {
        // The player counts as online when the line id is above -1, so -1 means offline and 0 or
        // more means online.
        bool isOnline = m_PlayerInfo.m_nLineId > -1;
        bool isInBlack = PrideLor.Client.Logic.Friend.FriendData.IsInBlackList(m_PlayerInfo.m_nRoleID);
        bool isNotFriend = !PrideLor.Client.Logic.Friend.FriendData.IsInFriendList(m_PlayerInfo.m_nRoleID);

        UIUtils.SetButtonEnable(m_ChatBtn, isOnline);
        // Add Friend is enabled for a blacklisted player, or for an online player who is not yet a
        // friend; a friend who is online, or an offline stranger, leaves it disabled.
        UIUtils.SetButtonEnable(m_AddFriendBtn, (isInBlack || (isNotFriend && isOnline)));

        // The send-wish panel stays hidden until a goods reply opens it.
        m_SendWishControl.gameObject.SetActive(false);

        // Loading stays on until the solo model is ready below, or until ShowCoupleModel finishes
        // for a coupled player.
        ShowPlayerLoading(true);

        // 如果是苹果屏蔽状态则不显示心愿按钮
        if (PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(PrideLor.Client.Common.FunctionSwitch.HideForIos))
        {
            m_WishBtn.gameObject.SetActive(false);
            m_WishCheckedSprite.SetActive(false);
            m_WishCheckedSprite2.SetActive(false);
        }

        // 确保婚恋检测特异性按钮在菜单选中状态后打开
        SortBtns(MenuType.Info);

        // Decides which of the wedding enable/disable objects to show from m_CouplePairID.
        ActiveWeddingInfoBtn();

        // Player Name
        m_PlayerName.text = m_PlayerInfo.m_strName;
        // The level shown is 0 unless m_bVip is exactly 1; for example m_bVip 0 with m_nVipLev 5
        // shows level 0.
        ushort nShowVIPLevel = 0;
        if (m_PlayerInfo.m_bVip == 1)
        {
            nShowVIPLevel = m_PlayerInfo.m_nVipLev;
        }
        ShowVIPEffect(nShowVIPLevel);

        // The name color is looked up with the same level that is displayed, so non-VIP players
        // get the color for level 0.
        m_PlayerName.color = PrideLor.Client.Logic.VIP.VIPData.GetVIPNameColor(nShowVIPLevel);

        // Any sex value other than Male shows the girl icon.
        bool isMan = (m_PlayerInfo.m_nSex == (byte)PrideLor.Client.Common.Sex_Type.Male) ? true : false;
        m_PlayerSexBoy.gameObject.SetActive(isMan);
        m_PlayerSexGirl.gameObject.SetActive(!isMan);

        // 如果是苹果屏蔽状态则不显示VIP
        if (nShowVIPLevel > 0 && !PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(PrideLor.Client.Common.FunctionSwitch.HideForIos))
        {
            // The sprite is rescaled per sprite name because GlobalFunc.SpriteScale works out a
            // scale from the atlas and the chosen sprite.
            m_spriteVIPLevel.gameObject.SetActive(true);
            string strSpriteName = PrideLor.Client.Logic.VIP.VIPData.GetVIPSpriteName(true, nShowVIPLevel);
            m_spriteVIPLevel.spriteName = strSpriteName;
            UIUtils.SetLocalScale(m_spriteVIPLevel.cachedTransform, GlobalFunc.SpriteScale(m_spriteVIPLevel.atlas, strSpriteName));
        }
        else
        {
            m_spriteVIPLevel.gameObject.SetActive(false);
        }

        // 角色形象信息
        m_InfomationControl.InitInfo(m_PlayerInfo);

        // 装备
        m_EquiptList.InitEquiptItemList(m_PlayerInfo.m_ListEquip);

        // For a coupled player the model is not built here: the person-info reply reaches
        // OnGetPersonInfoResult, which runs ShowCoupleModel, and that coroutine clears the loading
        // state.
        if (m_PlayerInfo.m_nCoupleRoleId != 0)
        {
            PrideLor.Client.Network.Wedding.GameMsg_C2S_GetPersonInfo getCoupleCmd = new PrideLor.Client.Network.Wedding.GameMsg_C2S_GetPersonInfo();
            getCoupleCmd.m_RoleID = m_PlayerInfo.m_nCoupleRoleId;
            PrideLor.Client.Network.NetworkMgr.SendMsg(getCoupleCmd);
        }
        else
        {
            var itor = ShowMainPlayerModel();
            while (itor.MoveNext()) { yield return null; }

            // Loads the jewelry animations for the solo model before the camera is created.
            PlayerWorldStyle worldStyle = (PlayerWorldStyle)m_ModelPlayer.RoleStyle;
            itor = worldStyle.LoadShiningJewelryAni();
            while (itor.MoveNext()) { yield return null; }

            CreateBodyCamera();
            ShowPlayerLoading(false);
        }

        // 勋章信息

        m_MedalControl.DicEquipMedal.Clear();
        // Collects the active and shown medal ids into one list without duplicates, so each
        // missing id is requested only once.
        List<int> medalIDs = new List<int>();
        for (int i = 0; i < m_PlayerInfo.m_listActiveMedals.Count; i++)
        {
            int nID = m_PlayerInfo.m_listActiveMedals[i].m_nMedalId;
            //***勋章数据**********将已穿戴勋章信息同步***********************
            if (!m_MedalControl.DicEquipMedal.ContainsKey(m_PlayerInfo.m_listActiveMedals[i].m_nType))
            {
                // Only the first active medal of each type is recorded as equipped; later medals
                // of the same type are only logged.
                m_MedalControl.DicEquipMedal.Add(m_PlayerInfo.m_listActiveMedals[i].m_nType, nID);
            }
            else
            {
                Debug.Log("InfocardUI_Control PrepareAllInfo, Medal has same Type key:" + m_PlayerInfo.m_listActiveMedals[i].m_nType + ",ID:" + nID);
            }
            //***勋章数据**********将已穿戴勋章信息同步***********************

            if (!medalIDs.Contains(nID))
            {
                medalIDs.Add(nID);
            }
        }

        // Shown medals are added only to the id list, not to the equipped dictionary.
        for (int i = 0; i < m_PlayerInfo.m_listShowMedals.Count; i++)
        {
            int nID = m_PlayerInfo.m_listShowMedals[i].m_nMedalId;
            if (!medalIDs.Contains(nID))
            {
                medalIDs.Add(nID);
            }
        }

        // CheckEmptyIDs gives the ids with no local medal data; when it returns none the icons are
        // built now, otherwise the data is requested and the reply goes to OnMsg_GetMedalInfo.
        List<int> emptyIDs = PrideLor.Client.Logic.Medal.MedalData.CheckEmptyIDs(medalIDs);
        if (emptyIDs.Count == 0)
        {
            InitMedalIconOnShow();
        }
        else
        {
            PrideLor.Client.Network.Medal.GameMsg_C2S_GetMedalInfo msg = new PrideLor.Client.Network.Medal.GameMsg_C2S_GetMedalInfo();
            msg.m_ListIDs = new List<int>(emptyIDs);
            PrideLor.Client.Network.NetworkMgr.SendMsg(msg);
            // Waits under the request's message type until the medal-info reply arrives.
            PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(PrideLor.Client.Network.GameMsgType.MSG_C2S_GetMedalInfo);
        }
    }

    /// <summary>
    /// Makes a stripped copy of the main model for the star-show view: physics, no vehicle, every
    /// cloth slot and its effect unloaded, placed at mRegisPos with world style and sex-based
    /// scale.
    /// </summary>
    IEnumerator OnlyShowMainPlayer()
    {
        System.Collections.IEnumerator itor = null;
        ShowPlayerLoading(true);
        mStarShowPlayer = PlayerManager.CopyLogicDress(m_ModelPlayer, false);

        if (mStarShowPlayer != null)
        {
            itor = mStarShowPlayer.CreatePhysics(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
         
            itor = mStarShowPlayer.UnloadVehicleAsync(false);
            while (itor.MoveNext()) { yield return null; }

            // Visits each cloth type from 0 up to ItemCloth_Amount - 1, so every slot is emptied
            // before the star-show outfit is put on.
            for (int itemClothType = 0; itemClothType < (int)PrideLor.Client.Common.ItemCloth_Type.ItemCloth_Amount; itemClothType++)
            {
                itor = mStarShowPlayer.UnloadBodyPartAsync((PrideLor.Client.Common.ItemCloth_Type)itemClothType, true, false);
                while (itor.MoveNext()) { yield return null; }

                // 卸载时装特效, 当装备箭矢时卸载时装特效
                itor = mStarShowPlayer.UnloadClothEffect((PrideLor.Client.Common.ItemCloth_Type)itemClothType);
                while (itor.MoveNext()) { yield return null; }
            }

            // The copy stands at the second registered position, so it does not overlap the main
            // model.
            mStarShowPlayer.transform.position = mRegisPos;
            mStarShowPlayer.CurrentStyle = PrideLor.Client.Common.PlayerStyleType.World;
            ResetRoleSize(mStarShowPlayer);
        }
        ShowPlayerLoading(false);
    }

    /// <summary>
    /// Dresses the stripped copy in the star-show cloth list, loads the jewelry clips the items
    /// need, points the camera and the drag control at the copy, and then loads the praise-flower
    /// animations.
    /// </summary>
    IEnumerator ShowStarShowDressPlayer()
    {
        ShowPlayerLoading(true);
        if (mStarShowDressInfo != null)
        {
            System.Collections.IEnumerator itor = null;
            itor = OnlyShowMainPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }

            if (mStarShowPlayer != null)
            {
                List<PrideLor.Client.Network.Item.ClothGroupItemInfo> clothList = mStarShowDressInfo.ClothList;
                // Gathers the jewelry action names of the worn items, so they can be loaded
                // together after all clothes are on.
                List<string> jewelryClipNameList = new List<string>();
                if (clothList != null)
                {
                    PrideLor.Client.Network.Item.ClothGroupItemInfo clothInfo = null;
                    for (int i = 0; i < clothList.Count; i++)
                    {
                        clothInfo = clothList[i];
                        uint id = clothInfo.m_nItemID;
                        // Cloth entries with no static item data are skipped without loading
                        // anything.
                        PrideLor.Client.Data.Item.CItemInfo itemInfo = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(clothInfo.m_nItemID);
                        if (itemInfo != null)
                        {
                            itor = LoadBodyPartAsync(mStarShowPlayer, itemInfo);
                            while (itor.MoveNext())
                            {
                                yield return null;
                            }

                            // 穿戴珠宝情况处理
                            string actionName = PrideLor.Client.Data.StaticData.ShiningJewelryDataMgr.GetShiningJewelryName(itemInfo.m_nType);
                            if (!string.IsNullOrEmpty(actionName))
                            {
                                jewelryClipNameList.Add(actionName);
                            }
                        }
                    }
                }
                PlayerWorldStyle worldStyle = (PlayerWorldStyle)mStarShowPlayer.RoleStyle;
                if (worldStyle != null)
                {
                    itor = worldStyle.LoadShiningJewelryAni(jewelryClipNameList);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                // The star-show copy uses the Player_UI layer, while the main model's camera uses
                // Player_UI_Secnod.
                mStarShowPlayer.CreateUIRoleCamera(m_ShowRectTL.position, m_ShowRectBR.position, m_ShowCamera, new PrideLor.Client.Common.CameraLevel(PrideLor.Client.Common.CameraLevel.UIPlayer), PrideLor.Client.Common.GameLayer.Player_UI);
                AllPlayBase tempAllBase = new AllPlayBase(mStarShowPlayer, null);
                // Dragging now turns the star-show copy; ShowStarShowBoardObj(false) and
                // CreateBodyCamera later point it back at the main model.
                m_ScrutinizeControl.TargetPlayer = tempAllBase;

                if (m_StarShowPraiseFlowerCtrl != null)
                {
                    m_StarShowPraiseFlowerCtrl.SetRoleID(mStarShowDressInfo.m_nRoleID, EArrawPivot.Left);
                    m_StarShowPraiseFlowerCtrl.SetShowPlayer(mStarShowPlayer, mPlayerScrutinzieControl.gameObject);
                    // Praise-flower animations follow the action list the target is using in the
                    // star show.
                    itor = m_StarShowPraiseFlowerCtrl.LoadAnimations(mStarShowDressInfo.m_UsingActionsList);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }
        ShowPlayerLoading(false);
    }

    /// <summary>
    /// Puts one cloth item on a player once its body exists, first unloading whatever conflicts
    /// with the slot, and then loads the cloth effect.
    /// </summary>
    IEnumerator LoadBodyPartAsync(PlayerBase player, PrideLor.Client.Data.Item.CItemInfo itemInfo)
    {
        if (player != null && itemInfo != null)
        {
            // Loading a part before the body is created would have nothing to attach to, so this
            // polls once per frame until BodyCreated.
            while (!player.BodyCreated)
            {
                yield return null;
            }
            if (itemInfo != null)
            {
                PrideLor.Client.Common.ItemCloth_Type clothType = (PrideLor.Client.Common.ItemCloth_Type)itemInfo.GetClothPos();
                System.Collections.IEnumerator itor = null;

                // Legs and body cannot be worn together with a suit, so putting on either removes
                // the suit first.
                if (clothType == PrideLor.Client.Common.ItemCloth_Type.ItemCloth_Type_Leg || clothType == PrideLor.Client.Common.ItemCloth_Type.ItemCloth_Type_Body)
                {
                    //卸载套装
                    itor = player.UnloadBodyPartAsync(PrideLor.Client.Common.ItemCloth_Type.ItemCloth_Type_Suit, false, false);
                    while (itor.MoveNext()) { yield return null; }
                }
                // A suit replaces both the legs and the body, so both are unloaded before the suit
                // goes on.
                if (clothType == PrideLor.Client.Common.ItemCloth_Type.ItemCloth_Type_Suit)
                {
                    //卸载裤子
                    itor = player.UnloadBodyPartAsync(PrideLor.Client.Common.ItemCloth_Type.ItemCloth_Type_Leg, false, false);
                    while (itor.MoveNext()) { yield return null; }
                    //卸载上衣
                    itor = player.UnloadBodyPartAsync(PrideLor.Client.Common.ItemCloth_Type.ItemCloth_Type_Body, false, false);
                    while (itor.MoveNext()) { yield return null; }
                }
                // The cloth resource name is the item's atlas name with ".clh" appended.
                itor = player.LoadBodyPartAsync(itemInfo.m_nType, clothType, itemInfo.m_strAtlas + ".clh", itemInfo.ExcludeItems, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                // The effect is loaded after the body part, with the item's effect id and color.
                itor = player.LoadClothEffect(itemInfo.m_nClothEffect, clothType, itemInfo.m_ClothColor);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    #endregion

    #region 勋章

    /// <summary>
    /// Medal data requested by PrepareAllInfo has arrived, so the medal icons are rebuilt.
    /// </summary>
    void OnMsg_GetMedalInfo(PrideLor.Client.Network.GameMsgBase msg)
    {
        StartCreateMedalIconOnShow();
    }

    /// <summary>
    /// Fills the medal icon slots in order from the shown-medal list; with 4 slots and 2 shown
    /// medals, slots 0 and 1 get icons and slots 2 and 3 are freed.
    /// </summary>
    private void InitMedalIconOnShow()
    {
        for (int i = 0; i < m_arrMedalIcon.Length; i++)
        {
            if (i < m_PlayerInfo.m_listShowMedals.Count)
            {
                PrideLor.Client.Network.Medal.MedalInfo info = PrideLor.Client.Logic.Medal.MedalData.GetMedalInfo(m_PlayerInfo.m_listShowMedals[i].m_nMedalId);
                m_arrMedalIcon[i].InitIcon(info);
            }
            else
            {
                m_arrMedalIcon[i].FreeResources();
            }
        }
    }

    private void StartCreateMedalIconOnShow()
    {
        this.StopCoroutine("InitMedalIconOnShow");
        this.StartCoroutine("InitMedalIconOnShow");
    }

    #endregion

    #region 页面切换

    /// <summary>
    /// Switches the right-hand page: stores the menu, hides every page and checked sprite, removes
    /// the star-show copy, resets the camera framing, and then enables the chosen page.
    /// </summary>
    private void SortBtns(MenuType menuType)
    {
        m_CurrentMenuType = menuType;
        m_InfomationControl.gameObject.SetActive(false);
        m_WishControl.gameObject.SetActive(false);
        m_MedalControl.gameObject.SetActive(false);
        m_WeddineContent.gameObject.SetActive(false);

        m_InfoCheckedSprite.SetActive(false);
        m_WishCheckedSprite.SetActive(false);
        m_MedalCheckedSprite.SetActive(false);
        m_WeddingCheckedSprite.SetActive(false);
        HideStarShowPlayer();

        // The star-show switch button is active only on the Info page.
        HideSwitchBtn(menuType == MenuType.Info);

        // Framing is reset to the normal rectangle for every page; the Wedding case then moves it
        // to the wedding rectangle.
        RefreshCameraPos(false);

        m_Background.SetActive(true);

        switch (menuType)
        {
            case MenuType.Info:
                m_InfoBtn.CheckedInstantly = true;
                m_InfoCheckedSprite.SetActive(true);
                m_InfomationControl.gameObject.SetActive(true);
                // Returning to Info rebuilds the medal icons for the shown medals.
                StartCreateMedalIconOnShow();
                break;
            case MenuType.Wish:
                m_WishBtn.CheckedInstantly = true;
                m_WishCheckedSprite.SetActive(true);
                m_WishControl.gameObject.SetActive(true);
                break;
            case MenuType.Medal:
                m_MedalBtn.CheckedInstantly = true;
                m_MedalCheckedSprite.SetActive(true);
                m_MedalControl.gameObject.SetActive(true);
                m_MedalControl.ShowMedalUsingPage();

                break;
            case MenuType.Wedding:
                // Moves the main model's camera into the wedding rectangle for this page.
                RefreshCameraPos(true);
                m_WeddingCheckedBtn.CheckedInstantly = true;
                m_WeddingCheckedSprite.SetActive(true);
                m_WeddineContent.gameObject.SetActive(true);
                m_Background.SetActive(false);
                break;

        }
        if (m_BusinessCardMain != null)
        {
            // The business card is shown on every page except Wedding.
            m_BusinessCardMain.Show(!(menuType == MenuType.Wedding));
        }
    }

    #endregion

    #region 婚恋信息

    /// <summary>
    /// A nonzero m_CouplePairID shows the enabled wedding object; no card or a zero id shows the
    /// disabled one.
    /// </summary>
    private void ActiveWeddingInfoBtn()
    {
        if (m_PlayerInfo != null && m_PlayerInfo.m_CouplePairID != 0)
        {
            UIUtils.SetActive(m_WeddingEnable, true);
            UIUtils.SetActive(m_WeddingDisable, false);
        }
        else
        {
            UIUtils.SetActive(m_WeddingEnable, false);
            UIUtils.SetActive(m_WeddingDisable, true);
        }
    }

    #endregion

    #region 模型展示
    /// <summary>
    /// Builds the main model from the card's attributes and packets only when none exists, so calls
    /// from PrepareAllInfo and ShowCoupleModel do not make a second one.
    /// </summary>
    private IEnumerator ShowMainPlayerModel()
    {
        if (m_ModelPlayer == null && m_PlayerInfo != null)
        {
            PrideLor.Client.Common.BriefAttr attr = new PrideLor.Client.Common.BriefAttr();
            attr.m_nRoleID = m_PlayerInfo.m_nRoleID;
            attr.m_strRoleName = m_PlayerInfo.m_strName;
            attr.m_bIsBoy = (m_PlayerInfo.m_nSex == (byte)PrideLor.Client.Common.Sex_Type.Male) ? true : false;
            attr.m_nSkinColor = m_PlayerInfo.m_bSkin;

            m_ModelPlayer = PlayerManager.CreateLogic(attr, true, m_PlayerInfo.m_ItemPacket, m_PlayerInfo.m_GenePacket);
            // Model is for display, so it is marked to ignore sync.
            m_ModelPlayer.IgnoreSync = true;
            m_ModelPlayerId = m_PlayerInfo.m_nRoleID;

            System.Collections.IEnumerator itor = m_ModelPlayer.CreatePhysics(false);
            while (itor.MoveNext()) { yield return null; }

            // Only x comes from the registered position; y and z stay where CreatePhysics put the
            // model.
            Vector3 vec = m_ModelPlayer.cachedTransform.position;
            vec.x = m_playerPosition.x;
            m_ModelPlayer.cachedTransform.position = vec;

            m_ModelPlayer.CurrentStyle = PrideLor.Client.Common.PlayerStyleType.World;
            // Starts the child creation for the main model; CreatModelByAttr handles the child
            // reply.
            ChildManager.CreatNewChild(m_ModelPlayer);
        }
    }

    /// <summary>
    /// Frames the main model in the normal rectangle on the Player_UI_Secnod layer and gives one
    /// shared AllPlayBase to both drag controls.
    /// </summary>
    void CreateBodyCamera()
    {
        if (m_ModelPlayer != null)
        {
            m_ModelPlayer.CreateUIRoleCamera(m_ShowRectTL.position, m_ShowRectBR.position, m_ShowCamera, new PrideLor.Client.Common.CameraLevel(PrideLor.Client.Common.CameraLevel.UIPlayer), PrideLor.Client.Common.GameLayer.Player_UI_Secnod);

            AllPlayBase tempAllBase = new AllPlayBase(m_ModelPlayer, null);
            m_ScrutinizeControl.TargetPlayer = tempAllBase;
            m_WeddingScrutinizeControl.TargetPlayer = tempAllBase;
        }

    }
    /// <summary>
    /// Resets the animation timer, releases every couple animation by name, and then destroys the
    /// main and couple models and clears their ids.
    /// </summary>
    private void HidePlayerModel()
    {
        interval = 2.0f;
        startWatch = false;
        List<string> allAni = new List<string>();
        if (m_boyAniList != null)
        {
            allAni.AddRange(m_boyAniList);
        }
        if (m_girlAniList != null)
        {
            allAni.AddRange(m_girlAniList);
        }
        for (int i = 0; i < allAni.Count; i++)
        {
            PrideLor.Client.Loader.AnimationLoader.ReleaseSingleAnimation(allAni[i]);
        }
        m_boyAniList = null;
        m_girlAniList = null;

        if (m_ModelPlayer != null)
        {
            // The field is cleared before DestroyPlayerImmediate, so no other code reaches the
            // player while it is being destroyed.
            PlayerBase tempPlayer = m_ModelPlayer;
            m_ModelPlayer = null;
            tempPlayer.DestroyPlayerImmediate();
        }

        m_ModelPlayerId = 0;

        if (m_CouplePlayer != null)
        {
            PlayerBase couplePlayer = m_CouplePlayer;
            m_CouplePlayer = null;
            couplePlayer.DestroyPlayerImmediate();
        }
        m_CouplePlayerId = 0;
    }
    #endregion

    #region button

    /// <summary>
    /// Stops child creation for both models before they are destroyed, then closes the window.
    /// </summary>
    void OnClickCloseBtn()
    {
        ChildManager.StopChildCreat(m_ModelPlayer);
        ChildManager.StopChildCreat(m_CouplePlayer);

        HidePlayerModel();
        HideStarShowPlayer();
        m_IsStarShowBoard = false;
        UIMgr.CloseUI(this);
        // Sent on every close, after the window has been closed.
        PrideLor.Client.Common.Messengers.Messenger.Broadcast("CATWALK_ROUNDSWITCH_END");
    }

    // Good Chat
    void OnClickChatBtn()
    {
        if (m_PlayerInfo != null)
        {
            // Opens a private chat with this player, with this window as the parent.
            PrideLor.Client.Common.ChatWndParam param = new PrideLor.Client.Common.ChatWndParam();
            param.m_RoleId = m_PlayerInfo.m_nRoleID;
            param.m_Name = m_PlayerInfo.m_strName;
            param.m_Channel = PrideLor.Client.Common.ChatChannel.Private;

            UIMgr.ShowUISync(PrideLor.Client.Common.UIFlag.ui_chat, param, UIID);

            // The chat window may not exist yet, so the input text is set only when its singleton
            // is available.
            if (ChatUI_Ctrl.Singletion != null)
                ChatUI_Ctrl.Singletion.SetInputText(param);
        }
    }

    // Mail
    void OnClickMailBtn()
    {
        if (m_PlayerInfo != null)
        {
            // The mail writer opens addressed to this player, with an empty default title.
            PrideLor.Client.Logic.Mail.MailWriterParam writerParam = new PrideLor.Client.Logic.Mail.MailWriterParam();
            writerParam.m_RoleId = m_PlayerInfo.m_nRoleID;
            writerParam.m_RoleName = m_PlayerInfo.m_strName;
            writerParam.m_DefaultTitle = string.Empty;

            UIMgr.ShowUISync(PrideLor.Client.Common.UIFlag.ui_mailwriter, writerParam, UIID);
        }
    }

    // Add Friend
    void OnClickAddFriendBtn()
    {
        if (m_PlayerInfo != null)
        {
            // Copies the card's identity and VIP data into a friend request; the VIP flag is true
            // only when m_bVip is exactly 1.
            PrideLor.Client.Network.Friend.FriendInfo friendInfo = new PrideLor.Client.Network.Friend.FriendInfo();
            friendInfo.m_nRoleID = m_PlayerInfo.m_nRoleID;
            friendInfo.m_strRoleName = m_PlayerInfo.m_strName;
            friendInfo.m_nSex = m_PlayerInfo.m_nSex;
            friendInfo.m_bIsVIP = m_PlayerInfo.m_bVip == 1 ? true : false;
            friendInfo.m_nVIPLevel = m_PlayerInfo.m_nVipLev;

            MainLogic.RequestAddFriend(friendInfo);
        }
    }

    // Add Forbid
    void OnClickAddBlackBtn()
    {
        if (m_PlayerInfo != null)
        {
            // The blacklist request carries the same fields as a friend request except sex.
            PrideLor.Client.Network.Friend.FriendInfo friendInfo = new PrideLor.Client.Network.Friend.FriendInfo();
            friendInfo.m_nRoleID = m_PlayerInfo.m_nRoleID;
            friendInfo.m_strRoleName = m_PlayerInfo.m_strName;
            friendInfo.m_bIsVIP = m_PlayerInfo.m_bVip == 1 ? true : false;
            friendInfo.m_nVIPLevel = m_PlayerInfo.m_nVipLev;
            MainLogic.RequestForbidFriend(friendInfo);
        }
    }

    // Info
    void OnClickInfoBtn()
    {
        // Shows the Info page without any extra data.
        SortBtns(MenuType.Info);
    }

    // Wish
    void OnClickWishBtn()
    {
        // The wish list is filled after the page switch, from the card's desire list and on-sale
        // flags.
        if (m_PlayerInfo != null)
        {
            SortBtns(MenuType.Wish);
            m_WishList.InitWishItemList(m_PlayerInfo.m_ListDesire, m_PlayerInfo.m_listIsOnSell);
        }
    }

    // Medal
    void OnClickMedalBtn()
    {
        // Shows the Medal page, whose using-page view SortBtns opens.
        SortBtns(MenuType.Medal);
    }

    /// <summary>
    /// Toggles the star-show board: when it is open, this restores the normal view; otherwise it
    /// requests the target's sign-up info, but only when the main model's body is built and the
    /// card is not the local player's own.
    /// </summary>
    void OnClickSwitchBtn()
    {
        if (m_IsStarShowBoard)
        {
            m_CheckBoardLabel.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("InfoCard_CheckStarShow_Txt");
            if (mOfflineObj != null)
            {
                mOfflineObj.SetActive(false);
            }
            mSwithStarShowBtn.transform.localPosition = mSwitchBtnCommonPos;
            ShowStarShowBoardObj(false);
            HideStarShowPlayer();
        }
        else if (m_ModelPlayer != null && m_ModelPlayer.BodyCreated && m_PlayerInfo.m_nRoleID != PrideLor.Client.Logic.CommonLogicData.MainPlayerID)
        {
            // The reply arrives in OnGetRoleSignUpInfoRes, which decides whether a dressed copy or
            // the offline tip is shown.
            PrideLor.Client.Logic.StarShow.StarShowSignInfoData.SendGetRoleSignUpInfoReq(m_PlayerInfo.m_nRoleID);
            mSwithStarShowBtn.transform.localPosition = mSwitchBtnStarShowPos;
            ShowStarShowBoardObj(true);
        }
    }

    /// <summary>
    /// Stops the dress coroutine, clears and hides the praise-flower control, and destroys the
    /// star-show copy; the field is cleared before the destroy call.
    /// </summary>
    void HideStarShowPlayer()
    {
        this.StopCoroutine("ShowStarShowDressPlayer");
        if (m_StarShowPraiseFlowerCtrl != null)
        {
            m_StarShowPraiseFlowerCtrl.ClearData();
            m_StarShowPraiseFlowerCtrl.gameObject.SetActive(false);
        }
        if (mStarShowPlayer != null)
        {
            PlayerBase starShowPlayer = mStarShowPlayer;
            mStarShowPlayer = null;
            starShowPlayer.DestroyPlayerImmediate();
        }
    }

    /// <summary>
    /// Passing true activates the switch button and resets its label; in every case the star-show
    /// board and the offline object are hidden.
    /// </summary>
    void HideSwitchBtn(bool isHide)
    {
        mSwithStarShowBtn.SetActive(isHide);
        if (mSwithStarShowBtn.activeSelf)
        {
            m_CheckBoardLabel.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("InfoCard_CheckStarShow_Txt");
        }
        ShowStarShowBoardObj(false);
        if (mOfflineObj != null)
        {
            mOfflineObj.SetActive(false);
        }
    }

    /// <summary>
    /// Opening the board removes the main model's camera so that the star-show copy gets the view;
    /// closing it moves the switch button back and recreates the main camera if it is missing.
    /// </summary>
    void ShowStarShowBoardObj(bool isShow)
    {
        mStarShowTitleObj.SetActive(isShow);
        mEquipBtn.SetActive(!isShow);
        m_IsStarShowBoard = isShow;
        if (m_ModelPlayer != null)
        {
            if (isShow)
            {
                m_ModelPlayer.DestroyUIRoleCamera();
            }
            else
            {
                mSwithStarShowBtn.transform.localPosition = mSwitchBtnCommonPos;
                // The camera is recreated only when it has been destroyed, which keeps a second
                // camera from being made.
                if (m_ModelPlayer.UIRoleCamera == null)
                {
                    CreateBodyCamera();
                }
            }
        }
    }

    // 婚恋信息
    void OnClickWeddingBtn()
    {
        // With a couple pair id the bless-card info is requested, and the reply goes to
        // OnGetCoupleInfoResponse; without one, a yes/no tip offers to buy a love letter.
        if(m_PlayerInfo != null && m_PlayerInfo.m_CouplePairID != 0)
        {
            PrideLor.Client.Logic.WeddingBlessCard.BlessCardLogic.RequestCoupleInfo(m_PlayerInfo.m_CouplePairID);
        }
        else
        {
            string content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("PersonalBoard_WeddingTips");
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(content, PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("PersonalBoard_Okay"), GoToBuyLoveLetter, null);
        }
    }

    // 点击购买情书
    void GoToBuyLoveLetter()
    {
        // Opens the mall cart in LoveLetter mode with a single fixed item id.
        CartControl.CallMallCart(CartControl.CartType.LoveLetter, new List<uint> { 31017u });
    }

    // Buy all equipment
    void OnClickBuyAllBtn()
    {
        if (m_PlayerInfo != null)
        {
            // Puts the card's whole equipment list into one gift cart.
            RequestBuyAll(m_PlayerInfo.m_ListEquip);
        }
    }

    // Find
    public void RequestFindPlayer(uint roleID)
    {
    }

    // Buy
    public void RequestBuyItem(uint itemID)
    {
        // The cart is cleared first, so it holds only this item.
        PrideLor.Client.Logic.Mall.MallCartData.Clear();
        CartControl.CallMallCart(CartControl.CartType.Gift, new List<uint>() { itemID });
    }

    // Buy all
    public void RequestBuyAll(List<uint> itemList)
    {
        // The cart is cleared first, so it holds only the items in the list.
        PrideLor.Client.Logic.Mall.MallCartData.Clear();
        CartControl.CallMallCart(CartControl.CartType.Gift, itemList);
    }

    // Send
    public void RequestSendItem(uint itemID)
    {
        // Requests the goods data for one item; OnGetSomeGoodsResult opens the send-wish panel
        // with the reply.
        MallUtil.RequestSomeGoods(new List<uint>() { itemID });
        PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(PrideLor.Client.Network.GameMsgType.MSG_C2S_MALL_GETSOMEGOODS);
    }

    // Wish
    public void RequestWishItem(uint itemID)
    {
        // Opens the desire panel for an item only when the local player's sex meets the item's sex
        // requirement; otherwise a sex-error tip is shown.
        PrideLor.Client.Network.Mall.MallGood good = new PrideLor.Client.Network.Mall.MallGood();
        PrideLor.Client.Data.Item.CItemInfo itemInfo = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(itemID);
        if (itemInfo != null)
        {
            PlayerBase player = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
            if (player != null)
            {
                PrideLor.Client.Common.Sex_Type playerSex = player.RoleAttr.IsBoy ? PrideLor.Client.Common.Sex_Type.Male : PrideLor.Client.Common.Sex_Type.Female;
                // A sex requirement of None means any sex may wish for the item.
                if ((itemInfo.m_SexNeed == playerSex) || itemInfo.m_SexNeed == (int)PrideLor.Client.Common.Sex_Type.None)
                {
                    good.m_nType = itemID;
                    good.m_ItemInfo = itemInfo;
                    m_Desire.OnShow(good);
                }
                else
                {
                    string tipsStr = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Festival_Wish_SexError");
                    PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(tipsStr, null);
                }
            }
        }
        else
        {
            Debug.LogError("InfocardUI_Control RequestWishItem get itemInfo by ID failed.");
        }

    }

    public void RequestShowDanceGroup(uint id)
    {
        // Asks the server for a dance group's info and waits under the request's message type.
        PrideLor.Client.Network.DanceGroup.GameMsg_C2S_GetDanceGroupInfo msg = new PrideLor.Client.Network.DanceGroup.GameMsg_C2S_GetDanceGroupInfo();
        msg.m_nGroupID = id;
        PrideLor.Client.Network.NetworkMgr.SendMsg(msg);
        PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(PrideLor.Client.Network.GameMsgType.MSG_C2S_GetDanceGroupInfo);
    }

    /// <summary>
    /// Starts opening the wedding page: hides the card frame and loads the style's big texture, and
    /// the page opens in LoadTextureFinish after the load.
    /// </summary>
    public void CheckOpenWeddingInfo()
    {
        PrideLor.Client.Network.Wedding.WeddingBlessCardInfo cardInfo = PrideLor.Client.Logic.WeddingBlessCard.BlessCardData.m_BlessCardInfo;
        if(cardInfo != null)
        {
            PrideLor.Client.Network.Wedding.BlessCardStyleInfo styleInfo = PrideLor.Client.Logic.WeddingBlessCard.BlessCardData.GetStyleInfoByID(cardInfo.m_StyleId);
            // 先隐藏贺卡最外层的框
            if (m_WeddineContent != null)
            {
                m_WeddineContent.ShowCardContent(false);
            }
            if(styleInfo != null)
            {
                PrideLor.Client.Loader.ExtraLoader.LoadExtraTextureAsync(styleInfo.m_BigTextureName, LoadTextureFinish);
            }
        }
    }

    /// <summary>
    /// Opens the wedding page when the style texture loaded; otherwise it retries once with the
    /// texture of style id 1.
    /// </summary>
    void LoadTextureFinish(string strKey)
    {
        Texture bgTexture = PrideLor.Client.Loader.ExtraLoader.GetExtraTexture(strKey);
        if ((bgTexture != null))
        {
            SortBtns(MenuType.Wedding);
            OpenWeddindInfo();
        }
        else // 加载失败，改用默认样式
        {
            PrideLor.Client.Network.Wedding.BlessCardStyleInfo tempStyle = PrideLor.Client.Logic.WeddingBlessCard.BlessCardData.GetStyleInfoByID(1);
            if (tempStyle != null)
            {
                PrideLor.Client.Loader.ExtraLoader.LoadExtraTextureAsync(tempStyle.m_BigTextureName, LoadAsyncFinish);
            }   
        }
    }

    /// <summary>
    /// Last step of the texture fallback: if style 1's texture also failed, only an error tip is
    /// shown and nothing is retried.
    /// </summary>
    void LoadAsyncFinish(string strKey)
    {
        Texture bgTexture = PrideLor.Client.Loader.ExtraLoader.GetExtraTexture(strKey);
        if ((bgTexture != null))
        {
            SortBtns(MenuType.Wedding);
            OpenWeddindInfo();
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("GetBlessStyle_Error"), null);
        }       
    }

    /// <summary>
    /// A bless card with a nonzero couple id opens the wedding page; with a zero id the card's pair
    /// id is cleared and the wedding button switches to its disabled state.
    /// </summary>
    private void OnGetCoupleInfoResponse(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Wedding.GameMsg_S2C_GetCoupleInfoResult getCoupleRes = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_GetCoupleInfoResult;
        if(getCoupleRes != null)
        {
            if (getCoupleRes.m_BlessCardInfo != null)
            {
                if(getCoupleRes.m_BlessCardInfo.m_coupleId != 0)
                {
                    CheckOpenWeddingInfo();
                }
                else // 服务器发送的数据出错，其实这个对象已经不是情侣了。
                {
                    m_PlayerInfo.m_CouplePairID = 0;
                    ActiveWeddingInfoBtn();
                }
            }
        }
    }

    /// <summary>
    /// Takes the first entry enumerated from the goods map and the first type list from the derived
    /// map, and opens the send-wish panel only when both exist.
    /// </summary>
    void OnGetSomeGoodsResult(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Mall.MallGood good = null;
        PrideLor.Client.Common.XQHashtable aTypeList = null;

        PrideLor.Client.Network.Mall.GameMsg_S2C_MallSomeGoodsResult result = msg as PrideLor.Client.Network.Mall.GameMsg_S2C_MallSomeGoodsResult;
        if (result != null)
        {
            foreach (uint key in result.aGoodMap.Keys)
            {
                good = (PrideLor.Client.Network.Mall.MallGood)result.aGoodMap[key];
                break;
            }

            uint defaultType = 0;
            PrideLor.Client.Common.XQHashtable tempHashtable = MallUtil.CreateTypeGoodMap(result.aGoodMap, ref defaultType);
            if (tempHashtable != null)
            {
                foreach (uint key in tempHashtable.Keys)
                {
                    aTypeList = (PrideLor.Client.Common.XQHashtable)tempHashtable[key];
                    break;
                }
            }

            if (good != null && aTypeList != null)
            {
                m_SendWishControl.gameObject.SetActive(true);
                m_SendWishControl.InitInfo(m_PlayerInfo, good, aTypeList);
            }
        }
    }

    /// <summary>
    /// Acts only when the reply is for the player on this card: the sent item leaves the desire
    /// list, the wish list is rebuilt, and a success tip is shown.
    /// </summary>
    void OnGetSendWishSuc(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Friend.GameMsg_S2C_SendFriendDesireSec suc = msg as PrideLor.Client.Network.Friend.GameMsg_S2C_SendFriendDesireSec;
        if (suc != null && m_PlayerInfo != null && suc.m_nRoleID == m_PlayerInfo.m_nRoleID)
        {
            m_PlayerInfo.m_ListDesire.Remove(suc.m_nItemID);
            m_WishList.InitWishItemList(m_PlayerInfo.m_ListDesire, m_PlayerInfo.m_listIsOnSell);
            string str = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Infocard_SendWishSuc");
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(str, null);
        }
    }

    void OnGetSendWishFail(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Friend.GameMsg_S2C_SendFriendDesireFail fail = msg as PrideLor.Client.Network.Friend.GameMsg_S2C_SendFriendDesireFail;
        if (fail != null)
        {
            // The reply's error string is used as the tips key.
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(fail.m_strError), null);
        }
    }


    void OnSendFriendApplySuc(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Friend.GameMsg_S2C_SendFriendApplySuc suc = msg as PrideLor.Client.Network.Friend.GameMsg_S2C_SendFriendApplySuc;
        if (suc != null)
        {
            string content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Fri_ApplySuc", new string[] { string.Empty, suc.m_strName });
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }


    /// <summary>
    /// Once the friend acceptance arrives, Add Friend is disabled and the display name is shown in
    /// the tip.
    /// </summary>
    void OnAcceptFriendSuc(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Friend.GameMsg_S2C_AcceptApplicationSuc suc = msg as PrideLor.Client.Network.Friend.GameMsg_S2C_AcceptApplicationSuc;
        if (suc != null)
        {
            UIUtils.SetButtonEnable(m_AddFriendBtn, false);
            string content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Fri_AddFriendSuc",
                new string[] { string.Empty, PrideLor.Client.Logic.Friend.FriendData.GetFriendDisplayName(suc.m_FriendInfo.m_nRoleID, suc.m_FriendInfo.m_strName) });
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    void OnBlackListAddSucc(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Friend.GameMsg_S2C_AddBlackListSuc suc = msg as PrideLor.Client.Network.Friend.GameMsg_S2C_AddBlackListSuc;
        if (suc != null)
        {
            string content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Fri_AddBlakListSuc",
                new string[] { string.Empty, PrideLor.Client.Logic.Friend.FriendData.GetFriendDisplayName(suc.m_FriendInfo.m_nRoleID, suc.m_FriendInfo.m_strName) });
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    void GetSimpleGroupInfo(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SendSimpleDanceGroupInfo suc = msg as PrideLor.Client.Network.DanceGroup.GameMsg_S2C_SendSimpleDanceGroupInfo;
        if (suc != null)
        {
            // Opens the dance-group info window with the group data from the reply.
            UIMgr.ShowUISync(PrideLor.Client.Common.UIFlag.ui_dancegroupinfo, suc.m_GroupInfo);
        }
    }
    /// <summary>
    /// The VIP effect is shown only when the privilege info for the level has the exclusive
    /// self-info-board flag; level 0 is looked up like any other level.
    /// </summary>
    private void ShowVIPEffect(ushort nVIPLevel)
    {
        bool isExclusive = false;
        PrideLor.Client.Network.VIP.CVIPPrivilegeInfo info = PrideLor.Client.Logic.VIP.VIPData.Instance.GetVIPPrivilegeInfoByLevel(nVIPLevel);
        if (info != null && info.m_bExclusiveSelfInfoBoard)
        {
            isExclusive = true;
        }
        m_VIPEffect.SetActive(isExclusive);
    }

    /// <summary>
    /// Builds the couple view only while no main model exists, so a person-info reply after the
    /// model is up does not start it again; a role id of 0 is ignored.
    /// </summary>
    private void OnGetPersonInfoResult(PrideLor.Client.Network.GameMsgBase msg)
    {
        if (m_ModelPlayer == null)
        {
            PrideLor.Client.Network.Wedding.GameMsg_S2C_GetPersonInfoResult msgInfo = msg as PrideLor.Client.Network.Wedding.GameMsg_S2C_GetPersonInfoResult;
            if (msgInfo != null)
            {
                if (msgInfo.personInfo != null && msgInfo.personInfo.m_nRoleId != 0)
                {
                    // Started by name with the person info as its argument, so OnHideWnd can stop
                    // it.
                    this.StartCoroutine("ShowCoupleModel", msgInfo.personInfo);
                }
            }
        }
    }

    /// <summary>
    /// Stores the sign-up reply and then either builds the dressed star-show copy or shows the
    /// offline object with a not-signed-up or offline tip; the board labels are updated in both
    /// cases.
    /// </summary>
    private void OnGetRoleSignUpInfoRes(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_GetRoleSignUpInfoRes msgInfo = msg as PrideLor.Client.Network.StarShow.GameMsg_S2C_StarShow_GetRoleSignUpInfoRes;

        if (msgInfo != null)
        {
            mStarShowDressInfo = msgInfo.m_StarShowDressInfo;
            if (mStarShowDressInfo != null)
            {
                // The dress is shown only for an online target with at least one cloth entry; an
                // online target with an empty list gets the not-signed-up tip.
                bool isShowClothList = mStarShowDressInfo.IsOnline && (mStarShowDressInfo.ClothList != null && mStarShowDressInfo.ClothList.Count != 0);

                if (isShowClothList)
                {
                    if (m_StarShowPraiseFlowerCtrl == null)
                    {
                        // Created once on first need and reused by later replies.
                        m_StarShowPraiseFlowerCtrl = m_PrefabPraiseFlowerCtrl.CreateItemPrefab<StarShowPraiseFlowerCtrl>();
                    }
                    m_StarShowPraiseFlowerCtrl.gameObject.SetActive(true);
                    if (mOfflineObj != null)
                    {
                        mOfflineObj.SetActive(false);
                    }
                    // Stores the reply's sign-up state in the shared star-show data.
                    PrideLor.Client.Logic.StarShow.StarShowSignInfoData.State = msgInfo.m_StarShowDressInfo.State;
                    this.StartCoroutine("ShowStarShowDressPlayer");
                }
                else
                {
                    if (mOfflineObj != null)
                    {
                        mOfflineObj.SetActive(true);
                    }
                    if (mStarShowDressInfo.IsOnline)
                    {
                        m_OfflineTip.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("InfoCard_StarShowNotSignUp_Txt");
                    }
                    else
                    {
                        m_OfflineTip.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("InfoCard_StarShowOffline_Txt");
                    }
                    if (m_StarShowPraiseFlowerCtrl != null)
                    {
                        m_StarShowPraiseFlowerCtrl.gameObject.SetActive(false);
                    }
                }

                // The switch label now offers the way back to the normal board.
                m_CheckBoardLabel.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("InfoCard_CheckCommon_Txt");
                mStarShowTitleLabel.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("InfoCard_StarShowTitle_Txt", new string[] { string.Empty, mStarShowDressInfo.Title });
            }
        }
    }

    /// <summary>
    /// Sends a child reply to the displayed model whose role id equals the child's BringOutID;
    /// replies with no child, a child id of 0 or less, or no matching model are dropped.
    /// </summary>
    private void CreatModelByAttr(PrideLor.Client.Network.GameMsgBase Msg)
    {
        PrideLor.Client.Network.Child.GameMsg_S2C_GetChildByParentIDRes msg = Msg as PrideLor.Client.Network.Child.GameMsg_S2C_GetChildByParentIDRes;
        if (msg == null)
        {
            return;
        }
        PrideLor.Client.Network.Child.ChildAttr attr = msg.m_GetChildInfo;
        if (attr == null || attr.ChildID <= 0)
        {
            return;
        }

        uint bringOutId = attr.BringOutID;
        if (bringOutId <= 0)
        {
            Debug.LogError("InfocardUI_Control.CreatModelByAttr bringOutId should larger than 0");
            return;
        }

        bool isMainPlayer = false;
        PlayerBase tempModel = null;
        // A BringOutID equal to m_ModelPlayerId picks the main model and marks it as the main
        // player; one equal to m_CouplePlayerId picks the partner.
        if (bringOutId == m_ModelPlayerId)
        {
            tempModel = m_ModelPlayer;
            isMainPlayer = true;
        }
        else if (bringOutId == m_CouplePlayerId)
        {
            tempModel = m_CouplePlayer;
            isMainPlayer = false;
        }

        if (tempModel == null)
        {
            return;
        }

        // The child is created on the same Player_UI_Secnod layer as the models in the normal
        // stage state.
        ChildManager.CreatChildByMsg(msg.m_GetChildInfo, tempModel, PrideLor.Client.Common.GameLayer.Player_UI_Secnod, PrideLor.Client.Common.ChildStageState.Normal, false, isMainPlayer);
    }

    /// <summary>
    /// Builds the main model if needed, then the partner at the registered position, loads matching
    /// couple animations for both, scales both, creates the camera and plays the first pair before
    /// clearing the loading state.
    /// </summary>
    IEnumerator ShowCoupleModel(object personInfoObject)
    {
        PrideLor.Client.Network.Wedding.PersonInfo personInfo = (PrideLor.Client.Network.Wedding.PersonInfo)personInfoObject;

        System.Collections.IEnumerator itor = null;
        itor = ShowMainPlayerModel();
        while (itor.MoveNext()) { yield return null; }

        PrideLor.Client.Common.BriefAttr attr = new PrideLor.Client.Common.BriefAttr();
        attr.m_strRoleName = personInfo.m_roleName;
        attr.m_bIsBoy = personInfo.m_cSex == (byte)PrideLor.Client.Common.Sex_Type.Male;
        attr.m_nSkinColor = personInfo.m_cSkin;
        attr.m_nRoleID = personInfo.m_nRoleId;

        // The partner's model is created with one argument more than the main model's call, which
        // is passed as false.
        m_CouplePlayer = PlayerManager.CreateLogic(attr, true, personInfo.m_ItemPacket, personInfo.m_GenePacket, false);
        m_CouplePlayerId = personInfo.m_nRoleId;
        m_CouplePlayer.IgnoreSync = true;

        itor = m_CouplePlayer.CreatePhysics(false);
        while (itor.MoveNext()) { yield return null; }

        // The partner takes the full registered position, while the main model took only its x.
        m_CouplePlayer.transform.position = m_playerPosition;
        m_CouplePlayer.CurrentStyle = PrideLor.Client.Common.PlayerStyleType.World;
        // Moves the partner onto the same layer as the main model's camera.
        m_CouplePlayer.ChangeCurrentLayer(PrideLor.Client.Common.GameLayer.Player_UI_Secnod, PrideLor.Client.Common.GameLayer.NONE);
        ResetRoleSize(m_CouplePlayer);
        ChildManager.CreatNewChild(m_CouplePlayer);

        m_CouplePlayer.EnableLightProb(false);
        #region 读取动作
        CoupleAni aniMetaInfoList = new CoupleAni();
        // The role is worked out by GetPlayerSexType, so a small-role id on the card can override
        // the model's own sex.
        PrideLor.Client.Common.Sex_Type playerSexType = GetPlayerSexType(m_ModelPlayer);
        bool isPlayerBoy;
        if (playerSexType == PrideLor.Client.Common.Sex_Type.Male)
            isPlayerBoy = true;
        else
            isPlayerBoy = false;

        // The main model's list is built for isPlayerBoy and the partner's list for the opposite
        // value, so index i of both lists forms one matching pair.
        m_boyAniList = aniMetaInfoList.GetListCoupleAni(isPlayerBoy, isPlayerBoy, m_ModelPlayer, m_CouplePlayer);
        m_girlAniList = aniMetaInfoList.GetListCoupleAni(isPlayerBoy, !isPlayerBoy, m_CouplePlayer, m_ModelPlayer);
        // When the counts differ, the pairs cannot be matched, so no animation is prepared and
        // PlayAnimation later plays nothing.
        if (m_boyAniList.Count != m_girlAniList.Count)
        {
            Debug.LogError("PersonalBoard_ShowBodyCtrl couple animation data error");
        }
        else
        {
            itor = PrepareCoupleAnimation(m_ModelPlayer, m_boyAniList, isPlayerBoy);
            while (itor.MoveNext()) { yield return null; }

            itor = PrepareCoupleAnimation(m_CouplePlayer, m_girlAniList, !isPlayerBoy);
            while (itor.MoveNext()) { yield return null; }
        }
        #endregion

        //调整位置
        ResetRoleSize(m_ModelPlayer);
        ResetRoleSize(m_CouplePlayer);

        // The camera is created only after both models are placed and scaled.
        CreateBodyCamera();
        //播放动画
        PlayAnimation();

        ShowPlayerLoading(false);
    }

    /// <summary>
    /// Picks one random index for both lists, so the pair stays matched; with 3 pairs
    /// Random.Range(0, 3) returns 0, 1 or 2.
    /// </summary>
    void PlayAnimation()
    {
        int aniCount = m_girlAniList.Count;
        if (aniCount > 0 && m_girlAniList.Count == m_boyAniList.Count)
        {
            int nIndex = Random.Range(0, aniCount);
            string boyAniName = m_boyAniList[nIndex];
            string girlAniName = m_girlAniList[nIndex];
            PlayAnimation(m_ModelPlayer, boyAniName);
            PlayAnimation(m_CouplePlayer, girlAniName);
        }
    }

    void PlayAnimation(PlayerBase player, string ani)
    {
        // The cast style may be null, in which case nothing plays.
        PlayerWorldStyle worldStyle = (PlayerWorldStyle)player.RoleStyle;
        if (worldStyle != null)
        {
            worldStyle.PlaySingleAnimation(ani);
        }
    }

    /// <summary>
    /// Loads the couple animations through the player's world style, with this window's GameObject
    /// passed in; a null style is logged and skipped.
    /// </summary>
    IEnumerator PrepareCoupleAnimation(PlayerBase player, List<string> aniList, bool isBoy)
    {
        PlayerWorldStyle style = (PlayerWorldStyle)player.RoleStyle;
        if (style != null)
        {
            System.Collections.IEnumerator itor = style.PrepareCoupleAnimation(isBoy, this.gameObject, aniList);
            while (itor.MoveNext()) { yield return null; }
        }
        else
        {
            Debug.LogError("PlayerWorldStyle can not be null.");
        }
    }

    /// <summary>
    /// Normally the model's own sex; when the card has a nonzero small-role id, the model with that
    /// role id counts as Female and any other model counts as Male.
    /// </summary>
    PrideLor.Client.Common.Sex_Type GetPlayerSexType(PlayerBase player)
    {
        PrideLor.Client.Common.Sex_Type playerSexType = player.RoleAttr.IsBoy ? PrideLor.Client.Common.Sex_Type.Male : PrideLor.Client.Common.Sex_Type.Female;
        if (m_PlayerInfo != null && m_PlayerInfo.m_nSmallRoleId != 0)
        {
            if (player.RoleAttr.RoleID == m_PlayerInfo.m_nSmallRoleId)
            {
                playerSexType = PrideLor.Client.Common.Sex_Type.Female;
            }
            else
            {
                playerSexType = PrideLor.Client.Common.Sex_Type.Male;
            }
        }
        return playerSexType;
    }

    /// <summary>
    /// Male-classed models get a uniform scale of 1.058 on each axis and all others get 1, so the
    /// scale is set again on every call.
    /// </summary>
    void ResetRoleSize(PlayerBase player)
    {
        PrideLor.Client.Common.Sex_Type playerSexType = GetPlayerSexType(player);
        Vector3 correctionScale = Vector3.one;
        if (playerSexType == PrideLor.Client.Common.Sex_Type.Male)
        {
            correctionScale = (Vector3.one * 1.058f);
        }
        player.cachedTransform.localScale = correctionScale;
    }

    /// <summary>
    /// Starts the 2-second countdown again, after which Update plays the next random pair.
    /// </summary>
    private void PlayAinmationEvent(AnimationEvent aEvent)
    {
        interval = 2.0f;
        startWatch = true;
    }


    #endregion

    #region 婚恋信息

    void OpenWeddindInfo()
    {
        if (m_WeddineContent != null)
        {
            // Fills the wedding page from the cached bless-card data and this card's player info.
            m_WeddineContent.InitBlessCardContentInfo(PrideLor.Client.Logic.WeddingBlessCard.BlessCardData.m_BlessCardInfo, m_PlayerInfo);
        }
    }

    #endregion

    #region 舞团

    /// <summary>
    /// Shows a tip for any join result other than Success; for the two cooldown codes the tip
    /// carries the remaining hours, minutes and seconds.
    /// </summary>
    private void OnGetApplyResult(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestEnterDanceGroupResult resultMsg = msg as PrideLor.Client.Network.DanceGroup.GameMsg_S2C_RequestEnterDanceGroupResult;
        if (resultMsg != null && resultMsg.m_nResult != (byte)PrideLor.Client.Common.ApplyEnterDanceGroupResult.Success)
        {
            string content = string.Empty;
            if (resultMsg.m_nApplyCDTime > 0)
            {
                PrideLor.Client.Common.GameTime time = new PrideLor.Client.Common.GameTime(resultMsg.m_nApplyCDTime);
                if (resultMsg.m_nResult == (byte)PrideLor.Client.Common.ApplyEnterDanceGroupResult.ErrorCDOrg)
                {
                    // Hours include whole days, so a cooldown of 1 day 3 hours 5 minutes shows 27
                    // hours, 5 minutes and the seconds.
                    content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_ApplyError_CDOrg",
                        new string[] { string.Empty, (time.Hour + time.Day * 24).ToString(), time.Minute.ToString(), time.Second.ToString() });
                }
                else if (resultMsg.m_nResult == (byte)PrideLor.Client.Common.ApplyEnterDanceGroupResult.ErrorCDNew)
                {
                    content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_ApplyError_CDNew",
                        new string[] { string.Empty, (time.Hour + time.Day * 24).ToString(), time.Minute.ToString(), time.Second.ToString() });
                }
                else
                {
                    // Other failures use a tips key built from the numeric result code.
                    content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_ApplyError_" + resultMsg.m_nResult.ToString());
                }
            }
            else
            {
                content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_ApplyError_" + resultMsg.m_nResult.ToString());
            }
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    #endregion

    private void SetPlayerShowPos(Vector3 position)
    {
        if (m_ScrutinizeControl != null)
        {
            // Moves the main drag control's object to the given local position when it exists.
            m_ScrutinizeControl.gameObject.transform.localPosition = position;
        }
    }

    /// <summary>
    /// Moves the existing main-model camera to the wedding or normal rectangle, always on the
    /// Player_UI_Secnod layer; without a main model it does nothing.
    /// </summary>
    void RefreshCameraPos(bool isWeddingInfo)
    {
        if (m_ModelPlayer != null)
        {
            if (isWeddingInfo)
            {
                m_ModelPlayer.UpdateUIRoleCamera(m_WeddingRectTL.position, m_WeddingRectBR.position, m_ShowCamera, new PrideLor.Client.Common.CameraLevel(PrideLor.Client.Common.CameraLevel.UIPlayer), PrideLor.Client.Common.GameLayer.Player_UI_Secnod);
            }
            else
            {
                m_ModelPlayer.UpdateUIRoleCamera(m_ShowRectTL.position, m_ShowRectBR.position, m_ShowCamera, new PrideLor.Client.Common.CameraLevel(PrideLor.Client.Common.CameraLevel.UIPlayer), PrideLor.Client.Common.GameLayer.Player_UI_Secnod);
            }
        }
    }

    /// <summary>
    /// While loading, the drag colliders and the switch button's collider are disabled, so nothing
    /// can be dragged or toggled on a half-built model.
    /// </summary>
    void ShowPlayerLoading(bool isShow)
    {
        if (m_PlayerLoading != null)
        {
            m_PlayerLoading.gameObject.SetActive(isShow);   
        }
        ControlScrutinizeStatus(!isShow);

        mSwithStarShowBtn.collider.enabled = !isShow;
        
    }

    /// <summary>
    /// Each collider is optional and is toggled only when it is assigned.
    /// </summary>
    void ControlScrutinizeStatus(bool isEnable)
    {
        if (m_WeddingScrutinizeControlBoxCollider != null)
        {
            m_WeddingScrutinizeControlBoxCollider.enabled = isEnable;
        }
        if (m_ScrutinizeControlBoxCollider != null)
        {
            m_ScrutinizeControlBoxCollider.enabled = isEnable;
        }
    }

    void RefreshSwitchStarShowBtn()
    {
        // Shows the switch button only when the stored menu is Info, the same rule SortBtns
        // applies.
        this.mSwithStarShowBtn.SetActive(m_CurrentMenuType == MenuType.Info);
    }

    /// <summary>
    /// Set by SortBtns on every page switch.
    /// </summary>
    private MenuType m_CurrentMenuType;
}

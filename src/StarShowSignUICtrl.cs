/*
 * Drives the star show sign-up panel: three side buttons are relabelled and rebound for each tab
 * (sign-up, suggested stars, interaction), and a click either opens its child view from cached
 * data or sends a server request when that view's data is six or more seconds old. The response
 * handlers registered in Start record the request time and open the matching child view through
 * LastOpenView, whose setter hides the previous view and destroys the shown model. A selected
 * player's model is built by one reusable coroutine: the character is created at a position
 * registered in InitUIView, its clothes are loaded one by one, and an optional follow-up sets up
 * the praise/flower control and its animations. InitUIView must run before a tab is shown, and
 * CloseCurrentWindow undoes it by releasing that position, clearing the shared sign-up data and
 * hiding the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.ObjectPosition;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.MediaPlayer;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Reward;
using ActionInfo = PrideLor.Client.Data.StarShow.CStarShowActionInfo;

public class StarShowSignUICtrl : NetMonoBehaviour 
{
    /// <summary>
    /// One of the three side buttons: a label plus the clickable object, both set in the Inspector,
    /// so the same three buttons can be reused by every tab.
    /// </summary>
    [System.Serializable]
    private class ButtonInfo
    {
    	[SerializeField]
        private UILabel m_labelButtonText;
    	[SerializeField]
        private GameObject m_objBtn;
        
        public GameObject BtnObj { get { return m_objBtn; } }

        /// <summary>
        /// Assigns onClick rather than adding to it, so rebinding the button for another tab
        /// replaces the previous handler instead of stacking a second one.
        /// </summary>
        public void InitUIView(string buttonName, UIEventListener.VoidDelegate callback)
        {
            m_labelButtonText.text = buttonName;
            UIEventListener.Get(m_objBtn).onClick = callback;
        }
    }

    #region member var

    [SerializeField]
    private ButtonInfo m_buttonInfoTop = null;

    [SerializeField]
    private ButtonInfo m_buttonInfoMiddle = null;

    [SerializeField]
    private ButtonInfo m_buttonInfoBottom = null;
    
    [SerializeField]
    private StarShowSwitch mStarShowSwitch = null;

    [SerializeField]
    private StarShowSignUI_JoinInfo mStarShowJoinInfo = null;

    [SerializeField]
    private StarShowSignUI_Idol mStarShowIdolInfo = null;

    [SerializeField]
    private StarShowSignUI_Funs mStarShowFunInfo = null;

    [SerializeField]
    private StarShowSignUI_SuperStar mStarShowSuperStar = null;

    [SerializeField]
    private StarShowSignUI_Interaction mStarShowInteractionInfo = null;

    /// <summary>
    /// Loading indicator, shown while clothes or animations load and hidden when the model is
    /// destroyed.
    /// </summary>
    [SerializeField]
    private GameObject mLoading = null;//Model loading

    [SerializeField]
    private UIPlayerShow mPlayerShow = null;//Model Camera ctrl

    [SerializeField]
    private CreatePrefab mPrefabPraiseFlowerCtrl = null;//Praise flower

    [SerializeField]
    private PlayerScrutinizeControl mPlayerScrutinzieControl = null;//input ctrl component

    [SerializeField] 
    private StarShowSignUpGuideMgr mStarShowSignUpMgr = null;

    [SerializeField]
    private Camera mGuideCamera = null;
    
    [SerializeField]
    private GameObject mSearchBtn = null;

    [SerializeField]
    private GameObject mOfflineTips = null;
    
    [SerializeField]
    private UILabel mOffLineTipsLabel = null;

    /// <summary>
    /// The single model currently on display; DestoryPlayer clears it and ShowCloths creates it
    /// only when it is null.
    /// </summary>
    private PlayerBase mPlayer = null;
    /// <summary>
    /// World position for the model, obtained in InitUIView and released again in
    /// CloseCurrentWindow.
    /// </summary>
    private Vector3 mRegisPos = Vector3.zero;
    
    /// <summary>
    /// Checkbox on the top button, taken in Awake; ShowPanelByType checks it so each tab opens with
    /// its first button selected.
    /// </summary>
    private UICheckboxExtern mTopCheckbox = null;
    private EStarShowTagType mCurrentShowTag;

    private AStarShowBaseUI mLastOpenView = null;

    private StarShowPraiseFlowerCtrl mStarShowPraiseFlowerCtrl;
    private StarShowPraiseFlowerCtrl StarShowPraiseFlowerCtrl { get { return mStarShowPraiseFlowerCtrl; } }
    /// <summary>
    /// Set to true only after OnFinishShowCloth has loaded the model's animations;
    /// CloseStarShowPraiseFlowerCtrl uses it to decide whether the control may be shown again.
    /// </summary>
    private bool IsNeedShowPraiseFlowerCtrl { get; set; }

    /// <summary>
    /// Guards InitUIView so setup runs once per opening; CloseCurrentWindow resets it.
    /// </summary>
    private bool mHasInit = false;

    /// <summary>
    /// Refresh-button countdown: OnGetIdolsRes and OnGetFunsRes set the flag and reset the time to
    /// 6 seconds, and Update reveals the refresh button when it reaches zero.
    /// </summary>
    private bool mIsShowRefreshBtn = false;
    private float mElapseTime = 6f;

    /// <summary>
    /// On the sign-up tab the first idol-list response only sets this flag instead of opening the
    /// idol view, so the join view stays in front; later responses open the idol view.
    /// </summary>
    private bool mIsInitIdolData = false;

    //<请求时间间隔限制>
    Dictionary<EStarShowSignUpViewType, System.DateTime> m_LastRequestDataTime = new Dictionary<EStarShowSignUpViewType, System.DateTime>();

    //</请求时间间隔限制>

    //当前报名界面
    public AStarShowBaseUI LastOpenView
    {
        get { return mLastOpenView; }
        // Switching views hides the old view and destroys its model; assigning the view already
        // open skips that step but still refills it, and assigning null (as CloseCurrentWindow
        // does) only hides the old view.
        set
        {
            if (mLastOpenView != null && mLastOpenView != value)
            {
                mLastOpenView.HideUIView();
                DestoryPlayer();
            }
            mLastOpenView = value;
            if (mLastOpenView != null)
            {
                if (mSearchBtn != null)
                {
                    // The search button follows the new view's own setting.
                    mSearchBtn.gameObject.SetActive(mLastOpenView.IsShowSearchBtn);
                }
                // The view fills itself from the current shared data; null passes no extra data.
                mLastOpenView.FillData(null);
            }
        }
    }

    #endregion

    #region Unity call back

    void Awake()
    {
        // Throws if the top button is not assigned; a missing checkbox component gives null, which
        // ShowPanelByType tolerates.
        mTopCheckbox = m_buttonInfoTop.BtnObj.GetComponent<UICheckboxExtern>();
    } 

    protected override void OnDisable()
    {
        base.OnDisable();
        // Hides the join view when the panel is disabled, so it is not left open on the next
        // opening.
        if (mStarShowJoinInfo != null)
        {
            mStarShowJoinInfo.HideUIView();
        }
    }

    void Start()
    {
        // Each sign-up response type is routed to its handler below; those handlers open the child
        // views once the data arrives.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SaveClothRes, OnSaveClothRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetSignUpInfoRes, OnGetSignUpInfoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetIdolsRes, OnGetIdolsRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetFansRes, OnGetFunsRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_DeleteIdolRes, OnDeleteIdolRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetSuggestIdolRes, OnGetSuggestIdolRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SupportRes, OnSupportRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_UnlockActionRes, OnUnlockActionRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetPopularityInfosRes, OnGetPopularityInfoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetPopularityRewardsRes, OnGetPopularityRewardsRes);
    }

    /// <summary>
    /// Counts the refresh-button delay down by frame time. For example, after a fan-list response
    /// the time is 6; about 6 seconds later it drops to zero or below, the open view's refresh
    /// button is shown and the countdown stops.
    /// </summary>
    void Update()//刷新按钮时间间隔
    {
        if (mIsShowRefreshBtn)
        {
            mElapseTime -= Time.deltaTime;
            if (mElapseTime <= 0f)
            {
                mLastOpenView.IsShowRefreShBtn = true;
                mIsShowRefreshBtn = false;
            }
        }
    }

    #endregion

    #region init

    /// <summary>
    /// Starts every child view inactive so only the one opened through LastOpenView becomes
    /// visible.
    /// </summary>
    private void HideChildUI()
    {
        mStarShowJoinInfo.gameObject.SetActive(false);
        mStarShowIdolInfo.gameObject.SetActive(false);
        mStarShowFunInfo.gameObject.SetActive(false);
        mStarShowSuperStar.gameObject.SetActive(false);
        mStarShowInteractionInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs once per opening: the praise/flower control is created only the first time and reused
    /// afterwards, while the model position is registered again after each CloseCurrentWindow.
    /// </summary>
    public void InitUIView()
    {
        if (!mHasInit)
        {
            HideChildUI();
            if (mStarShowPraiseFlowerCtrl == null)
            {
                mStarShowPraiseFlowerCtrl = mPrefabPraiseFlowerCtrl.CreateItemPrefab<StarShowPraiseFlowerCtrl>();
            }
            mRegisPos = ObjectPositionData.RegistModelPosition();
            gameObject.SetActive(true);
            // The tab switch receives this controller and is what later calls ShowPanelByType.
            mStarShowSwitch.InitUIView(this);
            mHasInit = true;
        }
    }

    /// <summary>
    /// Rebinds the three buttons for the chosen tab and opens that tab's first view; the
    /// praise/flower control stays hidden until a model finishes loading again.
    /// </summary>
    public void ShowPanelByType(EStarShowTagType type)
    {
        if (mTopCheckbox != null)
        {
            mTopCheckbox.CheckedInstantly = true;
        }
        IsNeedShowPraiseFlowerCtrl = false;
        mCurrentShowTag = type;
        switch (mCurrentShowTag)
        {
            case EStarShowTagType.SignUp:
                m_buttonInfoTop.InitUIView(SystemTips.GetTipsContent("StarShowSignUpInfo_JoinBtnName"), OnClickJoinInfo);
                m_buttonInfoMiddle.InitUIView(SystemTips.GetTipsContent("StarShowSignUpInfo_IdolBtnName"), OnClickMyIdol);
                m_buttonInfoBottom.InitUIView(SystemTips.GetTipsContent("StarShowSignUpInfo_FanBtnName"), OnClickMyFun);
                // Resetting the flag before the idol request makes OnGetIdolsRes treat the reply
                // as preloading, so the join view opened on the next line stays in front.
                mIsInitIdolData = false;
                StarShowSignInfoData.SendGetIdolsMsg();
                LastOpenView = mStarShowJoinInfo.InitUIView(this);
                break;
            case EStarShowTagType.SuggestStar:
                m_buttonInfoTop.InitUIView(SystemTips.GetTipsContent("StarShowSignUpInfo_SuperStarBtnName"), OnClickSuperStarBtn);
                m_buttonInfoMiddle.InitUIView(SystemTips.GetTipsContent("StarShowSignUpInfo_NewStarBtnName"), OnClickNewStarBtn);
                m_buttonInfoBottom.InitUIView(SystemTips.GetTipsContent("StarShowSignUpInfo_FriendBtnName"), OnClickFriendBtn);
                // Opens the first view of the tab through the same path as a click; the handlers
                // ignore the null button argument.
                OnClickSuperStarBtn(null);
                break;
            case EStarShowTagType.Interaction:
                m_buttonInfoTop.InitUIView(SystemTips.GetTipsContent("StarShowSignUpInfo_PraiseBtnName"), OnClickPraiseBtn);
                m_buttonInfoMiddle.InitUIView(SystemTips.GetTipsContent("StarShowSignUpInfo_FlowerBtnName"), OnClickFlowerBtn);
                m_buttonInfoBottom.InitUIView(SystemTips.GetTipsContent("StarShowSignUpInfo_TouchBtnName"), OnClickTouchBtn);
                OnClickPraiseBtn(null);
                break;
        }
    }

    /// <summary>
    /// Hides the control first, then shows it again only when a model has finished loading its
    /// animations; otherwise isShow is ignored and the control stays hidden.
    /// </summary>
    public void CloseStarShowPraiseFlowerCtrl(bool isShow)
    {
        if (StarShowPraiseFlowerCtrl != null)
        {
            StarShowPraiseFlowerCtrl.IsShowThisObject(false);
            if (IsNeedShowPraiseFlowerCtrl)
            {
                StarShowPraiseFlowerCtrl.IsShowThisObject(isShow);
            }
        }
    }

    /// <summary>
    /// Undoes InitUIView: hides the open view, releases the model position, clears shared sign-up
    /// data and the praise/flower control, destroys the model, tells guide listeners to close the
    /// item bag picker, and deactivates the panel. DONT_REQUIRE_LISTENER keeps the broadcast from
    /// failing when no one listens.
    /// </summary>
    public void CloseCurrentWindow()
    {
        LastOpenView = null;
        mHasInit = false;
        ObjectPositionData.UnRegistModelPosition(mRegisPos);
        StarShowSignInfoData.ClearData();
        if (StarShowPraiseFlowerCtrl)
        {
            StarShowPraiseFlowerCtrl.ClearData();
            StarShowPraiseFlowerCtrl.IsShowThisObject(false);
        }
        IsNeedShowPraiseFlowerCtrl = false;
        if (mStarShowSwitch != null)
        {
            mStarShowSwitch.gameObject.SetActive(false);
        }
        HideUIView();
        Messenger.Broadcast("STARSHOWGUIDE_CLOSEITEMBAGPICK", MessengerMode.DONT_REQUIRE_LISTENER);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Reuses the idol button path, so whether a new request is sent still depends on the
    /// six-second limit in CanOpenView.
    /// </summary>
    public void ReqRefreshIdolInfo()
    {
        OnClickMyIdol(null);
    }

    public void ReqRefreshFanInfo()
    {
        OnClickMyFun(null);
    }

    /// <summary>
    /// A guide step change removes the shown model and its praise/flower control and tips.
    /// </summary>
    public void UpdateGuideData()
    {
        HidePraiseFlower();
    }

    #endregion

    #region TopMenu Check

    private void HideUIView()
    {
        DestoryPlayer();
    }

    public void RequestViewInfoCard(uint roleId)
    {
        MainLogic.RequestViewInfocard(roleId);
    }

    /// <summary>
    /// Only opens an info card for a model of another player; the main player's own model is
    /// skipped.
    /// </summary>
    private void OnClickInfoCard()
    {
        if (mPlayer != null && mPlayer.RoleAttr != null && mPlayer.RoleAttr.RoleID != CommonLogicData.MainPlayerID)
        {
            RequestViewInfoCard(mPlayer.RoleAttr.RoleID);
        }
    }

    /// <summary>
    /// 我要参赛
    /// </summary>
    /// <param name="btn"></param>
    private void OnClickJoinInfo(GameObject btn)
    {
        if (mStarShowJoinInfo == null)
        {
            Debug.LogError("StarShowJoinInfo is null");
            return;
        }

        // CanOpenView returns true when this view's data is stale or was never requested, so the
        // server is asked and the view opens from OnGetSignUpInfoRes; otherwise the join view
        // opens at once from cached data.
        if (CanOpenView(EStarShowSignUpViewType.SignUpView))
        {
            StarShowMsgSender.SendSignUpMsg();
        }
        else
        {
            LastOpenView = mStarShowJoinInfo.InitUIView(this);
        }
    }

    /// <summary>
    /// 我偶像列表
    /// </summary>
    /// <param name="btn"></param>
    private void OnClickMyIdol(GameObject btn)
    {
        // Clicking this button completes the guide step that points at it, but only while the
        // guide is on the idol stage.
        if (StarShowSignInfoData.IsTargetGuideBigStep(EStarShowSignUpGuideBigStep.PlayIdol) && mStarShowSignUpMgr != null)
        {
            mStarShowSignUpMgr.FinishiGuide(EStarShowSignUpGuideStep.ThreePointMyIdolBtn);
        }
        if (mStarShowIdolInfo == null)
        {
            Debug.LogError("StarShowIdolInfo is null");
            return;
        }

        if (CanOpenView(EStarShowSignUpViewType.IdolView))
        {
            // The reply reaches OnGetIdolsRes, which opens the idol view once mIsInitIdolData is
            // set.
            StarShowSignInfoData.SendGetIdolsMsg();
        }
        else
        {
            LastOpenView = mStarShowIdolInfo.InitUIView(this);
            ShowSignUpGuide();
        }
    }
    /// <summary>
    /// 我粉丝列表
    /// </summary>
    /// <param name="btn"></param>
    private void OnClickMyFun(GameObject btn)
    {
        if (mStarShowFunInfo == null)
        {
            Debug.LogError("StarShowFunInfo is null");
            return;
        }

        if (CanOpenView(EStarShowSignUpViewType.FunsView))
        {
            StarShowSignInfoData.SendGetFunsMsg();
        }
        else
        {
            LastOpenView = mStarShowFunInfo.InitUIView(this);
            ShowSignUpGuide();
        }
    }

    /// <summary>
    /// 推荐好友
    /// </summary>
    /// <param name="btn"></param>
    private void OnClickFriendBtn(GameObject btn)
    {
        // The three suggestion buttons share one view; the suggestion type passed as a byte in the
        // list picks which list it shows, the same byte the server reply carries in
        // OnGetSuggestIdolRes.
        if (CanOpenView(EStarShowSignUpViewType.SuggestFriendView))
        {
            StarShowSignInfoData.SendGetSuggestIdolMsg(EStarShowSuggestType.EStarShowSuggestType_Friend);
        }
        else
        {
            List<object> list = new List<object>();
            list.Add(this);
            list.Add((byte)EStarShowSuggestType.EStarShowSuggestType_Friend);
            LastOpenView = mStarShowSuperStar.InitUIView(list);
        }
    }
    /// <summary>
    /// 超级明星
    /// </summary>
    /// <param name="btn"></param>
    private void OnClickSuperStarBtn(GameObject btn)
    {
        if (CanOpenView(EStarShowSignUpViewType.SuggextSuperStarView))
        {
            StarShowSignInfoData.SendGetSuggestIdolMsg(EStarShowSuggestType.EStarShowSuggestType_SuperStar);
        }
        else
        {
            List<object> list = new List<object>();
            list.Add(this);
            list.Add((byte)EStarShowSuggestType.EStarShowSuggestType_SuperStar);
            LastOpenView = mStarShowSuperStar.InitUIView(list);
        }
    }
    /// <summary>
    /// 新星推荐
    /// </summary>
    /// <param name="btn"></param>
    private void OnClickNewStarBtn(GameObject btn)
    {
        if (CanOpenView(EStarShowSignUpViewType.SuggestNewStarView))
        {
            StarShowSignInfoData.SendGetSuggestIdolMsg(EStarShowSuggestType.EStarShowSuggestType_NewStar);
        }
        else
        {
            List<object> list = new List<object>();
            list.Add(this);
            list.Add((byte)EStarShowSuggestType.EStarShowSuggestType_NewStar);
            LastOpenView = mStarShowSuperStar.InitUIView(list);
        }
    }
    /// <summary>
    /// 点赞
    /// </summary>
    /// <param name="btn"></param>
    private void OnClickPraiseBtn(GameObject btn)
    {
        // Interaction views need no server request here: the view opens at once with the
        // controller and the interaction type packed into the list.
        List<object> list = new List<object>();
        list.Add(this);
        list.Add(EStarShowInteractionType.Praised);
        LastOpenView = mStarShowInteractionInfo.InitUIView(list);
    }
    /// <summary>
    /// 送花
    /// </summary>
    /// <param name="btn"></param>
    private void OnClickFlowerBtn(GameObject btn)
    {
        List<object> list = new List<object>();
        list.Add(this);
        list.Add(EStarShowInteractionType.Flowers);
        LastOpenView = mStarShowInteractionInfo.InitUIView(list);
    }
    /// <summary>
    /// 触碰
    /// </summary>
    /// <param name="btn"></param>
    private void OnClickTouchBtn(GameObject btn)
    {
        List<object> list = new List<object>();
        list.Add(this);
        list.Add(EStarShowInteractionType.Touch);
        LastOpenView = mStarShowInteractionInfo.InitUIView(list);
    }

    /// <summary>
    /// Records the local time of the latest data for a view; CanOpenView compares against it to
    /// suppress repeat requests within six seconds.
    /// </summary>
    private void UpdateCachedRequestTime(EStarShowSignUpViewType viewType)
    {
        if (m_LastRequestDataTime.ContainsKey(viewType))
        {
            m_LastRequestDataTime[viewType] = System.DateTime.Now;
        }
        else
        {
            m_LastRequestDataTime.Add(viewType, System.DateTime.Now);
        }
    }

    #endregion

    #region Net Msg process

    /// <summary>
    /// A successful cloth save is followed by a sign-up request, whose reply opens the join view in
    /// OnGetSignUpInfoRes.
    /// </summary>
    private void OnSaveClothRes(GameMsgBase msg)
    {
        GameMsg_S2C_StarShow_SaveClothRes retMsg = msg as GameMsg_S2C_StarShow_SaveClothRes;
        if (retMsg != null)
        {
            if (retMsg.m_nSaveClothRes == StarShowSaveClothRes.Success)
            {
                StarShowMsgSender.SendSignUpMsg();
            }
        }
    }

    private void OnGetSignUpInfoRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_GetSignUpInfoRes ret = Msg as GameMsg_S2C_StarShow_GetSignUpInfoRes;
        if (ret != null)
        {
            // The time stored here is keyed to IdolView.
            UpdateCachedRequestTime(EStarShowSignUpViewType.IdolView);
            LastOpenView = mStarShowJoinInfo.InitUIView(this);
        }
    }

    private void OnGetIdolsRes(GameMsgBase msg)
    {
        // The first reply after the sign-up tab opens only marks the idol data as loaded; later
        // replies open the idol view, show the guide and start the six-second refresh-button
        // countdown.
        if (mIsInitIdolData)
        {
            UpdateCachedRequestTime(EStarShowSignUpViewType.IdolView);
            LastOpenView = mStarShowIdolInfo.InitUIView(this);
            ShowSignUpGuide();
            mElapseTime = 6f;
            mIsShowRefreshBtn = true;
            // The refresh button stays hidden until Update's countdown runs out.
            LastOpenView.IsShowRefreShBtn = false;
        }
        else
        {
            mIsInitIdolData = true;
        }
    }

    void OnDeleteIdolRes(GameMsgBase msg)
    {
        GameMsg_S2C_StarShow_DeleteIdolRes ret = msg as GameMsg_S2C_StarShow_DeleteIdolRes;
        if (ret != null)
        {
            // A result of 0 means the idol was removed: the list is refreshed, the model is
            // destroyed if it was that idol, and the control and tips are hidden. A tip keyed by
            // the result code is shown in every case, success included.
            if (ret.m_nResult == 0)
            {
                mStarShowIdolInfo.RefreshList();
                DestroyPlayerByID(ret.m_nIdolRoleID);
                if (StarShowPraiseFlowerCtrl)
                {
                    StarShowPraiseFlowerCtrl.ClearData();
                    StarShowPraiseFlowerCtrl.IsShowThisObject(false);
                }
                if(mOfflineTips != null)
                {
                    mOfflineTips.SetActive(false);
                }
            }
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_DeleteIdolError_" + ret.m_nResult));
        }
    }

    /// <summary>
    /// Only destroys the model when it belongs to the given role, so deleting an idol that is not
    /// on screen leaves the shown model alone.
    /// </summary>
    private void DestroyPlayerByID(uint roleID)
    {
        if (mPlayer != null && mPlayer.RoleAttr != null && mPlayer.RoleAttr.RoleID == roleID)
        {
            DestoryPlayer();
        }
    }
    void OnGetSuggestIdolRes(GameMsgBase msg)
    {
        GameMsg_S2C_StarShow_GetSuggestIdolRes ret = msg as GameMsg_S2C_StarShow_GetSuggestIdolRes;
        if (ret != null)
        {
            // Friend and new-star replies stamp their own views; any other suggestion type is
            // stamped as the super star view.
            if (ret.m_nSuggestType == (byte)EStarShowSuggestType.EStarShowSuggestType_Friend)
            {
                UpdateCachedRequestTime(EStarShowSignUpViewType.SuggestFriendView);
            }
            else if (ret.m_nSuggestType == (byte)EStarShowSuggestType.EStarShowSuggestType_NewStar)
            {
                UpdateCachedRequestTime(EStarShowSignUpViewType.SuggestNewStarView);
            }
            else
            {
                UpdateCachedRequestTime(EStarShowSignUpViewType.SuggextSuperStarView);
            }

            List<object> list = new List<object>();
            list.Add(this);
            list.Add(ret.m_nSuggestType);
            LastOpenView = mStarShowSuperStar.InitUIView(list);
        }
    }

    /// <summary>
    /// The fan view opens and the countdown starts even when the message is not a fans reply; only
    /// the request time depends on it.
    /// </summary>
    void OnGetFunsRes(GameMsgBase msg)
    {
        GameMsg_S2C_StarShow_GetFunsRes ret = msg as GameMsg_S2C_StarShow_GetFunsRes;
        if (ret != null)
        {
            UpdateCachedRequestTime(EStarShowSignUpViewType.FunsView);
        }
        LastOpenView = mStarShowFunInfo.InitUIView(this);
        ShowSignUpGuide();
        mElapseTime = 6f;
        mIsShowRefreshBtn = true;
        LastOpenView.IsShowRefreShBtn = false;
    }

    /// <summary>
    /// Support replies refresh whichever view is open at that moment.
    /// </summary>
    void OnSupportRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_SupportRes ret = Msg as GameMsg_S2C_StarShow_SupportRes;
        if (ret != null)
        {
            mLastOpenView.RefreshData();
        }
    }

    private void OnUnlockActionRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_UnlockActionRes ret = Msg as GameMsg_S2C_StarShow_UnlockActionRes;
        if (ret != null)
        {
            // A toast keyed by the result code is shown whatever the result; the interaction view
            // is refreshed only on success.
            string str = SystemTips.GetTipsContent("StarShowUnlockActionResult_Txt_" + ret.m_nResult);
            DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(str);
            if (ret.Result == 0)
            {
                mStarShowInteractionInfo.RefreshUIView();
            }
        }
    }

    /// <summary>
    /// Popularity info arriving reopens the bonus UI of the join view so it shows the new data.
    /// </summary>
    void OnGetPopularityInfoRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_GetPopularityInfosRes ret = Msg as GameMsg_S2C_StarShow_GetPopularityInfosRes;
        if (ret != null)
        {
            mStarShowJoinInfo.OpenBounsUI();
        }
    }

    void OnGetPopularityRewardsRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_GetPopularityRewardsRes ret = Msg as GameMsg_S2C_StarShow_GetPopularityRewardsRes;
        // Only a successful claim (result 0) refreshes the bonus UI and shows the reward window;
        // money types are added only when their amount is positive, while items are always passed
        // on.
        if (ret != null && ret.m_nResult == 0)
        {
            mStarShowJoinInfo.OpenBounsUI();
            //获得了奖励
            StarShowPopularityInfo starshowRewardInfo = StarShowSignInfoData.GetPopularityData(ret.m_nPopularityID);
            if (starshowRewardInfo != null)
            {
                RewardWndParam param = new RewardWndParam();
                param.m_type = RewardWndType.StarShowPopularityReward;
                if (starshowRewardInfo.m_nReward.m_nMoney > 0)
                {
                    param.AddMoney(Money_Type.GoldCoin, (uint)starshowRewardInfo.m_nReward.m_nMoney);
                }
                if (starshowRewardInfo.m_nReward.m_nBindMoney > 0)
                {
                    param.AddMoney(Money_Type.MBbind, (uint)starshowRewardInfo.m_nReward.m_nBindMoney);
                }
                param.SetReward(starshowRewardInfo.m_nReward.m_ListRewardItems);
                UIMgr.ShowUISync(UIFlag.ui_reward, param);
            }
        }
    }

    #endregion

    #region Model

    /// <summary>
    /// Shows the model in the main player's role details with the given clothes, then runs the
    /// caller's follow-up coroutine once the clothes are on.
    /// </summary>
    public void ShowInteractionPlayer(StarShowSignInfo starShowSignInfo, CallbackReturn<IEnumerator> onFinishShowCloth)
    {
        DestoryPlayer();
        BriefAttr info = new BriefAttr();
        PlayerAttr attr = CommonLogic.GetMainPlayerAttr();
        if (attr != null)
        {
            info.m_nRoleID = attr.RoleID;
            info.m_strRoleName = attr.RoleName;
            info.m_bIsBoy = attr.IsBoy;
            info.m_nSkinColor = attr.SkinColor;
        }
        ShowPlayerSync(starShowSignInfo.m_ClothList, info, onFinishShowCloth);
        if(mOfflineTips != null)
        {
            mOfflineTips.SetActive(false);
        }
    }

    /// <summary>
    /// Steps the cloth-loading iterator by hand, one frame per step, then runs the follow-up the
    /// same way; values yielded by the inner iterators are discarded, so each inner step only costs
    /// one frame.
    /// </summary>
    public IEnumerator ShowPlayer(StarShowClothGroupWithBriefAttr clothGroupWithAttr)
    {
        CallbackReturn<IEnumerator> onFinishShowCloths = clothGroupWithAttr.OnFinishShowCloth;
        IEnumerator itor = ShowCloths(clothGroupWithAttr);
        while (itor.MoveNext())
            yield return null;
        if (onFinishShowCloths != null)
        {
            itor = onFinishShowCloths();

            while (itor.MoveNext())
                yield return null;
        }
    }

    /// <summary>
    /// Follow-up after clothes load: attaches the praise/flower control to the shown model and
    /// guide camera, loads that role's action animations for the current view, and only then marks
    /// the control as allowed to show. Role ID 0 skips all of it.
    /// </summary>
    private IEnumerator OnFinishShowCloth()
    {
        IEnumerator itor = null;
        if (mPlayer != null && mPlayer.RoleAttr.RoleID != 0)
        {
            List<StarShowActionInfo> ownActionList = StarShowSignInfoData.GetOwnActionListAtCurrentView(mPlayer.RoleAttr.RoleID);
            if (StarShowPraiseFlowerCtrl != null)
            {
                StarShowPraiseFlowerCtrl.IsShowThisObject(true);
                StarShowPraiseFlowerCtrl.AttachGuideCamera(mGuideCamera);
                StarShowPraiseFlowerCtrl.SetRoleID(mPlayer.RoleAttr.RoleID, EArrawPivot.Right);
                StarShowPraiseFlowerCtrl.SetShowPlayer(mPlayer, mPlayerScrutinzieControl.gameObject);

                itor = StarShowPraiseFlowerCtrl.LoadAnimations(ownActionList);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                if (mPlayer.RoleAttr.RoleID != 0)
                {
                    IsNeedShowPraiseFlowerCtrl = true;
                }
            }
        }
    }

    /// <summary>
    /// Stops any model load in progress and clears the previous model and control before choosing
    /// one of three outcomes: online with clothes loads the model; online without clothes shows the
    /// not-signed-up tip; offline shows the offline tip.
    /// </summary>
    public void ShowPlayer(List<ClothGroupItemInfo> clothList, BriefAttr attr, bool isOnline)
    {
        if (m_ShowPlayerAsynCor != null)
        {
            m_ShowPlayerAsynCor.StopCoroutine();
        }
        if (StarShowPraiseFlowerCtrl != null)
        {
            StarShowPraiseFlowerCtrl.ClearData();
            StarShowPraiseFlowerCtrl.IsShowThisObject(false);
        }
        DestoryPlayer();

        bool showTips = false;
        if (isOnline)
        {
            if (clothList == null || clothList.Count == 0)
            {
                showTips = true;
                if (mOffLineTipsLabel != null)
                {
                    mOffLineTipsLabel.text = SystemTips.GetTipsContent("InfoCard_StarShowNotSignUp_Txt");
                }
            }
            else
            {
                ShowPlayerSync(clothList, attr, OnFinishShowCloth);
            }
        }
        else
        {
            showTips = true;
            mOffLineTipsLabel.text = SystemTips.GetTipsContent("InfoCard_StarShowOffline_Txt");
        }

        if(mOfflineTips != null)
        {
            mOfflineTips.SetActive(showTips);
        }
    }

    /// <summary>
    /// One helper is created on first use and reused, so stopping it in DestoryPlayer cancels
    /// whichever model load is running.
    /// </summary>
    CoroutineHelper<StarShowClothGroupWithBriefAttr> m_ShowPlayerAsynCor;

    /// <summary>
    /// Bundles the clothes, role details and follow-up into one argument for the ShowPlayer
    /// coroutine and starts it on the shared main coroutine runner.
    /// </summary>
    void ShowPlayerSync(List<ClothGroupItemInfo> clothList, BriefAttr attr, CallbackReturn<IEnumerator> onFinishShowCloth)
    {
        StarShowClothGroupWithBriefAttr clothGroupWithAttr = new StarShowClothGroupWithBriefAttr(clothList, attr, onFinishShowCloth);
        if (m_ShowPlayerAsynCor == null)
        {
            m_ShowPlayerAsynCor = new CoroutineHelper<StarShowClothGroupWithBriefAttr>(MainCoroutine.mainCoroutine, ShowPlayer);
        }
        m_ShowPlayerAsynCor.StartCoroutine(clothGroupWithAttr, true);
    }


    //for my idol list
    public void ShowPlayer(StarShowSignInfo starShowSignInfo)
    {
        BriefAttr info = new BriefAttr();
        PlayerAttr attr = CommonLogic.GetMainPlayerAttr();
        if (attr != null)
        {
            info.m_strRoleName = attr.RoleName;
            info.m_bIsBoy = attr.IsBoy;
            info.m_nSkinColor = attr.SkinColor;
        }
        ShowPlayer(starShowSignInfo.m_ClothList, info, true);
    }

    /// <summary>
    /// Adds each clip to the model one after another, showing the loading indicator meanwhile;
    /// clips are skipped when no model or role style exists.
    /// </summary>
    public IEnumerator LoadAni(List<string> clipList)
    {
        if (mLoading != null)
        {
            mLoading.SetActive(true);
        }
        if (mPlayer != null && mPlayer.RoleStyle != null)
        {
            IEnumerator itor = null;
            for (int i = 0; i < clipList.Count; i++)
            {
                itor = mPlayer.RoleStyle.AddSingleAnimation(clipList[i]);
                while (itor.MoveNext())
                    yield return null;
            }
        }
        mLoading.SetActive(false);
    }
    /// <summary>
    /// Does nothing while the same animation is already playing, so repeated taps do not restart
    /// it; the effect is spawned before the clip is checked, and a missing clip only logs an error.
    /// </summary>
    public void PlayAni(ActionInfo actionInfo)
    {
        if (mPlayer != null && !mPlayer.RoleStyle.OwnerAni.IsPlaying(actionInfo.ActionAnimationName))
        {
            EffectSpawn.Instance.Spawn(actionInfo.m_strEffectName, mPlayer.transform, mPlayer.m_CurrentPlayerLayer);
            if (mPlayer.RoleStyle.OwnerAni.GetClip(actionInfo.ActionAnimationName))
            {
                mPlayer.RoleStyle.OwnerAni.CrossFade(actionInfo.ActionAnimationName);
            }
            else
            {
                Debug.LogError("The Animation :" + actionInfo.ActionAnimationName + "is not exit!");
            }
        }
    }

    public void PlayVoice(string VoiceUrl)
    {
        PSpeechLogic.PlaySpeech(VoiceUrl);
    }

    /// <summary>
    /// Stops speech playback and then resumes the media player.
    /// </summary>
    public void StopVoice()
    {
        PSpeechLogic.StopSpeech();
        MediaPlayerMgr.Resume();
    }

    /// <summary>
    /// Cancels the running model load first so ShowCloths cannot keep dressing, or recreate, a
    /// model that is being removed; the field is cleared before destruction so nothing reads a
    /// destroyed player through it.
    /// </summary>
    void DestoryPlayer()
    {
        if (m_ShowPlayerAsynCor != null)
        {
            m_ShowPlayerAsynCor.StopCoroutine();
        }
        if (mPlayer != null)
        {
            PlayerBase player = mPlayer;
            mPlayer = null;
            player.DestroyPlayerImmediate();
        }

        if (mLoading != null)
        {
            mLoading.SetActive(false);
        }
    }

    /// <summary>
    /// 隐藏选手界面相关表现
    /// </summary>
    private void HidePraiseFlower()
    {
        DestoryPlayer();
        if (StarShowPraiseFlowerCtrl != null)
        {
            StarShowPraiseFlowerCtrl.ClearData();
            StarShowPraiseFlowerCtrl.IsShowThisObject(false);
        }
        if (mOfflineTips != null)
        {
            mOfflineTips.SetActive(false);
        }
        IsNeedShowPraiseFlowerCtrl = false;
    }

    /// <summary>
    /// Creates the model only if none exists, builds its physics, moves it to the registered
    /// position, puts on each cloth in list order, and creates its UI camera the first time. A null
    /// cloth list leaves the model undressed.
    /// </summary>
    IEnumerator ShowCloths(StarShowClothGroupWithBriefAttr clothGroupWithAttr)
    {
        mLoading.SetActive(true);
        IEnumerator itor = null;
        if (mPlayer == null)
        {
            mPlayer = PlayerManager.CreateLogic(clothGroupWithAttr.BriefAttr, true);
        }
        if (mPlayer != null)
        {
            itor = mPlayer.CreatePhysics(false, PhysicsType.Player);
            while (itor.MoveNext())
                yield return null;
            mPlayer.cachedTransform.position = mRegisPos;

            List<ClothGroupItemInfo> clothList = clothGroupWithAttr.ClothGroupList;
            if (clothList != null)
            {
                ClothGroupItemInfo clothInfo = null;
                for (int i = 0; i < clothList.Count; i++)
                {
                    clothInfo = clothList[i];
                    itor = LoadBodyPartAsync(mPlayer, clothInfo);
                    while (itor.MoveNext())
                        yield return null;
                }
            }
            if (mPlayer.UIRoleCamera == null && mPlayerShow != null)
                mPlayerShow.CreateUIPlayer(mPlayer, new CameraLevel(CameraLevel.UIPlayer));

            mLoading.SetActive(false);
            yield return null;
        }
    }

    /// <summary>
    /// Waits until the body exists, then resolves the item; items unknown to ItemDataMgr are
    /// skipped. Leg or body pieces first remove a suit, and a suit first removes leg and body, so
    /// the two outfit styles never overlap.
    /// </summary>
    IEnumerator LoadBodyPartAsync(PlayerBase player, ClothGroupItemInfo clothInfo)
    {
        if (player != null && clothInfo != null)
        {
            while (!player.BodyCreated)
                yield return null;

            uint id = clothInfo.m_nItemID;
            CItemInfo itemInfo = ItemDataMgr.GetByID(id);
            if (itemInfo != null)
            {
                ItemCloth_Type clothType = (ItemCloth_Type)itemInfo.GetClothPos();
                IEnumerator itor = null;
                if (clothType == ItemCloth_Type.ItemCloth_Type_Leg
                    || clothType == ItemCloth_Type.ItemCloth_Type_Body)
                {
                    itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Suit);
                    while (itor.MoveNext())
                        yield return null;
                }

                if (clothType == ItemCloth_Type.ItemCloth_Type_Suit)
                {
                    itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Leg);
                    while (itor.MoveNext())
                        yield return null;
                    itor = player.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Body);
                    while (itor.MoveNext())
                        yield return null;
                }

                // The cloth asset name is the item's atlas name with ".clh" appended.
                itor = player.LoadBodyPartAsync(itemInfo.m_nType, clothType, itemInfo.m_strAtlas + ".clh", itemInfo.ExcludeItems);
                while (itor.MoveNext())
                    yield return null;

                itor = player.LoadClothEffect(itemInfo.m_nClothEffect, clothType, itemInfo.m_ClothColor);
                while (itor.MoveNext())
                    yield return null;
            }
        }
    }
    #endregion

    #region 发送请求到报名界面
    /// <summary>
    /// Returns true when a request should be sent: never requested before, or six or more seconds
    /// since the last reply. Example: idol data stamped at 10:00:00 and a click at 10:00:04 gives 4
    /// seconds, under 6, so false and the view opens from cached data. It also hides the model and
    /// syncs the view type first, whatever it returns.
    /// </summary>
    private bool CanOpenView(EStarShowSignUpViewType showViewType)
    {
        HidePraiseFlower();
        StarShowSignInfoData.SyncViewType(showViewType);
        if (m_LastRequestDataTime.ContainsKey(showViewType))
        {
            if ((System.DateTime.Now - m_LastRequestDataTime[showViewType]).TotalSeconds < 6)
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    #region 超休引导相关
    /// <summary>
    /// Shows the current guide step only while the sign-up guide is running and on its idol stage.
    /// </summary>
    private void ShowSignUpGuide()
    {
        if (StarShowSignInfoData.SignUpIsGuiding() && StarShowSignInfoData.IsTargetGuideBigStep(EStarShowSignUpGuideBigStep.PlayIdol) && mStarShowSignUpMgr != null)
        {
            mStarShowSignUpMgr.ShowCurrentGuide();
        }
    }
    #endregion
}

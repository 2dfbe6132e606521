/*
 * Drives the star show window: each tab type maps to a table panel and a handler, only the tabs
 * named in the opening parameter are shown, and making a tab current switches the panels, tab
 * highlights, help buttons, scene and guide manager together. Start builds the two lookup
 * dictionaries and registers the network processors once. OnShowWnd and OnRefreshWnd both run
 * _InitWnd, which refreshes the red-dot tips, starts any newbie or sign-up guide, restores a tab
 * and restarts the help-loading coroutine that sets ReadyShow when it finishes. Picking the Agent
 * tab sends a request, and the agent and headline responses then call SwitchTab. OnHideWnd stops
 * the loading, releases the helps and clears the current tab, so the next show opens the
 * parameter's first tab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;

public class StarShowCtrl : UIMenuWnd
{
    [SerializeField]
    private StarShowTabItem[] m_Tabs = null;
    [SerializeField]
    private UIGrid m_GridTab = null;
    [SerializeField]
    private StarShowTableBase[] m_Tables = null;
    [SerializeField]
    private GameObject[] m_HideOnInit = null;
    [SerializeField]
    private GameObject m_GoBg = null;
    [SerializeField]
    private StarShowGuideMgr m_StarShowGuideMgr = null;
    [SerializeField]
    private StarShowHelpBtn[] m_HelpBtn = null;
    [SerializeField]
    private Glob_HelpCtrl m_HelpCtrl = null;
    [SerializeField]
    private Transform m_CloseStarShowDock = null;
    [SerializeField]
    private StarShowSignUpGuideMgr mStarShowSignUpGuideMgr = null;

    /// <summary>
    /// Maps each tab type to its table panel, filled by BuildTableDic from m_Tables.
    /// </summary>
    private Dictionary<StarShowTabType, StarShowTableBase> m_TableDic = null;
    /// <summary>
    /// Handlers that OnCheckTab runs; the Agent entry sends a request, so the Agent table appears
    /// only once the response arrives.
    /// </summary>
    private Dictionary<StarShowTabType, Callback> m_TableHandleDic = null;
    /// <summary>
    /// The tab currently shown; None means no table is open, so OnCheckTab accepts any requested
    /// type.
    /// </summary>
    private StarShowTabType m_CurTabType = StarShowTabType.None;
    private StarShowParam m_Param = null;
    private StarShowScene m_SceneCtrl = null;
    /// <summary>
    /// The running help-load coroutine, kept so that a second init or a hide can stop it; LoadHelps
    /// clears it when it completes.
    /// </summary>
    private Coroutine m_LoadHelpsCor = null;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_starshow; }
    }

    /// <summary>
    /// The dictionaries and network processors are set up once here, while the messenger listeners
    /// are added in OnShowWnd and removed in OnHideWnd on every show.
    /// </summary>
    void Start()
    {
        BuildTableDic();
        RegistTableHandle();

        RegistMsg();
    }

    public override void OnShowWnd(WndData wndData)
    {
        // The scene controller is optional; when the current scene has no StarShowScene component,
        // SwitchTab skips the scene step.
        SceneBehaviourBase currentScene = CommonLogicData.CurrentSceneBehaviour;
        if (currentScene != null)
        {
            m_SceneCtrl = currentScene.GetComponent<StarShowScene>();
        }

        // When no ExData is passed, m_Param keeps the value from the previous show, and on a first
        // show it stays null, so _InitWnd sets up no tabs; a wrong ExData type also yields null
        // through the as cast.
        if (wndData != null && wndData.ExData != null)
        {
            m_Param = wndData.ExData as StarShowParam;
        }

        //加载本地日志
        StarShowSignInfoData.SerializeSignUpGuideData();

        _InitWnd();

        //注册事件
        Messenger.AddListener("NewGuide_ShowGuideArrow", OnHideGuideDialog);
        Messenger.AddListener("STARSHOWGUIDE_CLOSEITEMBAGPICK",ShowGuide);
    }

    void _InitWnd()
    {
        RefreshTips();

        // 新手指引
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.AddHideGuideDialogListener();
            if (StarShowData.IsGuiding())
            {
                m_StarShowGuideMgr.BuildeDic();
                m_StarShowGuideMgr.ShowCurGuide();
            }
        }
        //注册报名功能指引
        ShowSignUpFunctionGuide();

        // Example: if Moment is current and the window is refreshed, Moment is opened again; after
        // OnHideWnd has reset the current tab to None, FirstShowType is used. The current tab is
        // reset to None after being read so that OnCheckTab's already-current check does not skip
        // the restore.
        if (m_Param != null)
        {
            StarShowTabType firstShowType
                = m_CurTabType == StarShowTabType.None ? m_Param.FirstShowType : m_CurTabType;
            HideAll();
            m_CurTabType = StarShowTabType.None;

            InitTab(m_Param.AllTypes, firstShowType);

            if (m_GoBg != null)
            {
                // The background is hidden when the 3D scene is shown behind the window.
                m_GoBg.SetActive(!(m_Param.m_IsShowScene));
            }
        }

        // Stopping the previous load first keeps two coroutines from stepping
        // StarShowData.LoadHelps at the same time when the window is refreshed.
        if (m_LoadHelpsCor != null)
        {
            StopCoroutine(m_LoadHelpsCor);
        }
        m_LoadHelpsCor = StartCoroutine(LoadHelps());
    }

    public override void OnHideWnd()
    {
        // 释放
        if (m_LoadHelpsCor != null)
        {
            StopCoroutine(m_LoadHelpsCor);
            m_LoadHelpsCor = null;
        }
        ReleaseHelps();
        // Cleared so the next show opens the parameter's FirstShowType rather than the last tab
        // viewed.
        m_CurTabType = StarShowTabType.None;

        //反注册事件
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", OnHideGuideDialog);
        Messenger.RemoveListener("STARSHOWGUIDE_CLOSEITEMBAGPICK", ShowGuide);

        base.OnHideWnd();

        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.RemoveHideGuideDialogListener();
        }
    }

    public override void OnRefreshWnd()
    {
        _InitWnd();
    }

    /// <summary>
    /// Does nothing for the tab already shown, for any type without a handler such as None, and
    /// before Start has built the handler dictionary.
    /// </summary>
    public void OnCheckTab(StarShowTabType tabType)
    {
        if (m_CurTabType != tabType && m_TableHandleDic != null
            && m_TableHandleDic.ContainsKey(tabType))
        {
            m_TableHandleDic[tabType]();
        }
    }

    // 设置红点
    public void RefreshTabTips(StarShowTabType tabType, bool isShow)
    {
        // Sets or clears the red dot on every tab item whose type matches; the network handlers
        // call this after each response.
        StarShowTabItem tabItem = null;

        for (int i = 0; i < m_Tabs.Length; i++)
        {
            tabItem = m_Tabs[i];
            if (tabItem != null)
            {
                if (tabItem.TabType == tabType)
                {
                    tabItem.SetTips(isShow);
                }
            }
        }
    }
    
    /// <summary>
    /// Completes the sign-up guide step that fits the player's state: the sign-info step once
    /// signed up, otherwise the sign-up step, each only while the guide is at the matching big
    /// step.
    /// </summary>
    public void ShowSignUpGuide()
    {
        if (mStarShowSignUpGuideMgr != null)
        {
            if (StarShowSignInfoData.SignUpIsGuiding())
            {
                if (StarShowData.HasSignUp)
                {
                    if ( StarShowSignInfoData.IsTargetGuideBigStep( EStarShowSignUpGuideBigStep.CheckInfo ) )
                    {
                        mStarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.PointSignInfo);
                    }
                }
                else
                {
                    if (StarShowSignInfoData.IsTargetGuideBigStep(EStarShowSignUpGuideBigStep.SignUp))
                    {
                        mStarShowSignUpGuideMgr.FinishiGuide(EStarShowSignUpGuideStep.SignUp);
                    }
                }
            }
        }
        else
        {
            Debug.LogError("mStarShowSignUpGuideMgr is null");
        }
    }

    /// <summary>
    /// Runs from _InitWnd on every show; during the PlayIdol big step the guide dictionary is
    /// built, but the current guide is not shown here.
    /// </summary>
    private void ShowSignUpFunctionGuide()
    {
        if (StarShowSignInfoData.SignUpIsGuiding())
        {
            mStarShowSignUpGuideMgr.BuildGuideDic();
            if ( StarShowSignInfoData.IsTargetGuideBigStep( EStarShowSignUpGuideBigStep.PlayIdol ) == false )
            {
                mStarShowSignUpGuideMgr.ShowCurrentGuide();
            }
        }
    }

    // 初始化Tab
    private void BuildTableDic()
    {
        if (m_Tables != null)
        {
            StarShowTableBase table = null;

            m_TableDic = new Dictionary<StarShowTabType, StarShowTableBase>();
            for (int i = 0; i < m_Tables.Length; i++)
            {
                table = m_Tables[i];
                if (table != null)
                {
                    // Keyed by each table's own TabType; Dictionary.Add throws if two tables share
                    // a type.
                    m_TableDic.Add(table.TabType, table);
                }
            }
        }
    }

    private void HideAll()
    {
        if (m_HideOnInit != null)
        {
            GameObject go = null;
            for (int i = 0; i < m_HideOnInit.Length; i++)
            {
                go = m_HideOnInit[i];
                if (go != null)
                {
                    go.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Only these four types have handlers, so OnCheckTab ignores every other type.
    /// </summary>
    private void RegistTableHandle()
    {
        m_TableHandleDic = new Dictionary<StarShowTabType, Callback>();

        m_TableHandleDic.Add(StarShowTabType.Headline, OnCheckHeadLine);
        // Sends a request; OnGetAgentInfoRes then switches to the Agent tab and passes the
        // response message as the table data.
        m_TableHandleDic.Add(StarShowTabType.Agent, StarShowMsgSender.SendAgentMsg);
        m_TableHandleDic.Add(StarShowTabType.Announce, OnCheckAnnounce);
        m_TableHandleDic.Add(StarShowTabType.Moment, OnCheckMoment);
    }

    void OnCheckAnnounce()
    {
        SwitchTab(StarShowTabType.Announce, null);
    }

    void OnCheckHeadLine()
    {
        SwitchTab(StarShowTabType.Headline, null);
    }

    void OnCheckMoment()
    {
        // The Moment table gets the friend info list as its OnShow data, while the other tabs get
        // null.
        SwitchTab(StarShowTabType.Moment, StarShowData.GetFriendInfoList());
    }

    /// <summary>
    /// Activates only the tab items whose type is in showTypeArr, repositions the grid so the
    /// visible tabs close up, then opens initType through OnCheckTab; showTypeArr must not be null,
    /// because the List constructor throws on null.
    /// </summary>
    void InitTab(StarShowTabType[] showTypeArr, StarShowTabType initType)
    {
        List<StarShowTabType> typeList = new List<StarShowTabType>(showTypeArr);

        if (m_Tabs != null)
        {
            StarShowTabItem tabItem = null;
            for (int i = 0; i < m_Tabs.Length; i++)
            {
                tabItem = m_Tabs[i];
                if (tabItem != null)
                {
                    tabItem.gameObject.SetActive(typeList.Contains(tabItem.TabType));
                }
            }

            if (m_GridTab != null)
            {
                m_GridTab.Reposition();
            }
        }

        OnCheckTab(initType);
    }

    void SwitchTab(StarShowTabType tabType, System.Object data)
    {
        if (m_SceneCtrl != null)
        {
            m_SceneCtrl.SwitchTab(tabType);
        }

        if (m_Tabs != null)
        {
            StarShowTabItem tabItem = null;
            for (int i = 0; i < m_Tabs.Length; i++)
            {
                tabItem = m_Tabs[i];
                if (tabItem != null)
                {
                    tabItem.SetState(tabType == tabItem.TabType);
                }
            }
        }

        if (m_TableDic != null)
        {
            StarShowTableBase table = null;

            // The old table gets OnHide and is deactivated before the new one is activated and
            // given its data. When a response switches to the tab already shown, for example a
            // headline response while Headline is open, the same table is hidden and then shown
            // again with the new data.
            if (m_TableDic.ContainsKey(m_CurTabType))
            {
                table = m_TableDic[m_CurTabType];
                if (table != null)
                {
                    table.OnHide();
                    table.gameObject.SetActive(false);
                }
            }

            if (m_TableDic.ContainsKey(tabType))
            {
                table = m_TableDic[tabType];
                if (table != null)
                {
                    table.gameObject.SetActive(true);
                    table.OnShow(data);
                }
            }
        }

        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.SwitchTab(tabType);
        }

        RefreshHelpBtn(tabType);

        // Assigned last because the table step above reads the old value to find the table to
        // hide.
        m_CurTabType = tabType;
    }

    /// <summary>
    /// Hides every help button, then shows the last one whose type matches; if none matches, no
    /// help button is visible.
    /// </summary>
    void RefreshHelpBtn(StarShowTabType tabType)
    {
        if (m_HelpBtn != null)
        {
            StarShowHelpBtn helpBtn = null;
            StarShowHelpBtn showHelpBtn = null;

            for (int i = 0; i < m_HelpBtn.Length; i++)
            {
                helpBtn = m_HelpBtn[i];
                if (helpBtn != null)
                {
                    helpBtn.IsShow = false;

                    if (helpBtn.TabType == tabType)
                    {
                        showHelpBtn = helpBtn;
                    }
                }
            }

            if (showHelpBtn != null)
            {
                showHelpBtn.IsShow = true;
            }
        }
    }

    /// <summary>
    /// The Announce dot follows CanAward, the Moment dot follows HasInvited or CanReceive, and
    /// every other tab's dot is cleared; RefreshAnnTips and RefreshMomentTips apply the same rules
    /// after each message.
    /// </summary>
    void RefreshTips()
    {
        StarShowTabItem tabItem = null;
        StarShowTabType tabType = StarShowTabType.None;

        for (int i = 0; i < m_Tabs.Length; i++)
        {
            tabItem = m_Tabs[i];
            if (tabItem != null)
            {
                tabType = tabItem.TabType;

                if (tabType == StarShowTabType.Announce)
                {
                    tabItem.SetTips(StarShowData.CanAward);
                }
                else if (tabType == StarShowTabType.Moment)
                {
                    tabItem.SetTips(StarShowData.HasInvited || StarShowData.CanReceive);
                }
                else
                {
                    tabItem.SetTips(false);
                }
            }
        }
    }

    /// <summary>
    /// When the scene is shown, closing goes through QuitStarShow instead of closing this UI
    /// directly; without m_Param the click does nothing.
    /// </summary>
    void OnClickClose()
    {
        if (m_Param != null)
        {
            if (m_Param.m_IsShowScene)
            {
                StarShowData.QuitStarShow(m_Param);
            }
            else
            {
                UIMgr.CloseUI(this);
            }
        }
    }

    public void OnClickHelp()
    {
        if (m_HelpCtrl != null)
        {
            // The help text is looked up for the tab that is current at the moment of the click.
            m_HelpCtrl.SetHelp(null, StarShowData.GetHelpString(m_CurTabType));
            m_HelpCtrl.Show();
        }
    }

    /// <summary>
    /// A serialized pair that links a tab type to its help GameObject; IsShow can only be set, and
    /// setting it activates or deactivates that object.
    /// </summary>
    [System.Serializable]
    class StarShowHelpBtn
    {
        [SerializeField]
        private StarShowTabType m_TabType = StarShowTabType.None;
        [SerializeField]
        private GameObject m_GoHelp = null;

        public StarShowTabType TabType
        {
            get { return m_TabType; }
        }

        public bool IsShow
        {
            set
            {
                if (m_GoHelp != null)
                {
                    m_GoHelp.SetActive(value);
                }
            }
        }
    }

    #region Regist

    /// <summary>
    /// Several response types share one handler: most only refresh the red dots, while the agent
    /// and headline responses switch tabs.
    /// </summary>
    private void RegistMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetAgentInfoRes, OnGetAgentInfoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetHeadlineInfoRes, OnGetHeadlineInfoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetMyAnnouncementRes, RefreshAnnTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_QuickFinishRes, RefreshAnnTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetAnnRewardsRes, RefreshAnnTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_InviteRefusedRes, RefreshMomentTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ReceiveRes, RefreshMomentTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ReceiveAllRes, RefreshMomentTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_InviteAcceptedRes, RefreshMomentTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_UpdateFriendData, RefreshMomentTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_InviteRefusedRes, RefreshMomentTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncRefresh, RefreshMomentTips);
    }

    private void RefreshAnnTips(GameMsgBase Msg)
    {
        RefreshTabTips(StarShowTabType.Announce, StarShowData.CanAward);
    }

    private void RefreshMomentTips(GameMsgBase Msg)
    {
        RefreshTabTips(StarShowTabType.Moment, StarShowData.HasInvited || StarShowData.CanReceive);
    }

    private void OnGetHeadlineInfoRes(GameMsgBase Msg)
    {
        SwitchTab(StarShowTabType.Headline, null);
    }

    private void OnGetAgentInfoRes(GameMsgBase Msg)
    {
        SwitchTab(StarShowTabType.Agent, Msg);
    }

    /// <summary>
    /// Advances StarShowData.LoadHelps one step per frame, ignoring the value it yields, then sets
    /// ReadyShow and clears its own handle so a later stop does not target a finished coroutine.
    /// </summary>
    IEnumerator LoadHelps()
    {
        IEnumerator itor = StarShowData.LoadHelps();
        while (itor.MoveNext())
            yield return null;

        ReadyShow = true;

        m_LoadHelpsCor = null;
    }

    void ReleaseHelps()
    {
        StarShowData.ReleaseHelps();
    }

    /// <summary>
    /// Answers the guide-arrow message; the dialog guide continues only when StarShowSignInfoData
    /// reports that the "StarShowCtrl" key is next.
    /// </summary>
    void OnHideGuideDialog()
    {
        if (mStarShowSignUpGuideMgr != null)
        {
            if( StarShowSignInfoData.IsGuideToNext( "StarShowCtrl" ) )
            {
                mStarShowSignUpGuideMgr.DialogGuideContinue();
            }
        }
    }

    /// <summary>
    /// Shows the current sign-up guide step again after the item bag pick closes.
    /// </summary>
    void ShowGuide()
    {
        if (mStarShowSignUpGuideMgr != null)
            mStarShowSignUpGuideMgr.ShowCurrentGuide();
    }
    #endregion
}

/*
 * Runs a tabbed window with four pages: pushed functions, daily quests, side quests and activity
 * quests. Clicking a tab shows that page's panel, fills its OverlappedGrid, clears the cached item
 * data of the page shown before it, and records the new page in m_CurPageType. The network
 * handlers registered in Start do one of three things: refresh the current grid or its button
 * states, open other windows, or pass medal info to callbacks kept in MedalCallBackDic. The
 * red-dot sprites follow change events from PushFuncData and QuestData; InitUI registers these
 * events and OnHideWnd removes them. Clicking a tab while the new-player guide is at the Mishu or
 * TheGuideEnds stage moves the guide forward.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.MiShu;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Logic.MiShu;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.MagicArray;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Common.Messengers;
/// <summary>
/// The window passes itself to every RefreshGrid call. As an IUpdatePageHandler it receives page
/// changes through OnUpdatePage, which stores the page in m_CurPage so the page can be restored
/// after a rebuild.
/// </summary>
public class MiShuUI_Control : UIMenuWnd,IUpdatePageHandler
{
    #region Field

    [SerializeField]
    private GameObject m_PushFuncObj;
    [SerializeField]
    private GameObject m_DailyQuestObj;
    [SerializeField]
    private GameObject m_SideQuestObj;
    [SerializeField]
    private GameObject m_ActivityQuestObj;

    [SerializeField]
    private OverlappedGrid m_PushFuncOverlapped;
    [SerializeField]
    private OverlappedGrid m_DailyQusetOverlapped;
    [SerializeField]
    private OverlappedGrid m_SideQuestOverlapped;
    [SerializeField]
    private OverlappedGrid m_ActivityQuestOverlapped;

    [SerializeField]
    private ActivenessUI_Controller m_ActivenessCtrl;

    [SerializeField]
    private UICheckboxExtern m_PushFuncExtern;
    [SerializeField]
    private UICheckboxExtern m_DailyQuestExtern;
    [SerializeField]
    private UICheckboxExtern m_SideQuestExtren;
    [SerializeField]
    private UICheckboxExtern m_ActivityQuestExtren;

    [SerializeField]
	private NewGuideMgr	m_NewGuideMgr;
    [SerializeField]
    private PopListPanel m_branchSelector;

    [SerializeField]
    private GameObject m_DailyPointSprite;
    [SerializeField]
    private GameObject m_SidePointSprite;
    [SerializeField]
    private GameObject m_ActivityPointSprite;
    [SerializeField]
    private GameObject m_PushPointSprite;

    [SerializeField]
    private Transform m_TL;
    [SerializeField]
    private Transform m_BR;

    /// <summary>
    /// This is the page currently shown, and None means no page. Each tab handler compares against
    /// it and rebuilds only when switching to a different page. ClearDataByType reads it to know
    /// which grid's cached items to clear.
    /// </summary>
    private MiShuType m_CurPageType;
    /// <summary>
    /// RequestGetReward stores this value, and OnGetQuestRewardResult shows it on success. It
    /// starts with nulls and 0, so a success that arrives before any request shows these empty
    /// parameters.
    /// </summary>
    private RewardWithVipWndParam m_CurParam = new RewardWithVipWndParam(null, null, 0);
	/// <summary>
	/// This is the last page index reported through OnUpdatePage. Refresh handlers copy it into a
	/// local before RefreshGrid, so the page restored with ShowPage is the one from before the
	/// rebuild.
	/// </summary>
	private int m_CurPage = 0;
    /// <summary>
    /// Medal callbacks are keyed by medal ID. Other code fills this through MedalCallBackDic,
    /// OnRefreshMedal calls the entries that match, and ClearData empties it when the window hides.
    /// </summary>
    private Dictionary<int, Callback<MedalInfo>> m_MedalCallBackDic = new Dictionary<int, Callback<MedalInfo>>();

    #endregion

    #region Property

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_mishu;
        }
    }

    public Transform TL
    {
        get
        {
            return m_TL;
        }
    }

    public Transform BR
    {
        get
        {
            return m_BR;
        }
    }

    /// <summary>
    /// This returns the dictionary itself, not a copy, so callers add and remove callbacks on the
    /// same instance that OnRefreshMedal reads.
    /// </summary>
    public Dictionary<int, Callback<MedalInfo>> MedalCallBackDic
    {
        get
        {
            return m_MedalCallBackDic;
        }
    }

    #endregion

    #region Public Method

    /// <summary>
    /// Showing and refreshing both rebuild the window through InitUI before the base class runs, so
    /// a refresh resets the page selection just as a first show does.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        InitUI();
        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd()
    {
        InitUI();
        base.OnRefreshWnd();
    }

    /// <summary>
    /// This removes the three handlers that InitUI registered. RefreshQuestPoint is registered on
    /// two sources, so it must be removed from both. ClearData then drops the medal callbacks and
    /// the current page's cached item data.
    /// </summary>
    public override void OnHideWnd()
    {
        PushFuncData.UnRegisterOnNewPush(RefreshPushPoint);
        QuestData.UnRegisterOnChangeReward(RefreshQuestPoint);
        PushFuncData.UnRegisterOnNewPush(RefreshQuestPoint);
        ClearData();
        base.OnHideWnd();
    }

    /// <summary>
    /// The reward parameters are stored before the request is sent so the result handler can show
    /// them. Only one is kept, so a second request before a result replaces the first.
    /// </summary>
    public void RequestGetReward(ushort nCurMissionID, RewardWithVipWndParam curReward)
    {
        m_CurParam = curReward;
        GameMsg_C2S_GetReward msg = new GameMsg_C2S_GetReward()
        {
            m_nQuestID = nCurMissionID
        };

        NetworkMgr.SendMsg(msg);
    }

    public void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// When the object enables, enable callbacks on the New Guide manager.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
		if (m_NewGuideMgr != null)
		{
			m_NewGuideMgr.AddHideGuideDialogListener();
		}

        // These messenger listeners are active only while the object is enabled. OnDisable removes
        // the same two string keys, so the strings must match exactly in both places.
        Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuide);
        Messenger.AddListener("NewGudie_FullScreenClickEvent", FullScreenBlockEvent);
	}

    /// <summary>
    /// When the object disables, remove callbacks on the New Guide manager.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();

        if (m_NewGuideMgr != null)
        {
            m_NewGuideMgr.RemoveHideGuideDialogListener();
        }

        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuide);
        Messenger.RemoveListener("NewGudie_FullScreenClickEvent", FullScreenBlockEvent);
    }
    #endregion

    #region Msg Method
    private void Start()
    {
        // These processors are registered once in Start, not on each enable like the Messenger
        // listeners. Both the success and the failure of the music-info change close this window.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PushNewFunction, RefreshPushFuncItems);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptQuestResult, OnUpdateQuestItem);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuestStateChanged, OnUpdateQuestItem);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PushNewQuest, OnUpdateQuestItem);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetQuestRewardResult, OnGetQuestRewardResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCatTreasureInfoSuc, OpenCatTreasureUI);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncMagicArrayConfig, OnSyncMagicArrayConfig);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetQuestStateRes, OnRefreshBtnState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnRefreshMedal);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMusicInfoSuc, OnCloseThisUI);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeMusicInfoFail, OnCloseThisUI);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GuideStepRes, OnGetGuideStep);
    }

    #endregion

    #region Private Method

    /// <summary>
    /// The reset works in this order: reset the branch selector, register the red-dot handlers,
    /// hide every panel, clear the previous page's items, then set the page to None. Setting None
    /// makes whichever tab handler is chosen next treat its page as new and build it.
    /// </summary>
    private void InitUI()
    {
        // Only the NORMAL type uses the branch selector. This puts the selector on the None kind
        // and reloads its option list.
        SetTaskCurIndex(EQuestType.NORMAL, EKindType.None);

        PushFuncData.RegisterOnNewPush(RefreshPushPoint);
        QuestData.RegisterOnChangeReward(RefreshQuestPoint);
        PushFuncData.RegisterOnNewPush(RefreshQuestPoint);
        SetGameObjActive(false, false, false, false);
        ClearDataByType(m_CurPageType);
        m_CurPageType = MiShuType.None;

        // The starting tab depends on the guide. At the unfinished Mishu stage it opens daily
        // quests, at TheGuideEnds it opens pushed functions, and in every other case it opens
        // activity quests.
        if (!NewGuideData.m_GuideStepComplete
            && NewGuideData.m_NewGuideStep == NewGuideStep.Mishu)
        {
            // Because InitUI calls this during the Mishu stage, opening the window at that point
            // completes guide step 5 at once.
            OnClickDailyQuest();
        }
        else if (!NewGuideData.m_GuideStepComplete
            && NewGuideData.m_NewGuideStep == NewGuideStep.TheGuideEnds)
        {
            OnClickPushFunc();
        }
        else
        {
            OnClickActivityQuest();
        }

        ShowNewGuide();
        // The red dots are refreshed directly here because the registered events fire only on
        // later changes.
        RefreshQuestPoint();
        RefreshPushPoint();
    }

    private void SetGameObjActive(bool openPushFunc, bool openDaily, bool sideQuest, bool openActivity)
    {
        UIUtils.SetActive(m_PushFuncObj, openPushFunc);
        UIUtils.SetActive(m_DailyQuestObj, openDaily);
        UIUtils.SetActive(m_SideQuestObj, sideQuest);
        UIUtils.SetActive(m_ActivityQuestObj, openActivity);
    }

    private void RefreshPushPoint()
    {
        UIUtils.SetActive(m_PushPointSprite, PushFuncData.HasNewPush);
    }

    #region Quest
    /// <summary>
    /// Each tab's dot shows when there is a new push of that kind or at least one reward waiting.
    /// For example, with DailyRewardCount at 2 and no new daily push, the daily dot still shows.
    /// </summary>
    private void RefreshQuestPoint()
    {
        var show = QuestData.HasNewDailyPush || QuestData.DailyRewardCount > 0;
        UIUtils.SetActive(m_DailyPointSprite, show);

        show = QuestData.HasNewSidePush || QuestData.SideRewardCount > 0;
        UIUtils.SetActive(m_SidePointSprite, show);

        show = QuestData.HasNewActivityPush || QuestData.ActivityRewardCount > 0;
        UIUtils.SetActive(m_ActivityPointSprite, show);
    }

    /// <summary>
    /// The selector calls this when the player picks a different kind. The side grid is rebuilt
    /// from the selector's current index, read through GetCurTaskListBySelector, and the index
    /// argument is not used.
    /// </summary>
    private void OnChangeBranchTaskType(object index)
    {
        m_SideQuestOverlapped.RefreshGrid(GetCurTaskListBySelector(EQuestType.NORMAL), this,this);
    }

    /// <summary>
    /// This sends the activeness request and blocks on MSG_S2C_GetActivenessDataRes, whose reply is
    /// handled outside this class.
    /// </summary>
    private void RequestActiveness()
    {
        GameMsg_C2S_GetActivenessData request = new GameMsg_C2S_GetActivenessData();

        NetworkMgr.SendMsg(request);

        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetActivenessDataRes);
    }
    #endregion 

    #region BtnEvent

    /// <summary>
    /// When switching, the new grid is filled before the old page's cached items are cleared, and
    /// only then is the new type recorded. Clicking the tab that is already current skips the
    /// rebuild but still checks the tab, runs the guide steps and clears the push flag.
    /// </summary>
    private void OnClickPushFunc()
    {
        if (m_CurPageType != MiShuType.PushFunc)
        {
            SetGameObjActive(true, false, false, false);
            RefreshPushFuncGrid();
            ClearDataByType(m_CurPageType);
            m_CurPageType = MiShuType.PushFunc;
        }

        if (m_PushFuncExtern != null)
        {
            m_PushFuncExtern.CheckedInstantly = true;
        }

        // At the Mishu stage this tab completes step 9; at TheGuideEnds it completes step 1. Each
        // check runs against the guide data as it is after the earlier step.
        if (IsNotCompleteMiShu())
        {
            FinishGuideStep(NewGuideStep.Mishu, 9);
            ShowNewGuide();
        }

        if (IsNotCompleteEndGuide())
        {
            FinishGuideStep(NewGuideStep.TheGuideEnds, 1);
            ShowNewGuide();
        }

        PushFuncData.HasNewPush = false;
    }

    private void OnClickDailyQuest()
    {
        // Activeness is requested on every click, even when the daily page is already shown. The
        // activeness controller is initialized only when switching to this page.
        RequestActiveness();

        if (m_CurPageType != MiShuType.DailyQuset)
        {
            SetGameObjActive(false, true, false, false);
            RefreshDailyGrid();

            if (m_ActivenessCtrl != null)
            {
                m_ActivenessCtrl.InitActivenessUI();
            }

            ClearDataByType(m_CurPageType);
            m_CurPageType = MiShuType.DailyQuset;
        }

        if (m_DailyQuestExtern != null)
        {
            m_DailyQuestExtern.CheckedInstantly = true;
        }

        // At the Mishu stage, opening daily quests completes guide step 5.
        if (IsNotCompleteMiShu())
        {
            FinishGuideStep(NewGuideStep.Mishu, 5);
            ShowNewGuide();
        }

        QuestData.HasNewDailyPush = false;
    }

    private void OnClickSideQuest()
    {
        if (m_CurPageType != MiShuType.SideQuest)
        {
            SetGameObjActive(false, false, true, false);
            RefreshSideGrid();

            ClearDataByType(m_CurPageType);
            m_CurPageType = MiShuType.SideQuest;
        }

        if (m_SideQuestExtren != null)
        {
            m_SideQuestExtren.CheckedInstantly = true;
        }

        // At the Mishu stage, opening side quests completes guide step 7.
        if (IsNotCompleteMiShu())
        {
            FinishGuideStep(NewGuideStep.Mishu, 7);
            ShowNewGuide();
        }

        QuestData.HasNewSidePush = false;
    }

    /// <summary>
    /// Activity quests are not part of any guide step. They only switch the page and clear the
    /// activity push flag.
    /// </summary>
    private void OnClickActivityQuest()
    {
        if (m_CurPageType != MiShuType.ActivityQuest)
        {
            SetGameObjActive(false, false, false, true);
            RefreshActivityGrid();

            ClearDataByType(m_CurPageType);
            m_CurPageType = MiShuType.ActivityQuest;
        }

        if (m_ActivityQuestExtren != null)
        {
            m_ActivityQuestExtren.CheckedInstantly = true;
        }

        QuestData.HasNewActivityPush = false;
    }
    #endregion

    #region  Handler

    #region PushFunc
    private void RefreshPushFuncGrid()
    {
        if (null != m_PushFuncOverlapped && PushFuncData.CurFuncList != null)
        {
            m_PushFuncOverlapped.RefreshGrid(PushFuncData.CurFuncList, this,this);
        }
    }

    /// <summary>
    /// A pushed new function rebuilds the grid only while the push panel is visible. The page saved
    /// beforehand is restored, so the player stays on the same page.
    /// </summary>
    private void RefreshPushFuncItems(GameMsgBase msgBase)
    {
        if (m_PushFuncObj.activeSelf && null != m_PushFuncOverlapped)
        {
            int curPage = m_CurPage;
            m_PushFuncOverlapped.RefreshGrid(PushFuncData.CurFuncList, this, this);
            m_PushFuncOverlapped.ShowPage(curPage);
        }
    }

    /// <summary>
    /// While the TheGuideEnds stage is unfinished, a guide-step reply rebuilds the push grid even
    /// if another panel is shown. The page is not restored.
    /// </summary>
    private void OnGetGuideStep(GameMsgBase Msg)
    {
        if (!NewGuideData.m_GuideStepComplete
            && NewGuideData.m_NewGuideStep == NewGuideStep.TheGuideEnds)
        {
            if (null != m_PushFuncOverlapped && PushFuncData.CurFuncList != null)
            {
                m_PushFuncOverlapped.RefreshGrid(PushFuncData.CurFuncList, this, this);
            }
        }
    }

    #endregion

    #region  Quest

    private void OnUpdateQuestItem(GameMsgBase msgBase)
    {
        RefreshCurGridByPage();
    }

    private void OnGetQuestRewardResult(GameMsgBase msgBase)
    {
        GameMsg_S2C_GetQuestRewardResult msg = msgBase as GameMsg_S2C_GetQuestRewardResult;
        if (null != msg)
        {
            // A result of 0 is success: the current grid is refreshed and the reward window opens
            // with the parameters stored by RequestGetReward. Any other value shows an error tip.
            if (msg.m_nResult == 0)
            {
                RefreshCurGridByPage();
                UIMgr.ShowUISync(UIFlag.ui_rewardwithvip, m_CurParam);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Quest_HaveRewardError"), null);
            }
        }

        // Whatever the result, and even if the cast failed, the state of every known quest is
        // requested again. The window waits for GetQuestStateRes, which OnRefreshBtnState handles.
        List<ushort> questIDList = new List<ushort>();
        QuestData.GetQuests(ref questIDList);
        GameMsg_C2S_GetQuestState msg1 = new GameMsg_C2S_GetQuestState();
        msg1.m_QuestIDList.AddRange(questIDList);
        NetworkMgr.SendMsg(msg1);

        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetQuestStateRes);
    }

    private void OpenCatTreasureUI(GameMsgBase msg)
    {
        UIMgr.ShowUISync(UIFlag.ui_cattreasure, UIFlag.ui_mishu, null, UIFlag.ui_mishu);
    }

    private void OnSyncMagicArrayConfig(GameMsgBase msg)
    {
        // The magic-array window opens only when MagicArrayData reports it as open; otherwise a
        // tip is shown instead.
        if (MagicArrayData.IsOpen)
        {
            UIMgr.ShowUISync(UIFlag.ui_magicarray, UIFlag.ui_mishu, null, UIFlag.ui_mishu);
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("MagicArray_NotOpen"), null);
        }
    }

    #endregion

    #region Refresh Btn State

    /// <summary>
    /// This updates button states on the current page's existing items without rebuilding the list.
    /// With PushFunc or None as the current page, nothing happens.
    /// </summary>
    private void OnRefreshBtnState(GameMsgBase msg)
    {
        if (m_CurPageType == MiShuType.DailyQuset)
        {
            RefreshDailyItems();
        }
        else if (m_CurPageType == MiShuType.SideQuest)
        {
            RefreshSideItems();
        }
        else if (m_CurPageType == MiShuType.ActivityQuest)
        {
            RefreshActivityItems();
        }
    }
    #endregion

    #region Medal
    /// <summary>
    /// Each non-null medal info in the reply is passed to the callback registered for its ID, and
    /// IDs with no callback are skipped. An ID that appears twice in one reply calls its callback
    /// twice.
    /// </summary>
    private void OnRefreshMedal(GameMsgBase msg)
    {
        GameMsg_S2C_GetMedalInfo msgInfo = msg as GameMsg_S2C_GetMedalInfo;
        if (msgInfo != null)
        {
            int nMedalID = 0;
            MedalInfo info = null;
            for (int i = 0; i < msgInfo.m_listInfos.Count; i++)
            {
                info = msgInfo.m_listInfos[i];
                if (info == null)
                    continue;

                nMedalID = info.m_nID;
                if (m_MedalCallBackDic.ContainsKey(nMedalID))
                {
                    Callback<MedalInfo> callBack = m_MedalCallBackDic[nMedalID];
                    callBack(info);
                }
            }
        }
    }

    #endregion
    private void OnCloseThisUI(GameMsgBase msg)
    {
        OnClickClose();
    }

    #region Quest

    /// <summary>
    /// The selector index is converted through byte to EKindType. If that kind has no quests, the
    /// selector is reset to None and the None list is used instead. When the list is still null, an
    /// empty list is returned. For daily and activity quests the index is always 0, so (EKindType)0
    /// is looked up.
    /// </summary>
    private List<ushort> GetCurTaskListBySelector(EQuestType taskType)
    {
        int index = GetTaskCurIndex(taskType);

        List<ushort> questList = QuestData.GetQuestListByType(taskType, (EKindType)(byte)index);

        if (null == questList || questList.Count == 0)
        {
            SetTaskCurIndex(taskType, EKindType.None);
            questList = QuestData.GetQuestListByType(taskType, EKindType.None);
        }

        if (null == questList)
        {
            questList = new List<ushort>();
        }

        return questList;
    }

    private int GetTaskCurIndex(EQuestType taskType)
    {
        int e = 0;

        // This is 0 when the selector is not assigned or the type is not NORMAL.
        if (taskType == EQuestType.NORMAL && null != m_branchSelector)
        {
            e = m_branchSelector.CurIndex;
        }

        return e;
    }

    private void SetTaskCurIndex(EQuestType taskType, EKindType t)
    {
        if (taskType == EQuestType.NORMAL && null != m_branchSelector)
        {
            m_branchSelector.CurIndex = (byte)t;
            // The option list is reloaded every time the index is set, so the selector reflects
            // the current quest data.
            m_branchSelector.OptionDic = QuestData.GetTaskOptionsStrList(EQuestType.NORMAL);
        }
    }


    /// <summary>
    /// 只刷新当前类型任务
    /// </summary>
    private void RefreshCurGridByPage()
    {
        // The page is copied before RefreshGrid so the value from before the rebuild is restored.
        // Each branch acts only when its panel is active, its grid is assigned and QuestData holds
        // a list for that type.
        int curPage = m_CurPage;
		if (m_CurPageType == MiShuType.DailyQuset)
        {
            if (m_DailyQuestObj.activeSelf
               && null != m_DailyQusetOverlapped
               && QuestData.DailyQuestList != null)
            {
                m_DailyQusetOverlapped.RefreshGrid(GetCurTaskListBySelector(EQuestType.EVERYDAY), this,this);
                m_DailyQusetOverlapped.ShowPage(curPage);
            }
        }
        else if (m_CurPageType == MiShuType.SideQuest)
        {
            if (m_SideQuestObj.activeSelf
                && null != m_SideQuestOverlapped
                && QuestData.SideQuestList != null)
            {
                m_SideQuestOverlapped.RefreshGrid(GetCurTaskListBySelector(EQuestType.NORMAL), this,this);
                m_SideQuestOverlapped.ShowPage(curPage);
            }
        }
        else if (m_CurPageType == MiShuType.ActivityQuest)
        {
            if (m_ActivityQuestObj.activeSelf
                && null != m_ActivityQuestOverlapped
                && QuestData.ActivityQuestList != null)
            {
                m_ActivityQuestOverlapped.RefreshGrid(GetCurTaskListBySelector(EQuestType.ACTIVITY), this,this);
                m_ActivityQuestOverlapped.ShowPage(curPage);
            }
        }
    }


    /// <summary>
    /// The Grid methods rebuild the item list from quest data. The Items methods below keep the
    /// list and only call RefreshState on the items already shown.
    /// </summary>
    private void RefreshDailyGrid()
    {
        if (null != m_DailyQusetOverlapped && QuestData.DailyQuestList != null)
        {
            m_DailyQusetOverlapped.RefreshGrid(GetCurTaskListBySelector(EQuestType.EVERYDAY), this,this);
        }
    }

    private void RefreshDailyItems()
    {
        if (null != m_DailyQusetOverlapped)
        {
            m_DailyQusetOverlapped.RefreshState();
        }
    }

    private void RefreshSideGrid()
    {
        if (null != m_SideQuestOverlapped && QuestData.SideQuestList != null)
        {
            m_SideQuestOverlapped.RefreshGrid(GetCurTaskListBySelector(EQuestType.NORMAL), this,this);
        }
    }

    private void RefreshSideItems()
    {
        if (null != m_SideQuestOverlapped)
        {
            m_SideQuestOverlapped.RefreshState();
        }
    }

    private void RefreshActivityGrid()
    {
        if (null != m_ActivityQuestOverlapped && QuestData.ActivityQuestList != null)
        {
            m_ActivityQuestOverlapped.RefreshGrid(GetCurTaskListBySelector(EQuestType.ACTIVITY), this,this);
        }
    }

    private void RefreshActivityItems()
    {
        if (null != m_ActivityQuestOverlapped)
        {
            m_ActivityQuestOverlapped.RefreshState();
        }
    }

    #endregion

    #endregion

    #endregion

    #region Clear

    /// <summary>
    /// This drops all medal callbacks, then clears the current page's items and sets the page to
    /// None, so the next InitUI starts with no page selected.
    /// </summary>
    private void ClearData()
    {
        m_MedalCallBackDic.Clear();

        ClearDataByType(m_CurPageType);
        m_CurPageType = MiShuType.None;
    }

    /// <summary>
    /// 强制清空所有冗余item的缓冲数据
    /// </summary>
    private void ClearDataByType(MiShuType type)
    {
        // Leaving the daily page also clears the activeness controller. None and any other
        // unlisted type clear nothing.
        switch (type)
        {
            case MiShuType.PushFunc:
                ClearPushFuncData();
                break;
            case MiShuType.DailyQuset:
                ClearDailyItemData();

                if (m_ActivenessCtrl != null)
                {
                    m_ActivenessCtrl.ClearActiveness();
                }

                break;
            case MiShuType.SideQuest:
                ClearSideItemData();
                break;
            case MiShuType.ActivityQuest:
                ClearActivityItemData();
                break;
            default:
                break;
        }
    }

    private void ClearPushFuncData()
    {
        PushFuncItem item = null;
        // Every object in the grid's item cache is visited, not just the ones visible. Entries
        // without a PushFuncItem component are skipped.
        if (null != m_PushFuncOverlapped && null != m_PushFuncOverlapped.Unit && null != m_PushFuncOverlapped.Unit.ItemMgr)
        {
            var cache = m_PushFuncOverlapped.Unit.ItemMgr.ItemCache;

            if (null != cache)
            {
                for (int i = 0; i < cache.ItemList.Count; i++)
                {
                    item = cache.ItemList[i].GetComponent<PushFuncItem>();

                    if (null != item)
                    {
                        item.ClearData();
                    }
                }
            }
        }
    }

    private void ClearDailyItemData()
    {
        DailyQuestItem item = null;
        if (null != m_DailyQusetOverlapped && null != m_DailyQusetOverlapped.Unit && null != m_DailyQusetOverlapped.Unit.ItemMgr)
        {
            var cache = m_DailyQusetOverlapped.Unit.ItemMgr.ItemCache;

            if (null != cache)
            {
                for (int i = 0; i < cache.ItemList.Count; i++)
                {
                    item = cache.ItemList[i].GetComponent<DailyQuestItem>();

                    if (null != item)
                    {
                        item.ClearItemData();
                    }
                }
            }
        }
    }

    private void ClearSideItemData()
    {
        // Side and activity grids use the DailyQuestItem component too, so all three quest lists
        // clear their items the same way.
        DailyQuestItem item = null;
        if (null != m_SideQuestOverlapped && null != m_SideQuestOverlapped.Unit && null != m_SideQuestOverlapped.Unit.ItemMgr)
        {
            var cache = m_SideQuestOverlapped.Unit.ItemMgr.ItemCache;

            if (null != cache)
            {
                for (int i = 0; i < cache.ItemList.Count; i++)
                {
                    item = cache.ItemList[i].GetComponent<DailyQuestItem>();

                    if (null != item)
                    {
                        item.ClearItemData();
                    }
                }
            }
        }
    }

    private void ClearActivityItemData()
    {
        DailyQuestItem item = null;
        if (null != m_ActivityQuestOverlapped && null != m_ActivityQuestOverlapped.Unit && null != m_ActivityQuestOverlapped.Unit.ItemMgr)
        {
            var cache = m_ActivityQuestOverlapped.Unit.ItemMgr.ItemCache;

            if (null != cache)
            {
                for (int i = 0; i < cache.ItemList.Count; i++)
                {
                    item = cache.ItemList[i].GetComponent<DailyQuestItem>();

                    if (null != item)
                    {
                        item.ClearItemData();
                    }
                }
            }
        }
    }

    #endregion

    #region NGUI New Guide
    private void FullScreenBlockEvent()
    {
        // This acts only at the unfinished TheGuideEnds stage with the current step at 3. It
        // finishes step 3, shows the next guide prompt and detaches the shared guide arrow.
        if (IsNotCompleteEndGuide()
        && NewGuideData.m_CurrentStep == 3)
        {
            FinishGuideStep(NewGuideStep.TheGuideEnds, 3);
            ShowNewGuide();

            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    public void ShowNewGuide()
    {
        // The prompt is shown only while either the Mishu or the TheGuideEnds stage is unfinished.
        if (IsNotCompleteMiShu() ||
            IsNotCompleteEndGuide())
        {
            if (m_NewGuideMgr != null)
            {
                m_NewGuideMgr.ShowCurNewGuide();
            }
        }
    }

    public void FinishGuideStep(NewGuideStep guideType, byte step)
    {
        // This has the same gate, so a step for either stage is forwarded whenever one of the two
        // is unfinished. The callers check the specific stage before calling it.
        if (IsNotCompleteMiShu() ||
            IsNotCompleteEndGuide())
        {
            if (m_NewGuideMgr != null)
            {
                m_NewGuideMgr.FinishiGuide(guideType, step);
            }
        }
    }

    public bool IsNotCompleteMiShu()
    {
        if (!NewGuideData.m_GuideStepComplete
            && NewGuideData.m_NewGuideStep == NewGuideStep.Mishu)
        {
            return true;
        }

        return false;
    }

    public bool IsNotCompleteEndGuide()
    {
        if (!NewGuideData.m_GuideStepComplete
            && NewGuideData.m_NewGuideStep == NewGuideStep.TheGuideEnds)
        {
            return true;
        }

        return false;
    }
	#endregion 

	/// <summary>
	/// This stores the page the grid reports as current, which the refresh handlers later restore
	/// with ShowPage. The total page count is not kept.
	/// </summary>
	public void OnUpdatePage(int curPage, int totalPage)
	{
        m_CurPage = curPage;
	}
}

/*
 * Runs the fairyland window of a dance group. On show or refresh it hides every sub-panel, sets up
 * the scene's FairyOperation tower with the current and highest level and two callbacks, refreshes
 * the challenge count and reward markers, and starts the guide when the fairyland state is Start.
 * Most button handlers send requests through DanceGroupFairyData. The replies come back to server
 * message processors registered in Start, which turn on and fill the rank, stage, lobby and
 * storage panels. Shared state sits in static DanceGroupFairyData fields; the window itself keeps
 * only the last lobby unit and the rule panels it creates at runtime.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Loading;


public class DanceGroupFairyCtrl : UIMenuWnd
{
    #region Inspector
    [SerializeField]
    private TweenAlpha m_ReturnCurLevelTween = null;    // 返回当前关卡按钮

    [SerializeField]
    private UILabel m_LblChallengeCount = null;         // 挑战次数
    [SerializeField]
    private GameObject[] m_GoRewardTips = null;         // 红包奖励倒计时，上奖励红点

    [SerializeField]
    private DanceGroupFairyRank     m_FairyCurRank = null;              // 仙境榜
    [SerializeField]
    private DanceGroupFairyRank     m_FairyLastRank = null;             // 上期榜
    [SerializeField]
    private DanceGroupFairyStage    m_FairyStage = null;                // 每个关卡信息
    [SerializeField]
    private DanceGroupFairyLobby    m_FairyLobby = null;                // 排队界面
    [SerializeField]
    private DanceGroupFairyStorage  m_FairyStorage = null;              // 宝箱界面
    [SerializeField]
    private DanceGroupFairyInput    m_FairyInput = null;                // 输入框
    [SerializeField]
    private DanceGroupFairyGuide    m_Guide = null;               // 引导

    [SerializeField]
    private CreatePrefab        m_PrefabRankRule = null;        // 仙境榜规则
    [SerializeField]
    private CreatePrefab        m_PrefabStorageRule = null;     // 宝箱规则

    /// <summary>
    /// Set by RequestLobby so the parameterless overload and the refresh button reuse the same
    /// unit. OnGetFairyRoomListRes drops every reply while this is still null.
    /// </summary>
    private DanceGroupFairyLobbyUnit m_RequestRoomUnit = null;  // 请求列表的容器
    /// <summary>
    /// Created on the first ShowRankRule call. If creation fails it stays null and m_PrefabRankRule
    /// is cleared, so creation is never tried again.
    /// </summary>
    private Glob_RankCtrl m_FairyRankRule = null;               // 仙境排行榜规则
    /// <summary>
    /// Replaced by CreatePrefab on every OnShowWnd. HideOtherModule hides it when it exists.
    /// </summary>
    private Glob_RuleCtrl m_FairyStorageRule = null;            // 仙境宝箱规则
    #endregion

    #region Property
    public override UIFlag UIID
    {
        get { return UIFlag.ui_dancegroup_fairy; }
    }
    #endregion

    #region MonoBehaviour
    protected override void OnEnable ()
    {
        base.OnEnable();
        // Paired with the removal in OnDisable, so the NewGuide_ShowGuideArrow broadcast moves the
        // guide on only while this window is enabled.
        Messenger.AddListener("NewGuide_ShowGuideArrow", OnHideNewGuideDialog);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", OnHideNewGuideDialog);
    }

    #endregion

    #region UIMenuWnd
    private void CreatePrefab()
    {
        // This runs on every show, so each show requests a fresh storage-rule instance and
        // overwrites the reference; unlike the rank rule it is not created lazily.
        m_FairyStorageRule = m_PrefabStorageRule.CreateItemPrefab<Glob_RuleCtrl>();
    }
    
    public override void OnShowWnd(WndData wndData)
    {
        // The storage rule has to exist before _InitWnd so that HideOtherModule can hide it.
        CreatePrefab();

        _InitWnd();
        
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // Fairyland scene data in DanceGroupFairyData is cleared before the base class hides the
        // window.
        DanceGroupFairyData.ClearFairySceneData();
        
        base.OnHideWnd();
    }
    
    public override void OnRefreshWnd()
    {
        // Refresh repeats the whole init but does not recreate the storage rule panel as show
        // does.
        _InitWnd();
        
        base.OnRefreshWnd();
    }

    private void _InitWnd()
    {
        // Order matters: every panel is hidden first, then the scene and counters are set up, and
        // only then may the guide open on top.
        HideOtherModule();
        
        InitScene();
        ShowFairyMain();
        
        // The same Start-state gate is used by OnClickLevelItem and OnClickGuide.
        if (DanceGroupFairyData.m_FairyState == FairyState.Start)
        {
            ShowFairyGuide();
        }
    }
    #endregion

    #region MessageRegister
    void Start()
    {
        // These are registered in Start, which Unity calls once per component, not in OnEnable, so
        // they are not added again when the window is re-enabled.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_RANK, OnFairyRank);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_STORAGEBOX_INFO, OnFairyStorageCount);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_REWARD, OnFairyReward);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_CHAPTER_INFO, OnFairyLevelInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFairyLandRoomListResult, OnGetFairyRoomListRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLandChanllegeTimesNotify, OnFairyChanllegeNotify);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLandCurrentChapterNotify, OnFairyCurLevelNotify);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLandChapterScoreNotify, OnFairyCurScoreNotify);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FairyLandResetZero, OnFairyLandResetZero);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FairyLandBuyChanllengeTimes, OnFairyBugChallenge);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoomFail, OnCreateRoomFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterRoomFail, OnEnterRoomFail);

        // A kick-out and a successful exit both end in LeaveDanceGroupFairy once the player
        // confirms the tip box.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickedOutDanceGroup, OnGetBeKickOut);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExitDanceGroupResult, OnLeaveDanceGroup);
    }
    #endregion

    #region Public

    /// <summary>
    /// 用上次的容器重新请求队伍列表
    /// </summary>
    public void RequestLobby()
    {
        // This reuses whichever unit was passed last. Before any unit has been passed, the call
        // only logs an error.
        RequestLobby(m_RequestRoomUnit);
    }

    /// <summary>
    /// 显示队伍列表
    /// </summary>
    public void RequestLobby(DanceGroupFairyLobbyUnit roomUnit)
    {
        // A null unit logs an error and sends nothing, and the stored unit stays as it was.
        if(roomUnit != null)
        {
            m_RequestRoomUnit = roomUnit;

            // The page sent here is the one OnGetFairyRoomListRes later compares replies against.
            DanceGroupFairyData.SendLobbyMsg(m_RequestRoomUnit.RoomPage, m_RequestRoomUnit.RoomCount);
        }
        else
        {
            Debug.LogError("DanceGroupFairyCtrl.RequestLobby roomUnit can not be null");
        }
    }

    /// <summary>
    /// 等对应时机完成引导
    /// </summary>
    public void FinishGuide(FairyGuideStep fairyGuideStep)
    {
        // Calls for any other step are ignored, so click handlers can call this every time. For
        // example, OnClickStorage during the OpenLevel step does nothing to the guide.
        if (DanceGroupFairyData.m_CurGuideStep == fairyGuideStep )
        {
            if (fairyGuideStep == FairyGuideStep.OpenStorage)
            {
                // Only the OpenStorage step broadcasts a closing guide dialog before moving to the
                // next guide.
                Messenger<string, string>.Broadcast("NewGuide_ShowGuideDialog", "yd_npc_4", SystemTips.GetTipsContent("FairyGuide_DialogEnd"), MessengerMode.DONT_REQUIRE_LISTENER);
            }
            m_Guide.GoToNextGuide();
        }
    }

    /// <summary>
    /// 询问是否充值
    /// </summary>
    public void QueryWhetherNeedCharge()
    {
        string strMsg = SystemTips.GetTipsContent("Goods_AskForCharge");
        string strName = SystemTips.GetTipsContent("All_Recharge");
        // Choosing yes runs AskForCharge, and no action is given for no. OnClickAddCount passes
        // this method to BuyChallengeTimes as a callback.
        TipsBoxMgr.ShowYesNoTipsBox(strMsg, strName, AskForCharge, null);
    }
    #endregion

    #region Private

    /// <summary>
    /// 引导未完成时，显示引导
    /// </summary>
    private void ShowFairyGuide()
    {
        // Once the step is Finish the guide stays hidden. OnClickGuide calls ReGuide first so the
        // guide can be shown again.
        if (DanceGroupFairyData.m_CurGuideStep != FairyGuideStep.Finish)
        {
            m_Guide.ShowGuide();
        }
    }

    /// <summary>
    /// 显示各种功能模块
    /// </summary>
    private void ShowFairyMain()
    {
        RefreshChallengeCount();
        ShowRewardTips(DanceGroupFairyData.m_HasLastReward);
    }

    /// <summary>
    /// 上一个仙境没领，有红点提示
    /// </summary>
    private void ShowRewardTips(bool isShow)
    {
        GameObject goTips = null;
        // Every non-null marker gets the same state; an empty array changes nothing.
        for (int i = 0; i < m_GoRewardTips.Length; ++i)
        {
            goTips = m_GoRewardTips[i];
            if (goTips != null)
            {
                goTips.SetActive(isShow);
            }
        }
    }

    /// <summary>
    /// 显示/隐藏 返回按钮
    /// </summary>
    private void ShowReturnCurLevel(bool isShow)
    {
        if(m_ReturnCurLevelTween != null)
        {
            // The collider follows visibility, so a button that is fading out or hidden cannot be
            // clicked.
            Collider coll = m_ReturnCurLevelTween.collider;
            if (coll != null)
            {
                coll.enabled = isShow;
            }
            // The fade starts from the current alpha so a change in mid-fade carries on without a
            // jump. For example, hiding at alpha 0.4 fades from 0.4 to 0.
            m_ReturnCurLevelTween.from = m_ReturnCurLevelTween.alpha;
            m_ReturnCurLevelTween.to = isShow? 1: 0;
            m_ReturnCurLevelTween.Reset();
            m_ReturnCurLevelTween.Play(true);
        }
    }

    /// <summary>
    /// 隐藏所有
    /// </summary>
    private void HideOtherModule()
    {
        // These six panels are used without null checks. The two rule panels below are checked
        // because they are created at runtime and may not exist.
        m_FairyCurRank.gameObject.SetActive(false);
        m_FairyLastRank.gameObject.SetActive(false);
        m_FairyStage.gameObject.SetActive(false);
        m_FairyLobby.gameObject.SetActive(false);
        m_FairyStorage.gameObject.SetActive(false);
        m_FairyInput.gameObject.SetActive(false);

        if (m_FairyRankRule != null)
        {
            m_FairyRankRule.gameObject.SetActive(false);
        }

        if (m_FairyStorageRule != null)
        {
            m_FairyStorageRule.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 初始化场景
    /// </summary>
    private void InitScene()
    {
        // 塔楼根据当前排名来
        if (CSceneBehaviour.Current != null)
        {
            // FairyOperation is looked up on the current scene's root object each time; nothing
            // caches it.
            FairyOperation fairyOpt = CSceneBehaviour.Current.gameObject.GetComponent<FairyOperation>();
            if (fairyOpt != null)
            {
                // The current level is clamped to at least 1, so a stored level of 0 starts the
                // tower at 1. Level clicks route to OnClickLevelItem, and the tower controls the
                // return button through ShowReturnCurLevel.
                fairyOpt.Init(Mathf.Max(1, DanceGroupFairyData.m_nCurLevelId), DanceGroupFairyData.m_nMaxLevel, OnClickLevelItem, ShowReturnCurLevel);
            }
            else
            {
                Debug.LogError("DanceGroupFairyCtrl.InitScene. scence can not be null");
            }
        }
        else
        {
            Debug.LogError("DanceGroupFairyCtrl.InitScene. CSceneBehaviour.Current can not be null");
        }
    }

    /// <summary>
    /// Every NewGuide_ShowGuideArrow broadcast moves the guide one step on, whatever the current
    /// step is.
    /// </summary>
    private void OnHideNewGuideDialog()
    {
        // 隐藏对话框之后，去下一个引导
        m_Guide.GoToNextGuide();
    }

    /// <summary>
    /// show the rule of fairy rank
    /// </summary>
    private void ShowRankRule(string rule)
    {
        // Creation is lazy. After a failed attempt the prefab reference is nulled, so later calls
        // skip creation and show nothing.
        if (m_FairyRankRule == null && m_PrefabRankRule != null)
        {
            m_FairyRankRule = m_PrefabRankRule.CreateItemPrefab<Glob_RankCtrl>();

            // 创建失败
            if (m_FairyRankRule == null)
            {
                m_PrefabRankRule.ReleaseItem();
                Debug.LogError("DanceGroupFairyCtrl.ShowRankRule m_PrefabRankRule CreateItemPrefab fail");
                m_PrefabRankRule = null;
            }
        }

        if (m_FairyRankRule != null)
        {
            // The rule text arrives through the TryGetRankRule callback. The reward list is chosen
            // by the main player's sex type.
            m_FairyRankRule.Rule = rule;
            
            m_FairyRankRule.SpriteNamePatterns = CommonDef.GONGYONG_RANK_PATTERN;
            m_FairyRankRule.RankInfos = FairyMgr.GetRewardListBySex(CommonLogic.GetMainPlayerSexType());
            m_FairyRankRule.Show();
        }
    }

    /// <summary>
    /// 重置场景
    /// </summary>
    private void RefreshScene()
    {
        if (CSceneBehaviour.Current != null)
        {
            FairyOperation fairyOpt = CSceneBehaviour.Current.gameObject.GetComponent<FairyOperation>();
            if (fairyOpt != null)
            {
                // Unlike InitScene, the raw current level is passed here without clamping to 1.
                fairyOpt.Refresh(DanceGroupFairyData.m_nCurLevelId);
            }
            else
            {
                Debug.LogError("DanceGroupFairyCtrl.InitScene. scence can not be null");
            }
        }
        else
        {
            Debug.LogError("DanceGroupFairyCtrl.InitScene. CSceneBehaviour.Current can not be null");
        }

    }

    /// <summary>
    /// 剩余挑战次数
    /// </summary>
    private void RefreshChallengeCount()
    {
        // 挑战次数0/16
        m_LblChallengeCount.text = SystemTips.GetTipsContent("Fairy_ChallengeTimes", new string[] { null, DanceGroupFairyData.GetLeftChallege().ToString(), DanceGroupFairyData.GetMaxChallenge().ToString() });
    }
    #endregion

    #region OnClick

    private void OnEnterRoomFail(GameMsgBase msg)
    {
        // The server's error string is used as a tips key to look up the text shown.
        GameMsg_S2C_EnterRoomFail rsp = msg as GameMsg_S2C_EnterRoomFail;
        if (rsp != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(rsp.m_strError), null);
        }
    }

    private void OnCreateRoomFail(GameMsgBase Msg)
    {
        GameMsg_S2C_CreateRoomFail rsp = Msg  as GameMsg_S2C_CreateRoomFail;
        if (rsp != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(rsp.m_strError), null);
            // Besides the tip box, a failed room creation is also logged as an error, which a
            // failed room entry is not.
            Debug.LogError("DanceGroupFairyCtrl. create room fail : " + rsp.m_strError);
        }
    }

    /// <summary>
    /// 仙境排行榜
    /// </summary>
    private void OnFairyRank(GameMsgBase msg)
    {
        GameMsg_S2C_FairyRank msgRes = msg as GameMsg_S2C_FairyRank;
        if (msgRes != null)
        {
            // A reply marked unfinished fills no panel and only starts MsgWaitMgr waiting on
            // MSG_S2C_NEW_NOTICE. The panels are filled only from a reply marked finished.
            if (msgRes.m_IsFinishList)
            {
                DanceGroupFairyRankType type = (DanceGroupFairyRankType)msgRes.m_nType;
                // A last-score list hides the current panel and shows the last one. A
                // current-score list shows its panel without touching the last one, so both can be
                // visible. Any other type value is ignored.
                if (type == DanceGroupFairyRankType.LastScore)
                {
                    m_FairyCurRank.gameObject.SetActive(false);
                    m_FairyLastRank.gameObject.SetActive(true);
                    
                    m_FairyLastRank.Init();
                    m_FairyLastRank.RefreshRankList(type);
                }
                else if (type == DanceGroupFairyRankType.CurScore)
                {
                    m_FairyCurRank.gameObject.SetActive(true);
                    m_FairyCurRank.Init();
                    m_FairyCurRank.RefreshRankList(type);
                }
            }
            else
            {
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_NEW_NOTICE);
            }
        }
        else
        {
            Debug.Log("DanceGroupFairyCtrl.OnFairyRank GameMsg_S2C_FairyRank parse failed");
        }
    }

    /// <summary>
    /// 仙境宝箱可以打开
    /// </summary>
    private void OnFairyStorageCount(GameMsgBase msg)
    {
        // The message body is not read; any reply of this type simply opens the storage panel.
        m_FairyStorage.Show();
    }

    /// <summary>
    /// 上期有奖励
    /// </summary>
    private void OnFairyReward(GameMsgBase msg)
    {
        GameMsg_S2C_FairyReward rsp = msg as GameMsg_S2C_FairyReward;
        // Only last-score rewards clear the flag, the rank panel's reward state and the markers.
        // Afterwards OnClickAward shows the no-reward tip instead of sending again.
        if (rsp != null && rsp.m_RewardType == (byte)DanceGroupFairyRankType.LastScore)
        {
            DanceGroupFairyData.m_HasLastReward = false;
            m_FairyLastRank.RefreshRewardState(false);

            ShowRewardTips(false);
        }
        
    }

    /// <summary>
    /// 关卡详细信息
    /// </summary>
    private void OnFairyLevelInfo(GameMsgBase msg)
    {
        GameMsg_S2C_FairyLevelInfo rsp = msg as GameMsg_S2C_FairyLevelInfo;
        if (rsp != null)
        {
            // ShowStage is a coroutine, so it runs on this window's MonoBehaviour and stops if the
            // window is disabled.
            StartCoroutine(m_FairyStage.ShowStage(rsp.m_LevelInfo));
        }
    }

    /// <summary>
    /// 请求的房间列表
    /// </summary>
    private void OnGetFairyRoomListRes(GameMsgBase msg)
    {
        // This is null until RequestLobby has received a unit at least once.
        if (m_RequestRoomUnit == null)
        {
            Debug.LogError("DanceGroupFairyCtrl.OnGetFairyRoomListRes m_RequestRoomUnit can not be null");
            return;
        }

        GameMsg_S2C_GetFairyRoomListRes rsp = msg as GameMsg_S2C_GetFairyRoomListRes;
        // A reply for a page other than the unit's current page is dropped. For example, a late
        // reply for page 1 is ignored after the player has moved to page 2.
        if(rsp != null && m_RequestRoomUnit.RoomPage == rsp.m_nCurPage)
        {
            m_RequestRoomUnit.InitRoomList(rsp.m_nCurPage, rsp.m_nRoomNum , rsp.m_RoomInfoList);
        }
    }

    /// <summary>
    /// 当前关卡分数
    /// </summary>
    private void OnFairyCurScoreNotify(GameMsgBase Msg)
    {
        m_FairyStage.RefreshScore();
    }

    /// <summary>
    /// 仙境凌晨0点重置
    /// </summary>
    private void OnFairyLandResetZero(GameMsgBase Msg)
    {
        RefreshChallengeCount();
    }

    /// <summary>
    /// 仙境购买挑战次数结果
    /// </summary>
    private void OnFairyBugChallenge(GameMsgBase msg)
    {
        GameMsg_S2C_FairyBugChallenge rsp = msg as GameMsg_S2C_FairyBugChallenge;
        if(rsp != null)
        {
            // The result code is cast to the enum and its name is appended to form the tips key,
            // so a member named X gives "Fairy_AddCount_X". Both challenge counts are refreshed
            // whatever the result.
            FairyBugChallengeRes res = (FairyBugChallengeRes)rsp.m_Res;
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Fairy_AddCount_" + res.ToString()));
            RefreshChallengeCount();
            m_FairyStage.RefreshChallengeCount();
        }
    }

    /// <summary>
    /// 当前关卡 通关时候自动通知，刷新场景
    /// </summary>
    private void OnFairyCurLevelNotify(GameMsgBase Msg)
    {
        // 刷新到下一个关卡
        RefreshScene();
    }

    /// <summary>
    /// 仙境挑战次数通知
    /// </summary>
    private void OnFairyChanllegeNotify(GameMsgBase msg)
    {
        RefreshChallengeCount();
        // Both the window's label and the stage panel show the count, so both are refreshed.
        m_FairyStage.RefreshChallengeCount();
    }

    /// <summary>
    /// 返回舞团
    /// </summary>
    private void OnClickBack()
    {
        LeaveDanceGroupFairy();
    }

	/// <summary>
	/// 返回舞团
	/// </summary>
	private void LeaveDanceGroupFairy()
	{
			// Fairyland data is cleared before the switch request to the world UI, and this
			// happens even if that switch does not go through.
			DanceGroupFairyData.ClearFairyData();
		
			WorldSceneSwitch switchScene = new WorldSceneSwitch(UIFlag.ui_world, null);
			SceneSwitchMgr.TrySwitch(switchScene);
	}

    /// <summary>
    /// 点击关卡信息
    /// </summary>
    private void OnClickLevelItem(int levelId)
    {
        // The guide step is completed even when the click is then rejected below.
        FinishGuide(FairyGuideStep.OpenLevel);

        // 只有开始的时候，才可以请求关卡数据。
        if(DanceGroupFairyData.m_FairyState == FairyState.Start)
        {
            // With the current level at 3, clicking 2 only shows the completed tip. Clicking 3
            // opens the stage panel and requests its info. Clicking 5 does the same and also shows
            // the not-yet-cleared tip.
            if (levelId < DanceGroupFairyData.m_nCurLevelId)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fairy_CompleteLevel"));
            }
            else
            {
                m_FairyStage.gameObject.SetActive(true);
                
                // 显示关卡信息
                DanceGroupFairyData.SendLevelInfoMsg(levelId);

                // 提示这一关未通关
                if (levelId > DanceGroupFairyData.m_nCurLevelId)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fairy_UnCompleteLevel"));
                }
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fairy_NotStart"));
        }
        
    }
    
	/// <summary>
	/// 点击排行榜
	/// </summary>
	private void OnClickRank()
    {
        DanceGroupFairyData.SendRankMsg(DanceGroupFairyRankType.CurScore);
    }

    /// <summary>
    /// 点击上期榜
    /// </summary>
    private void OnClickLastRank()
    {
        DanceGroupFairyData.SendRankMsg(DanceGroupFairyRankType.LastScore);
    }

    /// <summary>
    /// 点击排行榜规则
    /// </summary>
    private void OnClickRankRule()
    {
        // The rank rule is fetched through DanceGroupFairyData, with ShowRankRule as the callback
        // that receives the rule text.
        DanceGroupFairyData.TryGetRankRule(ShowRankRule);
    }

    /// <summary>
    /// 点击打开宝箱
    /// </summary>
    private void OnClickStorage()
    {
        // Finishing the guide step comes before the request, so the OpenStorage closing dialog is
        // broadcast first.
        FinishGuide(FairyGuideStep.OpenStorage);

        DanceGroupFairyData.SendStorageCountMsg();
    }
    
    /// <summary>
    /// 点击游戏指南
    /// </summary>
    private void OnClickGuide()
    {
        if(DanceGroupFairyData.m_FairyState == FairyState.Start)
        {
            // 新手引导
            DanceGroupFairyData.ReGuide();
            // ReGuide runs before ShowFairyGuide so that a finished guide can start over.
            ShowFairyGuide();
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fairy_NotStart"));
        }
    }
    
    /// <summary>
    /// 点击交流
    /// </summary>
    private void OnClickChat()
    {
        ChatWndParam wndParam = new ChatWndParam();
        wndParam.m_Channel = ChatChannel.DanceGroup;
        UIMgr.ShowUISync(UIFlag.ui_chat,wndParam);
    }


    /// <summary>
    /// 点击增加挑战次数
    /// </summary>
    private void OnClickAddCount()
    {
        // Buying is allowed only when no challenges remain. QueryWhetherNeedCharge is passed as
        // the callback for the buy request.
        if (DanceGroupFairyData.GetLeftChallege() > 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fairy_AddCount_HaveRemained"));
        }
        else
        {
            DanceGroupFairyData.BuyChallengeTimes(QueryWhetherNeedCharge);    
        }
    }
    
    /// <summary>
    /// 点击领取奖励
    /// </summary>
    private void OnClickAward()
    {
        // The flag is cleared by OnFairyReward once a last-score reward reply arrives.
        if (DanceGroupFairyData.m_HasLastReward)
        {
            DanceGroupFairyData.SendAwardMsg();
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("FairyRank_NoReward"));
        }
    }

    /// <summary>
    /// 点击开始挑战
    /// </summary>
    private void OnClickStartFairy()
    {
        // Starting a challenge swaps the stage panel for a freshly initialised lobby.
        FinishGuide(FairyGuideStep.Challenge);

        m_FairyStage.gameObject.SetActive(false);

        m_FairyLobby.Init();
        m_FairyLobby.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// 点击创建房间
    /// </summary>
    private void OnClickCreateRoom()
    {
        // 是否新手模式
        bool isGuide = DanceGroupFairyData.m_CurGuideStep == FairyGuideStep.CreateTeam;
        // The guide check is read before FinishGuide moves the guide on, so the create request
        // carries the step as it was at the moment of the click.
        if(isGuide)
        {
            FinishGuide(FairyGuideStep.CreateTeam);
        }

        DanceGroupFairyData.SendCreateRoomMsg(isGuide);
    }
    
    /// <summary>
    /// 点击刷新房间
    /// </summary>
    private void OnClickRefreshLobby()
    {
        // This behaves like the parameterless RequestLobby; before any unit has been stored it
        // only logs an error.
        RequestLobby(m_RequestRoomUnit);
    }

    /// <summary>
    /// 点击查找房间
    /// </summary>
    private void OnClickFindRoom()
    {
        // 输入框
        m_FairyInput.ShowInput(SystemTips.GetTipsContent("FairyLobby_FindRoomTitle"),
                               SystemTips.GetTipsContent("FairyLobby_FindRoomContent"),
                               SystemTips.GetTipsContent("FairyLobby_FindRoomDefault"),
                               FindRoom);
    }
    
    /// <summary>
    /// 点击返回本关
    /// </summary>
    private void OnClickReturnCurLevel()
    {
        // The button is hidden only when a scene exists, even if the FairyOperation component is
        // missing.
        if (CSceneBehaviour.Current != null)
        {
            FairyOperation fairyOpt = CSceneBehaviour.Current.gameObject.GetComponent<FairyOperation>();
            if (fairyOpt != null)
            {
                fairyOpt.ReturnCurLevel();
            }
            else
            {
                Debug.LogError("DanceGroupFairyCtrl.OnClickReturnCurLevel scence can not be null");
            }
            ShowReturnCurLevel(false);
        }
        else
        {
            Debug.LogError("DanceGroupFairyCtrl.OnClickReturnCurLevel CSceneBehaviour.Current can not be null");
        }
    }
    #endregion

    #region CallBack
    
    /// <summary>
    /// 输入后请求房间数据
    /// </summary>
    private void FindRoom(string input)
    {
        // 整数
        uint roomNum = 0;
        // Parsing as uint means "0042" gives 42. Negative numbers, letters, empty or null input
        // and values above uint.MaxValue all fail. On failure the input panel stays open so the
        // player can try again.
        bool isRightChar = UInt32.TryParse(input, out roomNum);
        if (isRightChar)
        {
            DanceGroupFairyData.SendEnterRoom(roomNum);
            m_FairyInput.gameObject.SetActive(false);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("FairyLobby_FindRoomNotNum"));
        }

    }

    /// <summary>
    /// 弹出询问提示
    /// </summary>
    private void AskForCharge()
    {
        // Recharge is requested only when the recharge function switch and the charge setting are
        // both open.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge)
         && SystemSetting.IsOpenCharge())
        {
            MainLogic.RequestRecharge();
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
        }
    }
    #endregion

    #region KickOut

    private void OnGetBeKickOut(GameMsgBase msg)
    {
        // Slot 0 stays null and the group name goes in slot 1, the same argument layout
        // RefreshChallengeCount uses.
        string[] astrArg = new string[2];
        astrArg[1] = MyDanceGroupData.m_MyGroupInfo.m_strGroupName;

        string strMsg = SystemTips.GetTipsContent("DanceGroup_BeKickOut", astrArg);
        TipsBoxMgr.ShowOKTipsBox(strMsg, LeaveDanceGroupFairy);
    }

    private void OnLeaveDanceGroup(GameMsgBase msg)
    {
        GameMsg_S2C_ExitDanceGroupResult msgRes = msg as GameMsg_S2C_ExitDanceGroupResult;
        // Only a successful exit result leads to leaving; any other result is ignored here.
        if (msgRes != null && msgRes.m_nResult == (byte)ExitDanceGroupResult.Success)
        {
            string strMsg = SystemTips.GetTipsContent("DanceGroup_QuitAlready");
            TipsBoxMgr.ShowOKTipsBox(strMsg, LeaveDanceGroupFairy);
        }
    }
    #endregion
}

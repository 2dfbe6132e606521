/*
 * Drives the collapsible shortcut icon area of the world screen. For each feature it decides
 * whether the icon is shown, using server function switches, guide unlock state and per-feature
 * data, and then sets the icon's red point, particle effect and "new" marker. RefreshShortCutArea
 * is the full rebuild: it resets m_RedPointsCount and m_ShowParticle, walks every icon in a fixed
 * order and ends with Reposition so the grids match the visible icons. Server messages registered
 * in Start and Messenger events registered in OnEnable re-run single per-icon helpers, while click
 * handlers send requests or open windows, and some windows open only when the matching reply
 * arrives. m_ShowParticle is threaded through the rebuild, so a later icon in the particle chain
 * plays its effect only when earlier ones left the value it expects. The menu toggle tweens the
 * content, flips m_IsOn, and on completion rebuilds and shows the corner tip when the area is
 * collapsed and red points remain.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.CatTreasure;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.LuckyToFlip;
using PrideLor.Client.Logic.LWStar;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.LoveFund;
using PrideLor.Client.Logic.MagicArray;
using PrideLor.Client.Logic.MiShu;
using PrideLor.Client.Logic.MonthCard;
using PrideLor.Client.Logic.OneYuan;
using PrideLor.Client.Logic.Puzzle;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.StarMentor;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Charge;
using PrideLor.Client.Network.LuckyToFlip;
using PrideLor.Client.Network.MagicArray;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Network.LWStar;
using PrideLor.Client.Network.LoveFund;

/// <summary>
/// Each feature icon is an inspector-assigned ShowEffectControl; this class switches its GameObject
/// on or off and calls its ShowRedPoint, PlayParticle, OpenNewSprite and IsOpenChildObj methods to
/// reflect the current state.
/// </summary>
public class WorldUI_ShortCut : NetMonoBehaviour
{
    /// <summary>
    /// Icons are laid out by these three grids; Reposition re-lays every assigned one, which is why
    /// code paths that change which icons are active end with that call.
    /// </summary>
    [SerializeField]
    private UIGrid m_HorizontalGrid;
    
    [SerializeField]
    private UIGrid m_VerticleGrid;

    [SerializeField]
    private UIGrid m_SecondHorizontalGrid;

    [SerializeField]
    private ShowEffectControl m_MagicArrayEffectCtrl;

    [SerializeField]
    private ShowEffectControl m_StarShowEffectCtrl;

	[SerializeField]
	private ShowEffectControl m_ActivityEffectCtrl;

    [SerializeField]
    private ShowEffectControl m_WelfareEffectCtrl;

    [SerializeField]
    private ShowEffectControl m_PuzzleEffectCtrl;

    [SerializeField]
    private ShowEffectControl m_CatTreasureEffectCtrl;

    [SerializeField]
    private UIImageButton m_RechargeBtn;

    [SerializeField]
    private GameObject m_RechargeTipObj;

    [SerializeField]
    private GameObject m_FirstRecharge;

    [SerializeField]
    private GameObject m_Recharge;

    [SerializeField]
    private ShowEffectControl m_VipCtrl;

    [SerializeField]
    private ShowEffectControl m_RechargeEffectCtrl;

    [SerializeField]
    private ShowEffectControl m_OneYuanEffectCtrl;

    [SerializeField]
    private ShowEffectControl m_CumulativeRechargeCtrl;

    [SerializeField]
    private ShowEffectControl m_CumulativeSpendCtrl;

    [SerializeField]
    private ShowEffectControl m_DailyRechargeSpendCtrl;

    [SerializeField]
    private ShowEffectControl m_ExchangeItemCtrl;

    [SerializeField]
    private ShowEffectControl m_LoveFundCtrl;

    [SerializeField]
    private ShowEffectControl m_FresherRewardCtrl;

    [SerializeField]
    private ShowEffectControl m_FresherQuestCtrl;

    [SerializeField]
    private ShowEffectControl m_OnlineRewardCtrl;

    [SerializeField]
    private ShowEffectControl m_MonthCardCtrl;

    [SerializeField]
    private ShowEffectControl m_LWStarEffectCtrl;

	[SerializeField]
	private ShowEffectControl m_LuckyToFlipCtrl;

    [SerializeField]
    private ShowEffectControl m_StarMentorCtrl;

    /// <summary>
    /// Shown with a countdown in m_RemainTime while the current online reward cannot be claimed
    /// yet; m_OnLineTimeUp is shown instead once it can, and both are hidden while the online
    /// reward's unlock show runs.
    /// </summary>
    [SerializeField]
    private GameObject m_OnLineNotYet;

    [SerializeField]
    private GameObject m_OnLineTimeUp;

    [SerializeField]
    private UILabel m_RemainTime;
    
    /// <summary>
    /// 左下角tips
    /// </summary>
    [SerializeField]
    private GameObject m_TipObject;

    /// <summary>
    /// tips的父物体
    /// </summary>
    [SerializeField]
    private GameObject m_TipObjectParent;
    
    /// <summary>
    /// Only its UIID is used, as the owner passed when OnClickActivityCenter opens the activity
    /// centre window.
    /// </summary>
    [SerializeField]
    private UIWnd m_BelongWnd;

    /// <summary>
    /// True while the content is expanded; ChangeScale_ByiTween flips it. While false,
    /// RefreshShortCutArea returns at once and SetRemaindTime leaves the countdown objects alone,
    /// although it still counts a claimable reward.
    /// </summary>
    [SerializeField]
    private bool m_IsOn = true;

    /// <summary>
    /// Shown alternately by OnClickMenu: m_Contract while expanded, m_Stretch while collapsed.
    /// </summary>
    [SerializeField]
    private GameObject m_Contract;

    [SerializeField]
    private GameObject m_Stretch;
    
    /// <summary>
    /// The object moved and scaled by the collapse tween; it is switched inactive only once a
    /// collapse has finished.
    /// </summary>
    [SerializeField]
    private GameObject m_ContentObj;
        
    /// <summary>
    /// 蒙版UI
    /// </summary>
    [SerializeField]
    private GameObject m_ToggleForeground;

    /// <summary>
    /// Gets a text index one below the AwardType reported for daily recharge and consumption.
    /// </summary>
    [SerializeField]
    private SelectLabel m_RecharegeSpendLabel;

    /// <summary>
    /// 打开前的位置
    /// </summary>
    private Vector3 m_OpenPos = new Vector3(-10, -18, 1);

    /// <summary>
    /// 奖励个数
    /// </summary>
    private int m_ReceiveCount;

    /// <summary>
    /// 红点的个数
    /// </summary>
    private int m_RedPointsCount;

    /// <summary>
    /// Set by OnClickLoveFund so that the next MSG_S2C_InvestorReceiveStateResult opens the love
    /// fund window instead of only refreshing the icon; UpdateReceiveState clears it again.
    /// </summary>
    private bool m_IsOpenLoveFund;

    /// <summary>
    /// True from the start of the OnlineTime unlock show until CloseChildObj handles OnlineTime;
    /// meanwhile SetRemaindTime hides both countdown objects.
    /// </summary>
    private bool m_OnlineRewardMoving;

    private bool m_HasLuckyFlipRedPoint;

    /// <summary>
    /// Reused on every countdown tick to split the remaining online time into days, hours, minutes
    /// and seconds for m_RemainTime.
    /// </summary>
    private GameTime mOnlineGT = new GameTime();

    /// <summary>
    /// The values form an ordered chain written during RefreshShortCutArea and by SetRechargeBtn:
    /// recharge sets FirstRecharge or None, a shown one-yuan icon sets OneYuanBuy, and the
    /// cumulative recharge, cumulative spend and daily icons each play their particle only if the
    /// step before left the value they test for.
    /// </summary>
    public enum ParticleHit
    {
        None = 0,
        FirstRecharge,  //首冲
        OneYuanBuy,     //一元购
        FirstCutOff,    //总充值和总消费之前
        TotalRecharge,  //充值好礼
        TotalConsume,   //消费好礼
        SecondCutOff,   //总消费之后
        DailyConsume,   //每日消费好礼
        Max,
    }

    /// <summary>
    /// 播放主界面图标的粒子特效
    /// </summary>
    private ParticleHit m_ShowParticle;

    /// <summary>
    /// 获取炫星图tipsControl的Transform
    /// </summary>
    public Transform TransStarShow
    {
        // Null when no star show control is assigned, so callers must check before using the
        // Transform.
        get { return m_StarShowEffectCtrl == null ? null : m_StarShowEffectCtrl.transform; }
    }

    /// <summary>
    /// 获取白银轮盘的图标位置
    /// </summary>
    public Transform TransLWStar
    {
        // Same null rule as TransStarShow, for the LWStar icon.
        get { return m_LWStarEffectCtrl == null ? null : m_LWStarEffectCtrl.transform; }
    }

    /// <summary>
    /// Runs once: it hides the mask foreground and routes each server message type below to a
    /// handler; most handlers re-run a single icon helper rather than the full rebuild.
    /// </summary>
    void Start()
    {
        if (m_ToggleForeground)
        {
            m_ToggleForeground.SetActive(false);
        }

        // VIP
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetVIPExpRewardSuc, OnRefreshVipEffect);
        // 获得首冲奖励
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FinishedFirstPayment, OnGetFirstReChargeGift);
        //首充开放状态改变
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FirstPaymentStateChange, OnFirstPaymentStateChange);

        //累计充值/消费/每日充消
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc, OnRefreshActEffect);
        // One handler serves several message types because ActivityEffect reads only
        // AllActivityData.NotReadCount; MSG_S2C_GetOnlineRewardSuc is also routed to
        // OnGetOnlineRewardSuc further down.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOnlineRewardSuc, OnRefreshActEffect);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeSpendRewardSuc, OnRefreshActEffect);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCumulativeActivityState, OnRefreshActEffect);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCumulativeRechargeNum, OnRefreshActEffect);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCumulativeSpendNum, OnRefreshActEffect);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ItemAwardSuc, OnRefreshActEffect);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, OnRefreshActEffect);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SynDailyRechargeSpendRewardState, OnRefreshActEffect);

        //福利
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLongActingRechargeSucess, OnRefreshWelfare);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc, OnRefreshWelfare);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BindInvitationCodeSuc, OnRefreshWelfare);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DredgeMonthCardSuc, OnRefreshWelfare);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMonthCardRewardsSuc, OnRefreshWelfare);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RenewMonthCardSuc, OnRefreshWelfare); 
    
        //拼图提示
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncPuzzleData, ShowPuzzleBtn);

        //魔法阵
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeFreeCallMagicArray, OnNoticeFreeCall);
        // OnSyncMagicArrayConfig handles the config reply that OnClickMagicArrayBtn waits for, and
        // opens either the window or a tip.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncMagicArrayConfig, OnSyncMagicArrayConfig);

        //寻猫宝物
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FreeCallRefresh, OnRefreshCatTreasureFree);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BindMBTreasureStart, OnRefreshCatTreasureFree);
        // The cat treasure window is opened from this reply, not from OnClickCatTreasure, which
        // only sets the treasure type and requests info.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCatTreasureInfoSuc, OpenCatTreasureUI);

        //炫星秀 投稿结果
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetHeadlineInfoRes, OnGetHeadlineInfoRes);

        //一元抢购
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnitaryBuyStatus, OnChangeOneyuanState); //一元抢购状态改变
        // Both the status change and the purchase result refresh only the one-yuan control's own
        // UI, not the whole area.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnitaryBuy_BuyRes, OnChangeOneyuanState); //购买成功

		//爱的基金
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateRewardState, OnRefreshLoveFund);
		// UpdateReceiveState either opens the love fund window or refreshes the icon, depending on
		// m_IsOpenLoveFund.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InvestorReceiveStateResult, UpdateReceiveState);

        //在线奖励
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOnlineRewardSuc, OnGetOnlineRewardSuc);
        // Both online reward messages re-evaluate the online icon and then re-lay the second
        // horizontal grid.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateOnlineRewardInfo, OnUpdateOnlineTimeRewardInfo);

        //新手福利
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, OnRefreshFresherRewardEffect);
        // The failure reply also refreshes; if AllActivityData.m_FresherRewardDataInfo is null at
        // that point, FresherRewardEffect logs an error and changes nothing.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoFail, OnRefreshFresherRewardEffect);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFresherRewardSuc, OnRefreshFresherRewardEffect);

        //新人任务
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFresherQuestRewardSuc, OnRefreshFresherQuestEffect);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendFresherQuest, OnRefreshFresherQuestEffect);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnRewardFresherQuest, OnRefreshFresherQuestEffect);

        // 爱的卡牌使用资质技能
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BeUsePrivilegeResult, OnBeUsePrivilege);

        // 白银轮盘
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_SyncCharmInfoRes, OnSyncCharmInfoRes);
        // The privilege result and all LWStar messages simply re-run RefreshLWStarEffect.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LWStar_NoticeCanGetMedal, OnGetLWStarMedalRes);

        // 星缘导师
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetParcloseBriefInfoResult, OnGetParcloseBriefInfoResult);
    }

    void Update()
    {
        // The countdown is refreshed only on every fifteenth frame, about four times a second at
        // 60 frames per second; the remaining time itself comes from AllActivityData.
        if (Time.frameCount % 15 == 0)
        {
            SetRemaindTime(AllActivityData.m_OnLineTimeInfo.m_CurTimeRemain);
        }
    }

    /// <summary>
    /// Messenger listeners exist only while the object is enabled; OnDisable removes exactly the
    /// same delegates.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        StarShowData.RegistOnChangeTips(ShowStarShowTips);
        Messenger.AddListener(MESSAGE.FIRST_OPEN_VIP, VIPEffect);
        // WORLD_ZONE_CHANGE_BEFORE_ANIMATION has two listeners: InitShortCut rebuilds only while
        // expanded, and the separate InitMainCut listener registered below refreshes the online,
        // fresher, quest and month card icons even while collapsed.
        Messenger.AddListener(MESSAGE.WORLD_ZONE_CHANGE_BEFORE_ANIMATION, InitShortCut);
        Messenger.AddListener(MESSAGE.CatTreasure_CloseBindMB, this.CatTreasureEffect);
        Messenger.AddListener(MESSAGE.CHECK_RECHARGE, SetRechargeBtn);
        // Start and finish of a function unlock show; only the OnlineTime start is acted on, and
        // the finish reveals the icon's child objects and re-lays the grids.
        Messenger<uint>.AddListener(MESSAGE.UNLOCK_FUNCTION_STARTSHOW, OnStartOpenChildObj);
        Messenger<uint>.AddListener(MESSAGE.UNLOCK_FUNCTION_FINISHSHOW, OpenChildObj);
        Messenger.AddListener(MESSAGE.WORLD_ZONE_CHANGE_BEFORE_ANIMATION, InitMainCut);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        StarShowData.UnRegistOnChangeTips(ShowStarShowTips);
        Messenger.RemoveListener(MESSAGE.FIRST_OPEN_VIP, VIPEffect);
        Messenger.RemoveListener(MESSAGE.WORLD_ZONE_CHANGE_BEFORE_ANIMATION, InitShortCut);
        Messenger.RemoveListener(MESSAGE.CatTreasure_CloseBindMB, this.CatTreasureEffect);
        Messenger.RemoveListener(MESSAGE.CHECK_RECHARGE, SetRechargeBtn);
        Messenger<uint>.RemoveListener(MESSAGE.UNLOCK_FUNCTION_STARTSHOW, OnStartOpenChildObj);
        Messenger<uint>.RemoveListener(MESSAGE.UNLOCK_FUNCTION_FINISHSHOW, OpenChildObj);
        Messenger.RemoveListener(MESSAGE.WORLD_ZONE_CHANGE_BEFORE_ANIMATION, InitMainCut);
    }

    /// <summary>
    /// 初始化左下角
    /// </summary>
    public void InitShortCut()
    {
        //刷新
        //右下
        RefreshShortCutArea();
        // Runs even when RefreshShortCutArea returned early because the area is collapsed, so the
        // "new" markers and the love fund's red point count are still updated.
        ShowNewSprite();
    }

    /// <summary>
    /// 活动
    /// </summary>
    public void ActivityEffect()
    {
		// The icon depends only on the Activity guide unlock, with no function switch; with 3
		// unread activities the red point turns on and 3 is added to m_RedPointsCount.
		if (m_ActivityEffectCtrl != null && NewGuideData.GetUnlockState(UnlockFuncType.Activity))
		{
			m_ActivityEffectCtrl.gameObject.SetActive(true);

            int actEffectCount = 0;
            actEffectCount += AllActivityData.NotReadCount;
			m_RedPointsCount += actEffectCount;
			m_ActivityEffectCtrl.ShowRedPoint(actEffectCount > 0);
		}
		else
		{
			m_ActivityEffectCtrl.gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// 刷新右下角列表
    /// </summary>
    private void RefreshShortCutArea()
    {
        // While collapsed nothing is rebuilt, and the counters keep the values from the last
        // rebuild plus anything added since.
        if (!m_IsOn)
            return;
        // The corner tip belongs to the collapsed state; OnCompleteScale turns it on again after a
        // collapse.
        UIUtils.SetActive(m_TipObject, false);
        var hideCount = 0;
        //刷新物品数量
        m_ReceiveCount = 0;
        //红点计数
        m_RedPointsCount = 0;

        // The counters and the particle chain are reset here, before SetRechargeBtn writes the
        // first link; every section below reads the chain in order, so reordering them changes
        // which icon plays its particle.
        m_ShowParticle = ParticleHit.None;

        //VIP
        VIPEffect();

        //活动
        ActivityEffect();

        //充值
        SetRechargeBtn();

        // Icons whose unlock show has not yet played keep their child objects hidden; HideChildObj
        // repeats the null check itself.
        if (NewGuideData.UnlockInfo != null)
        {
            HideChildObj();
        }

        //福利
        if (m_WelfareEffectCtrl != null)
        {
            //福利功能可能被屏蔽
            if (!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos) && NewGuideData.GetUnlockState(UnlockFuncType.Welfare))
            {
                // Welfare is hidden while the HideForIos switch is on, whereas the other icons
                // need their own switch to be on before they show.
                m_WelfareEffectCtrl.gameObject.SetActive(true);
                WelfareEffect();
            }
            else
            {
                m_WelfareEffectCtrl.gameObject.SetActive(false);
                hideCount++;
            }
        }

        //魔法阵
        if (m_MagicArrayEffectCtrl != null)
        {
            //可能被屏蔽
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicArray) && NewGuideData.GetUnlockState(UnlockFuncType.MagicArray))
            {
                m_MagicArrayEffectCtrl.gameObject.SetActive(true);
                MagicArrayEffect();
            }
            else
            {
                m_MagicArrayEffectCtrl.gameObject.SetActive(false);
                hideCount++;
            }
        }

        //炫星秀
        if (m_StarShowEffectCtrl != null)
        {
            //可能被屏蔽
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.StarShow) && m_StarShowEffectCtrl != null && NewGuideData.GetUnlockState(UnlockFuncType.StarShow))
            {
                m_StarShowEffectCtrl.gameObject.SetActive(true);
                // Uses the cached StarShowData.HasTips; later changes arrive through the callback
                // registered in OnEnable.
                ShowStarShowTips(StarShowData.HasTips);
            }
            else
            {
                m_StarShowEffectCtrl.gameObject.SetActive(false);
                hideCount++;
            }
        }

        //拼图
        if (m_PuzzleEffectCtrl != null)
        {
            //可能开着拼图，但是没有没过
            if (PuzzleData.m_PuzzleOpen && NewGuideData.GetUnlockState(UnlockFuncType.Puzzle))
            {
                // For the puzzle icon PuzzleData.m_PuzzleOpen takes the place of a function
                // switch.
                m_PuzzleEffectCtrl.gameObject.SetActive(true);
                PuzzleEffect();
            }
            else
            {
                m_PuzzleEffectCtrl.gameObject.SetActive(false);
                hideCount++;
            }
        }

        //猫猫寻宝
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.CatTreasure) && m_CatTreasureEffectCtrl != null && NewGuideData.GetUnlockState(UnlockFuncType.CatTreasure))
        {
            m_CatTreasureEffectCtrl.gameObject.SetActive(true);
            CatTreasureEffect();
        }
        else
        {
            m_CatTreasureEffectCtrl.gameObject.SetActive(false);
            hideCount++;
        }

        //白银轮盘
        if (m_LWStarEffectCtrl != null)
        {
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LWStar) && NewGuideData.GetUnlockState(UnlockFuncType.LWStar))
            {
                // UIUtils.SetActive is given the control itself rather than its gameObject.
                UIUtils.SetActive(m_LWStarEffectCtrl, true);
                RefreshLWStarEffect();
            }
            else
            {
                UIUtils.SetActive(m_LWStarEffectCtrl, false);
                hideCount++;
            }
        }

        //一元购
        if (m_OneYuanEffectCtrl != null)
        {
            //可能被屏蔽
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.OneYuan) && OneYuanData.IsShowIcon() && NewGuideData.GetUnlockState(UnlockFuncType.OneYuan))
            {
                // Whenever the one-yuan icon is shown its particle always plays and the chain
                // becomes OneYuanBuy, which keeps the cumulative recharge and spend particles
                // below from playing, since they need None or TotalRecharge.
                m_OneYuanEffectCtrl.gameObject.SetActive(true);
                OneYuanEffect();
                m_OneYuanEffectCtrl.PlayParticle(true);
                m_ShowParticle = ParticleHit.OneYuanBuy;
            }
            else
            {
                m_OneYuanEffectCtrl.gameObject.SetActive(false);
            }
        }

        // Record whether the cumulative recharge and spend icons end up shown; they stay false
        // when a control is missing or locked, and the daily icon reads both.
        bool showChargeReward = false;
        bool showSpendReward = false;
        //累计充值
        if (m_CumulativeRechargeCtrl != null)
        {
            if (NewGuideData.GetUnlockState(UnlockFuncType.TotalRechange))
            {
                showChargeReward = AllActivityData.isOpened(ActivityType.Activity_ChargeReward);
                if (showChargeReward)
                {
                    m_CumulativeRechargeCtrl.gameObject.SetActive(true);

                    bool notAllGetReward;
                    CumulativeRechargeEffect(out notAllGetReward);
                    // Plays only when a recharge reward is still unclaimed and no earlier icon
                    // took the chain; for example, after a completed first recharge with the
                    // one-yuan icon hidden the value is None, so this icon plays and the chain
                    // becomes TotalRecharge.
                    if (notAllGetReward && m_ShowParticle == ParticleHit.None)
                    {
                        m_CumulativeRechargeCtrl.PlayParticle(true);
                        m_ShowParticle = ParticleHit.TotalRecharge;
                    }
                    else
                    {
                        m_CumulativeRechargeCtrl.PlayParticle(false);
                    }
                }
                else
                {
                    m_CumulativeRechargeCtrl.gameObject.SetActive(false);
                }
            }
            else
            {
                m_CumulativeRechargeCtrl.gameObject.SetActive(false);
            }
        }

        //累计消费
        if (m_CumulativeSpendCtrl != null)
        {
            // Captured before this section changes the chain: the spend particle may follow either
            // no earlier particle or the recharge particle.
            bool showSpendParticle = (m_ShowParticle == ParticleHit.TotalRecharge || m_ShowParticle == ParticleHit.None);
            if (NewGuideData.GetUnlockState(UnlockFuncType.TotalConsume))
            {
                showSpendReward = AllActivityData.isOpened(ActivityType.Activity_SpendReward);
                if (showSpendReward)
                {
                    bool notAllGetReward;
                    m_CumulativeSpendCtrl.gameObject.SetActive(true);
                    CumulativeSpendEffect(out notAllGetReward);
                    if (showSpendParticle && notAllGetReward)
                    {
                        m_CumulativeSpendCtrl.PlayParticle(true);
                        // TotalConsume marks that both cumulative particles play; otherwise the
                        // chain becomes SecondCutOff, the only value that lets the daily particle
                        // play. Tracing: None, spend plays, SecondCutOff, daily may play;
                        // TotalRecharge, spend plays, TotalConsume, daily cannot.
                        if (m_ShowParticle == ParticleHit.TotalRecharge)
                        {
                            m_ShowParticle = ParticleHit.TotalConsume;
                        }
                        else
                        {
                            m_ShowParticle = ParticleHit.SecondCutOff;
                        }
                    }
                    else
                    {
                        m_CumulativeSpendCtrl.PlayParticle(false);
                    }
                }
                else
                {
                    m_CumulativeSpendCtrl.gameObject.SetActive(false);
                    // When the spend icon is hidden and the chain was still open, SecondCutOff
                    // passes the turn straight to the daily icon.
                    if (showSpendParticle)
                    {
                        m_ShowParticle = ParticleHit.SecondCutOff;
                    }
                }
            }
            else
            {
                m_CumulativeSpendCtrl.gameObject.SetActive(false);
                if (showSpendParticle)
                {
                    m_ShowParticle = ParticleHit.SecondCutOff;
                }
            }
        }

        //每日消费好礼
        if (m_DailyRechargeSpendCtrl != null)
        {
            // Besides its activity being open and unlocked, the daily icon appears only when at
            // least one of the two cumulative icons is hidden.
            if ((showChargeReward == false || showSpendReward == false)
                && AllActivityData.isOpened(ActivityType.Activity_ExpenseAndRecharge) && NewGuideData.GetUnlockState(UnlockFuncType.DailyConsume))
            {
                m_DailyRechargeSpendCtrl.gameObject.SetActive(true);
                bool isNotAllget;
                AwardType awardType;
                DailyRechargeSpendEffect(out isNotAllget, out awardType);
                // Plays only when the chain was handed over as SecondCutOff and some daily reward
                // is still unclaimed.
                if (isNotAllget && m_ShowParticle == ParticleHit.SecondCutOff)
                {
                    m_DailyRechargeSpendCtrl.PlayParticle(true);
                    m_ShowParticle = ParticleHit.DailyConsume;
                }
                else
                {
                    m_DailyRechargeSpendCtrl.PlayParticle(false);
                }
                // An AwardType of zero leaves the label as it is; otherwise value 1 selects text
                // 0, value 2 selects text 1, and so on.
                if (awardType > 0)
                {
                    m_RecharegeSpendLabel.SetText((int)awardType - 1);
                }
            }
            else
            {
                m_DailyRechargeSpendCtrl.gameObject.SetActive(false);
            }
        }

        //兑换物品
        if (m_ExchangeItemCtrl != null)
        {
            if (AllActivityData.isOpened(ActivityType.Activity_ItemReward) && NewGuideData.GetUnlockState(UnlockFuncType.Exchange))
            {
                m_ExchangeItemCtrl.gameObject.SetActive(true);

                ExchageItemEffect();
            }
            else
            {
                m_ExchangeItemCtrl.gameObject.SetActive(false);
            }
        }

		// 幸运翻牌
		if (m_LuckyToFlipCtrl != null)
		{
            // Visibility depends on the LuckyCard switch and LuckyToFlipData.IsOpen with no guide
            // unlock check, and the red point is read only if the icon ends up active in the
            // hierarchy.
            UIUtils.SetActive(m_LuckyToFlipCtrl, SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LuckyCard) && LuckyToFlipData.IsOpen());
            if (m_LuckyToFlipCtrl.gameObject.activeInHierarchy)
            {
                m_RedPointsCount += LuckyToFlipData.HasRedPoint ? 1 : 0;
                m_LuckyToFlipCtrl.ShowRedPoint(LuckyToFlipData.HasRedPoint);
            }
        }

        if (m_StarMentorCtrl != null)
        {
            // Only the star mentor red point is set here; the icon's visibility is not changed.
            m_StarMentorCtrl.ShowRedPoint(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.StarMentor) && StarMentorData.CanReward);
        }
        
        // Love fund and the InitMainCut icons run last so their counts add to the fresh totals,
        // and the grids are re-laid after every icon has been switched.
        RefreshLoveFund();
        InitMainCut();

        //重新定位
        Reposition();
    }

    /// <summary>
    /// Also called directly on zone change, so these four icons are refreshed whether the area is
    /// expanded or collapsed.
    /// </summary>
    private void InitMainCut()
    {
        SetOnlineState();
        if (NewGuideData.UnlockInfo != null)
        {
            HideChildObj();
        }
        //新手福利
        if (m_FresherRewardCtrl != null)
        {
            // A missing fresher data object hides the icon; the null check must come before
            // m_bIsOpen is read.
            if (AllActivityData.m_FresherRewardDataInfo != null 
                && AllActivityData.m_FresherRewardDataInfo.m_bIsOpen 
                && NewGuideData.GetUnlockState(UnlockFuncType.FresherReward))
            {
                m_FresherRewardCtrl.gameObject.SetActive(true);
                FresherRewardEffect();
            }
            else
            {
                m_FresherRewardCtrl.gameObject.SetActive(false);
            }
        }

        //新人任务
        if (m_FresherQuestCtrl != null)
        {
            if (FresherQuestData.m_bIsOpen  && NewGuideData.GetUnlockState(UnlockFuncType.FresherQuest))
            {
                m_FresherQuestCtrl.gameObject.SetActive(true);
                FresherQuestEffect();
            }
            else
            {
                m_FresherQuestCtrl.gameObject.SetActive(false);
            }
        }

        //月卡
        if (m_MonthCardCtrl != null)
        {
            // The month card icon depends on its function switch and guide unlock only, not on
            // activity data.
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MonthCard) && NewGuideData.GetUnlockState(UnlockFuncType.MonthCard))
            {
                m_MonthCardCtrl.gameObject.SetActive(true);

                MonthCardEffect();
            }
            else
            {
                m_MonthCardCtrl.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each grid is re-laid only if assigned, so a panel without the second horizontal grid still
    /// works.
    /// </summary>
    private void Reposition()
    {
        if (m_HorizontalGrid != null)
            m_HorizontalGrid.Reposition();

        if (m_VerticleGrid != null)
            m_VerticleGrid.Reposition();

        if (m_SecondHorizontalGrid != null)
            m_SecondHorizontalGrid.Reposition();
    }

    /// <summary>
    /// Called from Update with the remaining time; it acts only while the online activity is open,
    /// its index is above zero and the feature is unlocked.
    /// </summary>
    private void SetRemaindTime(float times)
    {
        if (AllActivityData.m_OnLineTimeInfo.m_ActivityOpen 
            && AllActivityData.m_OnLineTimeInfo.m_CurIndex > 0 
            && NewGuideData.GetUnlockState(UnlockFuncType.OnlineTime))
        {
            // During the unlock show both countdown objects are hidden whatever the reward state.
            if (m_OnlineRewardMoving) 
            {
                m_OnLineNotYet.SetActive(false);
                m_OnLineTimeUp.SetActive(false);
            }
            else
            {
                if (!AllActivityData.m_OnLineTimeInfo.CanGetReward()) 
                {
                    // While collapsed the objects and label stay untouched, but the claimable
                    // branch below still adds to the red point count.
                    if (m_IsOn)
                    {
                        m_OnLineNotYet.SetActive(true);
                        m_OnLineTimeUp.SetActive(false);
                        m_OnlineRewardCtrl.ShowRedPoint(false);

                        mOnlineGT.UpdateTime(times);
                        // Days are folded into hours, so 1 day 2 hours 5 minutes 9 seconds shows
                        // as 26:05:09; D2 pads to two digits but does not cut longer values, so
                        // 100 hours shows three digits.
                        m_RemainTime.text = (mOnlineGT.Hour + mOnlineGT.Day * 24).ToString("D2") + ":" + mOnlineGT.Minute.ToString("D2") + ":" + mOnlineGT.Second.ToString("D2");
                    }
                }
                else
                {
                    if (m_IsOn)
                    {
                        // activeSelf is checked first, so each object is switched only when its
                        // state actually differs.
                        if (m_OnLineNotYet.activeSelf)
                        {
                            m_OnLineNotYet.SetActive(false);
                        }
                        if (!m_OnLineTimeUp.activeSelf) 
                        {
                            m_OnLineTimeUp.SetActive(true);
                        }
                        m_OnlineRewardCtrl.ShowRedPoint(true);
                    }
                    // Adds one on every tick while the reward is claimable, whether expanded or
                    // not; only whether m_RedPointsCount is above zero is ever read, in
                    // OnCompleteScale.
                    m_RedPointsCount += 1;
                }
            }
        }
    }

    /// <summary>
    /// The growth red point is used only for valid VIP info, where it also adds one to the count;
    /// invalid info clears the point without counting.
    /// </summary>
    private void VIPEffect()
    {
        CVIPInfo vipInfo = VIPData.Instance.VIPInfo;
        if (vipInfo != null && m_VipCtrl != null)
        {
            if (vipInfo.m_bValid)
            {
                m_VipCtrl.ShowRedPoint(vipInfo.m_bCanGetGrowth);
                m_RedPointsCount += vipInfo.m_bCanGetGrowth ? 1 : 0;
            }
            else
            {
                m_VipCtrl.ShowRedPoint(false);
            }
        }
        else
        {
            Debug.LogError("WorldUI_MainCut.VIPEffect.vipInfo can not be null");
        }
    }

	/// <summary>
	/// 刷新爱的基金
	/// </summary>
	private void RefreshLoveFund()
	{
		if (m_LoveFundCtrl != null)
		{
            // Besides the switch, platform flag and guide unlock, the icon is hidden once
            // LoveFundData.HasAllReward is true.
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LoveFund) && LoveFundData.IsPlatformOpen && !LoveFundData.HasAllReward && NewGuideData.GetUnlockState(UnlockFuncType.LoveFund))
			{
                m_LoveFundCtrl.gameObject.SetActive(true);
				CumulativeLoveFund();
			}
			else
			{
                m_LoveFundCtrl.gameObject.SetActive(false);
			}
		}
	}

	private void OnRefreshLoveFund(GameMsgBase msg)
	{
		RefreshLoveFund();
	}

    /// <summary>
    /// Only m_SecondHorizontalGrid is re-laid here, not the other two grids.
    /// </summary>
    private void OnGetOnlineRewardSuc(GameMsgBase msg)
    {
        SetOnlineState();
        m_SecondHorizontalGrid.Reposition();
    }

    private void OnUpdateOnlineTimeRewardInfo(GameMsgBase msg)
    {
        SetOnlineState();
        m_SecondHorizontalGrid.Reposition();
    }

    private void SetOnlineState() 
    {
        if (m_OnlineRewardCtrl != null)
        {
            if (AllActivityData.m_OnLineTimeInfo.m_ActivityOpen && NewGuideData.GetUnlockState(UnlockFuncType.OnlineTime))
            {
                // An m_CurIndex of zero hides the icon even though the activity is open.
                bool onLineRewardOpen = AllActivityData.m_OnLineTimeInfo.m_CurIndex != 0;
                m_OnlineRewardCtrl.gameObject.SetActive(onLineRewardOpen);
                // The else branch also runs when the index is zero, but the icon is hidden in that
                // case.
                if (onLineRewardOpen && !AllActivityData.m_OnLineTimeInfo.CanGetReward())
                {
                    m_OnLineNotYet.gameObject.SetActive(true);
                    m_OnLineTimeUp.gameObject.SetActive(false);
                }
                else
                {
                    m_OnLineNotYet.gameObject.SetActive(false);
                    m_OnLineTimeUp.gameObject.SetActive(true);
                }
            } 
            else 
            {
                m_OnlineRewardCtrl.gameObject.SetActive(false);
            }
        }
    }

    private void OnRefreshFresherRewardEffect(GameMsgBase msg)
    {
        FresherRewardEffect();
    }

    private void OnRefreshFresherQuestEffect(GameMsgBase msg)
    {
        FresherQuestEffect();
    }

    private void OnBeUsePrivilege(GameMsgBase msg)
    {
        RefreshLWStarEffect();
    }

    private void OnSyncCharmInfoRes(GameMsgBase msg)
    {
        RefreshLWStarEffect();
    }

    private void OnGetLWStarMedalRes(GameMsgBase msg)
    {
        RefreshLWStarEffect();
    }

    /// <summary>
    /// The scene switch is attempted as soon as this result arrives; OnClickStarMentor starts the
    /// flow with EnterStarMentor.
    /// </summary>
    private void OnGetParcloseBriefInfoResult(GameMsgBase Msg)
    {
        SceneSwitchMgr.TrySwitch(new StarMentorSceneSwitch());
    }

    /// <summary>
    /// Each true condition counts one, so a new event plus a medal not yet gained, with no
    /// promotion available, gives 2: the red point turns on and 2 is added to the count even if the
    /// control is unassigned.
    /// </summary>
    private void RefreshLWStarEffect()
    {
        //白银轮盘红点
        int needShowNum = LWStarData.IsHaveNewEvent ? 1 : 0;
        needShowNum += LWStarData.IsCanPromote() ? 1 : 0;
        // This term counts when the medal has not been gained, the opposite sense of the two lines
        // above.
        needShowNum += LWStarData.IsGainMedal ? 0 : 1;
        m_RedPointsCount += needShowNum;

        if (m_LWStarEffectCtrl != null)
            m_LWStarEffectCtrl.ShowRedPoint(needShowNum > 0);
    }

    private void FresherRewardEffect()
    {
        FresherRewardData data = AllActivityData.m_FresherRewardDataInfo;
        if (data != null)
        {
            // Adds the number of unreceived fresher rewards to the count even when the control is
            // unassigned.
            ushort needShow = data.UnReceivedFresherRewardCount();
            if (m_FresherRewardCtrl != null)
            {
                m_FresherRewardCtrl.ShowRedPoint(needShow > 0);
            }
            m_RedPointsCount += needShow;
        }
        else
        {
            Debug.LogError("WorldUI_MainCut.FresherRewardEffect.data can not be null");
        }

    }

    private void FresherQuestEffect()
    {
        // The unawarded quest count is added in full, so three pending quests add 3 while turning
        // on a single red point.
        int unawardNum = FresherQuestData.GetUnAwardCount();

        if (m_FresherQuestCtrl != null)
        {
            m_FresherQuestCtrl.ShowRedPoint(unawardNum > 0);
        }
        m_RedPointsCount += unawardNum;
    }

    /// <summary>
    /// The month card adds at most one red point: either the player has never opened the month card
    /// window, tracked per MainPlayerID string, or m_MonthCardState is 1 or 2 and m_GetGift is 0.
    /// </summary>
    private void MonthCardEffect()
    {
        bool haveAward = false;

        //打开过月卡界面
        if (!PlayerSetting.HasOpenMonthCard(CommonLogicData.MainPlayerID.ToString()))
        {
            m_RedPointsCount += 1;
            haveAward = true;
        }
        else if (MonthCardData.m_MonthCardState == 1 || MonthCardData.m_MonthCardState == 2)
        {
            if (MonthCardData.m_GetGift == 0)
            {
                //今日奖励没有领取
                m_RedPointsCount += 1;
                haveAward = true;
            }
        }

        if (m_MonthCardCtrl != null)
        {
            m_MonthCardCtrl.ShowRedPoint(haveAward);
        }
    }

    private void OnClickVipBtn()
    {
        OpenUI(UIFlag.ui_vip, true);
    }

    private void OnClickChatBtn()
    {
        OpenUI(UIFlag.ui_signin);
    }

    private void OnClickFresherRewardBtn()
    {
        OpenUI(UIFlag.ui_fresherreward);
    }

    private void OnClickFresherQuestBtn()
    {
        OpenUI(UIFlag.ui_fresherquest);
    }

    private void OnClickMonthCardBtn()
    {
        // Recording the open after showing the window removes the first red-point branch of
        // MonthCardEffect for this player from the next refresh on.
        OpenUI(UIFlag.ui_monthcard);

        // 防止界面没有红点
        PlayerSetting.OpenMonthCard(CommonLogicData.MainPlayerID.ToString());
    }

	private void OnClickLuckyToFlip()
	{
        // With the LuckyCard switch off the click does nothing; with it on but the activity
        // closed, only a tip is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LuckyCard))
        {
            if (!LuckyToFlipData.IsOpen())
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LuckyToFlip_ActivityNotOpen"));
                return;
            }
            else
            {
                if (LuckyToFlipData.HasRedPoint)
                {
                    // The click message is sent only while a red point is pending; the config and
                    // lucky player list are requested on every open, the latter naming
                    // MSG_S2C_LuckyPlayerInfo as its reply, and the window opens without waiting.
                    MsgSender.SendMsg<GameMsg_C2S_ClickLuckyCard>();
                }
                MsgSender.SendMsg<GameMsg_C2S_SendFlipCardConfig>();
                MsgSender.SendMsg<GameMsg_C2S_GetLuckyPlayerList>(null, GameMsgType.MSG_S2C_LuckyPlayerInfo);
                OpenUI(UIFlag.ui_luckytoflip);
            }
        }
	}

    private void OnClickStarMentor(GameObject go)
    {
        // The switch is checked here as well, so a closed feature shows a tip instead of starting
        // the entry.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.StarMentor))
        {
            StarMentorMsgSender.Instance.EnterStarMentor();
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarMentor_NotOpen"));
        }
    }

    private void UpdateReceiveState(GameMsgBase msg)
    {
        // When the flag is not set, the same reply only refreshes the love fund icon and re-lays
        // the grids.
        if (m_IsOpenLoveFund)
        {
            OpenUI(UIFlag.ui_lovefund);
            m_IsOpenLoveFund = false;

            //打开宠物基金之后，不再提示新
            if (!LoveFundData.IsNewFund)
            {
                // The first open while IsNewFund is false tells the server and sets the flag,
                // after which ShowNewSprite hides the love fund's new marker and stops counting
                // it.
                var isNewMsg = new GameMsg_C2S_ChangeInvestNew();
                NetworkMgr.SendMsg(isNewMsg);
                LoveFundData.IsNewFund = true;
            }
        }
        else
        {
            RefreshLoveFund();
            Reposition();
        }
    }

    private void OnRefreshVipEffect(GameMsgBase msg)
    {
        VIPEffect();
    }

    private void OnNoticeFreeCall(GameMsgBase msg)
    {
        MagicArrayEffect();
    }

    private void OnGetFirstReChargeGift(GameMsgBase msg)
    {
        // A full rebuild is needed because a finished first recharge changes the recharge button's
        // look and the start of the particle chain.
        RefreshShortCutArea();
    }

    //首充开放状态改变
    private void OnFirstPaymentStateChange(GameMsgBase msg)
    {
        SetRechargeBtn();
    }

    private void OnRefreshActEffect(GameMsgBase msg)
    {
        ActivityEffect();
    }

    private void OnRefreshWelfare(GameMsgBase msg)
    {
        WelfareEffect();
    }

    private void OnRefreshCatTreasureFree(GameMsgBase msg)
    {
        CatTreasureEffect();
    }

    private void ShowPuzzleBtn(GameMsgBase msg)
    {
        PuzzleEffect();
    }

    /// <summary>
    /// 开启魔法阵
    /// </summary>
    /// <param name="msg"></param>
    private void OnSyncMagicArrayConfig(GameMsgBase msg)
    {
        // The window opens only if the synced config reports the magic array open; otherwise a tip
        // is shown.
        if (MagicArrayData.IsOpen)
        {
            OpenUI(UIFlag.ui_magicarray);
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("MagicArray_NotOpen"));
        }
    }

    /// <summary>
    /// 打开寻猫宝物界面
    /// </summary>
    private void OpenCatTreasureUI(GameMsgBase msg)
    {
        UIMgr.ShowUISync(UIFlag.ui_cattreasure, UIFlag.ui_world, UIFlag.ui_world);
		// ContainsKey guards the indexer, which throws for a missing key; the new flag is then
		// cleared both on the server and in PlayerSetting so the marker goes away.
		if (PlayerSetting.FunctionIsNewDic.ContainsKey((byte)ShowNewFunction.CatTreasure) && PlayerSetting.FunctionIsNewDic[(byte)ShowNewFunction.CatTreasure])
		{
            NetworkMgr.SendMsg(new GameMSG_C2S_CloseNewFuntionPoint
            {
                m_FunctionType = (byte)ShowNewFunction.CatTreasure,
            });
			PlayerSetting.FunctionIsNewDic[(byte)ShowNewFunction.CatTreasure] = false;
		}
    }

    /// <summary>
    /// 炫星秀红点处理
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetHeadlineInfoRes(GameMsgBase msg)
    {
        // Runs on the headline reply, not on the click, and clears the star show new flag with the
        // same guard as OpenCatTreasureUI.
        if (PlayerSetting.FunctionIsNewDic.ContainsKey((byte)ShowNewFunction.StarShow) && PlayerSetting.FunctionIsNewDic[(byte)ShowNewFunction.StarShow])
        {
            NetworkMgr.SendMsg(new GameMSG_C2S_CloseNewFuntionPoint
            {
                m_FunctionType = (byte)ShowNewFunction.StarShow,
            });
            PlayerSetting.FunctionIsNewDic[(byte)ShowNewFunction.StarShow] = false;
        }
    }

    /// <summary>
    /// 一元购
    /// </summary>
    /// <param name="msg"></param>
    private void OnChangeOneyuanState(GameMsgBase msg)
    {
        // The serialized control is cast to the one-yuan subclass so its RefreshUI can update the
        // icon without a full rebuild.
        ShowEffectControl_oneyuan effectCtrl = m_OneYuanEffectCtrl as ShowEffectControl_oneyuan;
        effectCtrl.RefreshUI();
    }

    /// <summary>
    /// 魔法阵
    /// </summary>
    private void MagicArrayEffect()
    {
        if (m_MagicArrayEffectCtrl != null)
        {
            // A pending free call gives one red point and adds one to the count.
            bool needShow = MagicArrayData.HasFreeCall();
            m_MagicArrayEffectCtrl.ShowRedPoint(needShow);
            m_RedPointsCount += needShow ? 1 : 0;
        }
    }



    private void WelfareEffect()
    {
        int needShowNum = 0;
        // Walks every welfare type from Checkin up to but not including Max; for example, two
        // types that are open and claimable give 2 red points, one increment of m_ReceiveCount and
        // a visible point.
        for (EWelfareType i = EWelfareType.Checkin; i < EWelfareType.Max; i++)
        {
            IWelfare Welfare = WalfareFactory.GetWalfareByType(i);
            if (Welfare != null && Welfare.IsOpening() && Welfare.GetState())
            {
                needShowNum++;
            }
        }
        
        if (m_WelfareEffectCtrl != null)
        {
            if (needShowNum > 0)
            {
                m_ReceiveCount++;
            }

            m_WelfareEffectCtrl.ShowRedPoint(needShowNum > 0);
            m_RedPointsCount += needShowNum;
        }
    }

    private void PuzzleEffect()
    {
        int needShowNum = 0;
        for (int i = 0; i < PuzzleData.m_PuzzleList.Count; i++)
        {
            uint normalCount = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(PuzzleData.m_PuzzleList[i].m_NormalItem.m_nItemID);
            uint specialCount = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nItemID);

            // A puzzle with a completion time above zero is skipped as finished.
            if (PuzzleData.m_PuzzleList[i].m_CompleteTime <= 0)//没有完成
            {
                // The special item counts only when its required count is above zero, because any
                // item count meets a zero requirement; holding 7 of 10 normal items with a special
                // requirement of 0 gives no red point.
                if (normalCount >= PuzzleData.m_PuzzleList[i].m_NormalItem.m_nCount || (specialCount >= PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nCount && PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nCount > 0))
                {
                    needShowNum += 1;
                    // Stops at the first ready puzzle, so the puzzle icon adds either 0 or 1.
                    break;
                }
            }
        }

        if (m_PuzzleEffectCtrl != null)
        {
            m_PuzzleEffectCtrl.ShowRedPoint(needShowNum > 0);
        }

        m_RedPointsCount += needShowNum;
    }

    /// <summary>
    /// 寻宝
    /// </summary>
    private void CatTreasureEffect()
    {
        int needShowNum = 0;
        if (m_CatTreasureEffectCtrl != null)
        {
            // HasFreeTimes fills the count; without a control the count stays 0 and nothing is
            // added.
            CatTreasureData.HasFreeTimes(out needShowNum);
            m_CatTreasureEffectCtrl.ShowRedPoint(needShowNum > 0);
        }
        m_RedPointsCount += needShowNum;
    }

	/// <summary>
	/// New markers come from PlayerSetting.FunctionIsNewDic; a missing key means no marker.
	/// </summary>
	private void ShowNewSprite()
	{
		//炫星秀
		if (PlayerSetting.FunctionIsNewDic.ContainsKey((byte)ShowNewFunction.StarShow) && m_StarShowEffectCtrl != null)
		{
			m_StarShowEffectCtrl.OpenNewSprite(PlayerSetting.FunctionIsNewDic[(byte)ShowNewFunction.StarShow]);
		}
		else
		{
			m_StarShowEffectCtrl.OpenNewSprite(false);
		}

        //猫猫宝物
        if (PlayerSetting.FunctionIsNewDic.ContainsKey((byte)ShowNewFunction.CatTreasure) && m_CatTreasureEffectCtrl != null)
        {
            m_CatTreasureEffectCtrl.OpenNewSprite(PlayerSetting.FunctionIsNewDic[(byte)ShowNewFunction.CatTreasure]);
        }
        else
        {
            m_CatTreasureEffectCtrl.OpenNewSprite(false);
        }

		//爱的基金
		if (!LoveFundData.IsNewFund && NewGuideData.GetUnlockState(UnlockFuncType.LoveFund))
		{
			// The love fund's new marker shows while IsNewFund is false and the feature is
			// unlocked, and it counts as one red point.
			m_RedPointsCount += 1;
			m_LoveFundCtrl.OpenNewSprite(true);
		}
		else
		{
			m_LoveFundCtrl.OpenNewSprite(false);
		}
	}

    private void OnClickCatTreasure()
    {
        // The treasure type is chosen from IsOpenBindMB before requesting info, since the reply
        // handler opens the window for whichever type is set.
        if (CatTreasureData.IsOpenBindMB)
        {
            CatTreasureData.TreasureType = CatTreasureType.BindMBTreasure;
        }
        else
        {
            CatTreasureData.TreasureType = CatTreasureType.MoneyTreasure;
        }

        CatTreasureLogic.RequestTreasureInfo();
    }

    private void OnClickStarShow()
    {
        // The star show guide advances only when it is waiting on entering star show; the headline
        // message is sent every time.
        if (StarShowData.CurGuideStep == StarShowGuideStep.EnterStarShow)
        {
            StarShowData.GoToNextGuide();
        }
        StarShowMsgSender.SendHeadlineMsg();
    }

    /// <summary>
    /// 名人殿
    /// </summary>
    private void OnClickLWStar()
    {
        //是否开启
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LWStar))
        {
            // With the switch off the click does nothing, without a tip.
            LWStarMsgSender.SendGetFameOfHallInfoReq();
        }
    }

    /// <summary>
    /// 点击魔法阵
    /// </summary>
    private void OnClickMagicArrayBtn()
    {
        // The event name is reported before the switch check, so it is sent even when the magic
        // array is switched off.
        GlobalFunc.SendUmengEventName("xingyun_mf");
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicArray))
        {
            GameMsg_C2S_RequestMagicArrayConfig msg = new GameMsg_C2S_RequestMagicArrayConfig();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SyncMagicArrayConfig);
        }
    }

    /// <summary>
    /// 点击左下角的“福利”打开“福利界面”
    /// </summary>
    private void OnClickWelfare()
    {
        OpenUI(UIFlag.ui_welfare);
    }

    //点击红点入口，打开该活动的界面
    void OnActivateGift()
    {
        OpenUI(UIFlag.ui_activity);
    }

    private void OnClickPuzzleBtn()
    {
        OpenUI(UIFlag.ui_puzzle);
    }

    private void OnClickLoveFund()
    {
        LoveFundLogic.RequestInvestCount();
        LoveFundLogic.RequestRewardState();
        // The window is not opened here; the flag makes UpdateReceiveState open it when the
        // receive state reply arrives.
        m_IsOpenLoveFund = true;
    }

    private void SetRechargeBtn()
    {
        /*
         * 充值按钮显示内容 
         * 1、没开充值，界面不显示此按钮
         * 2、充值开启 并且 没有首充记录 null/0:显示首充按钮；
         * 3、充值开启 并且 有首充记录 1/2:显示充值按钮；
         */
        if (m_RechargeBtn != null)
        {
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
            {
                m_RechargeBtn.gameObject.SetActive(true);
                string spriteName = string.Empty;
                // The first-recharge look needs both the first-recharge switch and a player
                // without a first recharge; otherwise the plain recharge look is used and the
                // particle chain starts at None.
                if (SystemManager.SysMgr.m_FirstRechargeOpen && !CommonLogicData.MainPlayer.RoleAttr.HasFirstReCharge)
                {
                    spriteName = "t_shouchong";
                    m_Recharge.SetActive(false);
                    m_FirstRecharge.SetActive(true);
                    m_ShowParticle = ParticleHit.FirstRecharge;
                }
                else
                {
                    spriteName = "t_chongzhi";
                    m_Recharge.SetActive(true);
                    m_FirstRecharge.SetActive(false);
                    m_ShowParticle = ParticleHit.None;
                }
                // The same sprite name goes to the target and every button state, so the look
                // stays the same when hovered or pressed.
                m_RechargeBtn.target.spriteName = spriteName;
                m_RechargeBtn.normalSprite = spriteName;
                m_RechargeBtn.hoverSprite = spriteName;
                m_RechargeBtn.pressedSprite = spriteName;
            }
            else
            {
                m_RechargeBtn.gameObject.SetActive(false);
            }
        }
        // 充值界面小红点
        if (m_RechargeTipObj != null)
        {
            // DateTime.Today is midnight, so after a click at 20:00 the gap is 4 hours the next
            // day and 28 the day after, bringing the red point back on the second day; a click at
            // exactly midnight brings it back the next day.
            bool showRedPoint = (DateTime.Today.Subtract(PlayerSetting.LastRechargeClickTime) >= TimeSpan.FromDays(1));
            m_RedPointsCount += showRedPoint ? 1 : 0;
            m_RechargeTipObj.SetActive(showRedPoint);
        }

        if (m_RechargeEffectCtrl != null)
        {
            if (NewGuideData.GetUnlockState(UnlockFuncType.FirstRechange))
            {
                m_RechargeEffectCtrl.gameObject.SetActive(true);
                // The recharge particle plays only in the first-recharge state; when this method
                // runs alone from CHECK_RECHARGE or the state-change message, it rewrites
                // m_ShowParticle outside a full rebuild.
                m_RechargeEffectCtrl.PlayParticle(m_ShowParticle == ParticleHit.FirstRecharge);
            }
            else
            {
                m_RechargeEffectCtrl.gameObject.SetActive(false);
            }
        }
    }

    private void OnClickRecharge()
    {
        if (SystemManager.SysMgr.m_RechargeOpen && SystemSetting.IsOpenCharge())
        {
            // With first recharge enabled, a player without one gets the first-recharge window;
            // everyone else goes through RequestRechargeEnable.
            if (SystemManager.SysMgr.m_FirstRechargeOpen)
            {
                if (CommonLogicData.MainPlayer.RoleAttr.HasFirstReCharge)
                {
                    RequestRechargeEnable();
                }
                else
                {
                    OpenUI(UIFlag.ui_firstrecharge);
                }
            }
            else
            {
                RequestRechargeEnable();
            }

            // Stored on either path, so SetRechargeBtn hides the recharge red point again until a
            // later day.
            PlayerSetting.LastRechargeClickTime = DateTime.Now;
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
        }
    }

    private void RequestRechargeEnable()
    {
        // A player who has been shown the rules but is not yet VIP gets the VIP tip window instead
        // of the request.
        if (VIPData.HasShowRules
            && !VIPData.Instance.HasBecomeVip())
        {
            VIPData.SetVipTipsType(VIPTipsType.VipRechange);
            UIMgr.ShowUISync(UIFlag.ui_vipactivetips);
        }
        else
        {
            //C->S 充值项目可用情况
            GameMsg_C2S_RechargeRewardEnable msg = new GameMsg_C2S_RechargeRewardEnable();
            NetworkMgr.SendMsg(msg);
            // Starts waiting on MSG_S2C_SendRechargeEnableInfo as the reply to this request.
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SendRechargeEnableInfo);
        }
    }


    private void OnClickOneYuanBtn()
    {
        OpenUI(UIFlag.ui_oneyuan);
        // Marking it read makes OneYuanEffect drop the one-yuan red point on its next run.
        if (!OneYuanData.HasRead())
        {
            OneYuanData.SetRead();
        }
    }

    /// <summary>
    /// 设置一元购特效
    /// </summary>
    private void OneYuanEffect()
    {
        if (m_OneYuanEffectCtrl != null)
        {
            // One red point at most, only while the icon is allowed and the one-yuan page is
            // unread.
            bool needShow = OneYuanData.IsShowIcon() && !OneYuanData.HasRead();
            m_RedPointsCount += needShow ? 1 : 0;
            m_OneYuanEffectCtrl.ShowRedPoint(needShow);
        }
    }

    /// <summary>
    /// 点击【累计充值】按钮
    /// </summary>
    void OnClickCumulativeRechargeBtn()
    {
        OnClickActivityCenter(ActivityType.Activity_ChargeReward);
    }

    /// <summary>
    /// 点击【累计消费】按钮
    /// </summary>
    void OnClickCumulativeSpendBtn()
    {
        OnClickActivityCenter(ActivityType.Activity_SpendReward);
    }

    void OnClickOnLineRewardBtn()
    {
        // Opens the activity centre on the online time tab, and only while the online activity is
        // open.
        if (AllActivityData.m_OnLineTimeInfo.m_ActivityOpen) 
        {
            ActCenWndParam wndParam = new ActCenWndParam();
            wndParam.m_ActType = (byte)ActivityType.Activity_OnLineTime;
            OpenUI(UIFlag.ui_activitycenter, wndParam);
        }
    }

    /// <summary>
    /// 设置累充特效，返回是否累充奖励全部领取
    /// </summary>
    void CumulativeRechargeEffect(out bool isNotAllGet)
    {
        // The particle decision is left to the caller through the out value, while the claimable
        // count goes straight into the red point count.
        int getNum = AllActivityData.GetChargeRewardNum(out isNotAllGet);
        m_CumulativeRechargeCtrl.ShowRedPoint(getNum > 0);
        m_RedPointsCount += getNum;
    }

    /// <summary>
    /// 设置累消特效，返回是否累冲奖励全部领取
    /// </summary>
    void CumulativeSpendEffect(out bool isNotAllGet)
    {
        int getNum = AllActivityData.GetSpendRewardNum(out isNotAllGet);
        m_CumulativeSpendCtrl.ShowRedPoint(getNum > 0);
        m_RedPointsCount += getNum;
    }

	void CumulativeLoveFund()
	{
		int needShow = LoveFundData.RewardCount;
        // The pending invest reward counts on top of the reward count, so 2 rewards plus an invest
        // reward give 3.
        if (LoveFundData.CurInvestState == FundInvestState.HasInvestReward)
		{
			needShow++;
		}
		m_RedPointsCount += needShow;
		m_LoveFundCtrl.ShowRedPoint(needShow > 0);
	}

    /// <summary>
    /// 点击【每日消费/充值好礼】按钮
    /// </summary>
    void OnClickDailyRechargeSpendBtn()
    {
        OnClickActivityCenter(ActivityType.Activity_ExpenseAndRecharge);
    }

    /// <summary>
    /// 设置每日消费好礼特效，返回是否当天奖励全部领取,awardType当前已领取的进度
    /// </summary>
    void DailyRechargeSpendEffect(out bool isNotAllGet, out AwardType awardType)
    {
        // The count is added only when the control exists, unlike the two cumulative helpers,
        // which rely on their caller's null check.
        int getNum = AllActivityData.GetSpendRewardDayNum(out isNotAllGet, out awardType);
        if (m_DailyRechargeSpendCtrl != null)
        {
            m_DailyRechargeSpendCtrl.ShowRedPoint(getNum > 0);
            m_RedPointsCount += getNum;
        }
    }

    /// <summary>
    /// 点击【兑换物品】按钮
    /// </summary>
    void OnClickExchangeItemBtn()
    {
        OnClickActivityCenter(ActivityType.Activity_ItemReward);
    }

    /// <summary>
    /// 设置兑换物品特效
    /// </summary>
    void ExchageItemEffect()
    {
        // Every item that can be exchanged adds one to the count; the point shows if there is at
        // least one.
        int getNum = AllActivityData.GetCanExchangeNum();
        m_ExchangeItemCtrl.ShowRedPoint(getNum > 0);
        m_RedPointsCount += getNum;
    }

    /// <summary>
    /// 打开活动界面
    /// </summary>
    /// <param name="actType"></param>
    void OnClickActivityCenter(ActivityType actType)
    {
        // Opens the window for the first matching activity in m_AllActList; if no activity of that
        // type is listed, nothing opens.
        foreach (var actInfo in AllActivityData.m_AllActList)
        {
            if (actInfo != null && actInfo.m_ActivityType == (byte)actType)
            {
                ActCenWndParam wndExData = new ActCenWndParam();
                wndExData.m_ActType = (byte)actType;
                UIMgr.ShowUISync(UIFlag.ui_activitycenter, wndExData, m_BelongWnd.UIID);
                break;
            }
        }
    }

    /// <summary>
    /// 活动已读状态
    /// </summary>
    /// <param name="actType"></param>
    /// <param name="control"></param>
    private void ActivityReadState(ActivityType actType, ShowEffectControl control)
    {
        // Uses the first activity entry of that type; its unread flag drives the red point, and
        // the control is left untouched when no entry matches.
        if (control != null)
        {
            var count = AllActivityData.m_AllActList.Count;
            for (int i = 0; i < count; i++)
            {
                AllActivityInfo actInfo = AllActivityData.m_AllActList[i];
                if (actInfo != null && actInfo.m_ActivityType == (byte)actType)
                {
                    control.ShowRedPoint(!actInfo.m_hasRead);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    void OpenUI(UIFlag flag, object exData = null)
    {
        // Every window opened through this helper is shown with ui_world, whereas
        // OnClickActivityCenter passes m_BelongWnd.UIID.
        UIMgr.ShowUISync(flag, exData, UIFlag.ui_world);
    }

    /// <summary>
    /// Also serves as the StarShowData change callback; each call with isShow true adds one to the
    /// count until the next rebuild resets it.
    /// </summary>
    private void ShowStarShowTips(bool isShow)
    {
        if (m_StarShowEffectCtrl != null)
        {
            m_StarShowEffectCtrl.ShowRedPoint(isShow);
            m_RedPointsCount += isShow ? 1 : 0;
        }
    }

    /// <summary>
    /// 隐藏引导子对象
    /// </summary>
    private void HideChildObj()
    {
        if (NewGuideData.UnlockInfo != null)
        {
            // For every function ID still listed in the unlock info, the matching icon's child
            // objects are hidden.
            List<uint> unlockList = NewGuideData.UnlockInfo.m_FunctionID;
            for (int i = 0; i < unlockList.Count; i++)
            {
                CloseChildObj(unlockList[i], false);
            }
        }
    }

    //开始解锁玩法
    private void OnStartOpenChildObj(uint funcID)
    {
        UnlockFuncType funcType = (UnlockFuncType)funcID;
        // Only OnlineTime is acted on; any other ID returns before the moving flag is touched.
        switch (funcType)
        {
            case UnlockFuncType.OnlineTime:
            break;
            default:return;
        }
        m_OnlineRewardMoving = true;
    }

    //解锁玩法
    private void OpenChildObj(uint funcID)
    {
        // Reveals the unlocked icon's child objects, then re-lays the grids because the visible
        // content changed.
        CloseChildObj(funcID, true);
        Reposition();
    }

    private void CloseChildObj(uint funcID, bool open)
    {
        // Maps a function ID to its icon and passes open to IsOpenChildObj; IDs with no icon in
        // this switch are ignored.
        switch ((UnlockFuncType)funcID)
        {
            case UnlockFuncType.Puzzle:
                if (m_PuzzleEffectCtrl != null)
                {
                    m_PuzzleEffectCtrl.IsOpenChildObj(open);
                }
                break;
            case UnlockFuncType.MagicArray:
                if (m_MagicArrayEffectCtrl != null)
                {
                    m_MagicArrayEffectCtrl.IsOpenChildObj(open);
                }
                break;
            case UnlockFuncType.CatTreasure:
                if (m_CatTreasureEffectCtrl != null)
                {
                    m_CatTreasureEffectCtrl.IsOpenChildObj(open);
                }
                break;
            case UnlockFuncType.FirstRechange:
                if (m_RechargeEffectCtrl != null)
                {
                    m_RechargeEffectCtrl.IsOpenChildObj(open);
                }
                break;
            case UnlockFuncType.TotalRechange:
                if (m_CumulativeRechargeCtrl != null)
                {
                    m_CumulativeRechargeCtrl.IsOpenChildObj(open);
                }
                break;
            case UnlockFuncType.DailyConsume:
                if (m_DailyRechargeSpendCtrl != null)
                {
                    m_DailyRechargeSpendCtrl.IsOpenChildObj(open);
                }
                break;
            case UnlockFuncType.Exchange:
                if (m_ExchangeItemCtrl != null)
                {
                    m_ExchangeItemCtrl.IsOpenChildObj(open);
                }
                break;
            case UnlockFuncType.StarShow:
                if (m_StarShowEffectCtrl != null)
                {
                    m_StarShowEffectCtrl.IsOpenChildObj(open);
                }
                break;
            case UnlockFuncType.Activity:
                if (m_ActivityEffectCtrl != null)
                {
                    m_ActivityEffectCtrl.IsOpenChildObj(open);
                }
                break;
            case UnlockFuncType.Welfare:
                if (m_WelfareEffectCtrl != null)
                {
                    m_WelfareEffectCtrl.IsOpenChildObj(open);
                }
                break;
            case UnlockFuncType.TotalConsume:
                if (m_CumulativeSpendCtrl != null)
                {
                    m_CumulativeSpendCtrl.IsOpenChildObj(open);
                }
                break;
            case UnlockFuncType.OneYuan:
                if (m_OneYuanEffectCtrl != null)
                {
                    m_OneYuanEffectCtrl.IsOpenChildObj(open);
                }
                break;
            case UnlockFuncType.LoveFund:
                if (m_LoveFundCtrl != null)
                {
                    m_LoveFundCtrl.IsOpenChildObj(open);
                }
                break;
            case UnlockFuncType.FresherReward:
                if (m_FresherRewardCtrl != null)
                {
                    m_FresherRewardCtrl.IsOpenChildObj(open);
                }
                break;
            case UnlockFuncType.FresherQuest:
                if (m_FresherQuestCtrl != null)
                {
                    m_FresherQuestCtrl.IsOpenChildObj(open);
                }
                break;
            case UnlockFuncType.OnlineTime:
                if (m_OnlineRewardCtrl != null)
                {
                    m_OnlineRewardCtrl.IsOpenChildObj(open);
                    // The moving flag is cleared whenever the online icon is handled, whether it
                    // is being revealed or hidden.
                    m_OnlineRewardMoving = false;
                } 
                break;
            case UnlockFuncType.MonthCard:
                if (m_MonthCardCtrl != null)
                {
                    m_MonthCardCtrl.IsOpenChildObj(open);
                }
                break;
            case UnlockFuncType.LWStar:
                if (m_LWStarEffectCtrl != null)
                {
                    m_LWStarEffectCtrl.IsOpenChildObj(open);
                }
                break;
            default:
                break;
        }
    }

    void OnClickMenu()
    {
        // ChangeScale_ByiTween flips m_IsOn first, so the two lines below see the new state:
        // m_Contract after expanding, m_Stretch after collapsing; if m_ContentObj is unassigned,
        // m_IsOn stays the same and they just re-apply it.
        ChangeScale_ByiTween();
        UIUtils.SetActive(m_Contract, m_IsOn);
        UIUtils.SetActive(m_Stretch, !m_IsOn);
    }

    void ChangeScale_ByiTween()
    {
        if (m_ContentObj != null)
        {
            // Running tweens are stopped so a quick second click starts from the content's current
            // position and scale.
            iTween.Stop(m_ContentObj, "move");
            iTween.Stop(m_ContentObj, "scale");

            Vector3 scale = Vector3.zero;
            Vector3 pos = Vector3.zero;

            if (m_IsOn)
            {
                // A collapse shrinks the content to a tenth while moving it to m_OpenPos; it stays
                // active until OnCompleteScale hides it.
                m_IsOn = false;
                scale = new Vector3(0.1f, 0.1f, 1);
                pos = m_OpenPos;
            }
            else
            {
                // An expand activates the content first so the grow animation is visible; pos
                // stays at zero, so the content returns to its local origin.
                m_IsOn = true;
                UIUtils.SetActive(m_ContentObj, m_IsOn);
                scale = Vector3.one;
            }

            Hashtable args = new Hashtable();            
            args.Add("islocal", true);
            args.Add("time", 0.1f);
            args.Add("position", pos);
            iTween.MoveTo(m_ContentObj, args);

            Hashtable scaleArgs = new Hashtable();
            scaleArgs.Add("scale", scale);
            scaleArgs.Add("time", 0.1f);
            scaleArgs.Add("delay", 0f);
            scaleArgs.Add("easetype", iTween.EaseType.linear);
            scaleArgs.Add("oncomplete", "OnCompleteScale");
            // iTween calls OnCompleteScale on this GameObject when the 0.1 second scale finishes.
            scaleArgs.Add("oncompletetarget", gameObject);
            iTween.ScaleTo(m_ContentObj, scaleArgs);
        }
    }

    void OnCompleteScale()
    {
        // Collapsed content is hidden only here, after the shrink has played.
        UIUtils.SetActive(m_ContentObj, m_IsOn);
        // After an expand this is a full rebuild; after a collapse RefreshShortCutArea returns
        // early and only ShowNewSprite runs.
        InitShortCut();

        if (m_TipObject != null)
        {
            if (!m_IsOn)
            {
                // The tip shows only while collapsed and the count is above zero, the count being
                // from the last expanded rebuild plus what was added since.
                m_TipObject.SetActive(m_RedPointsCount > 0);
            }
        }
    }
}

/*
 * Shows the first top-up reward window. On show it either asks the server for the reward rules and
 * waits, or fills the window from the cached ChargeData straight away. The server reply and each
 * refresh both lead to InitData, which sets the coin icons, fills the item list and starts the
 * CreateModelPlayer coroutine with the same reward list. The reply comes through the processor
 * registered in Start. Hiding the window stops that coroutine and tears down any model player, and
 * the buttons lead to recharging, closing, the rule details window and the VIP tips window.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Charge;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Logic.Tips;

public class FirstReChargeUI_Control : UIMenuWnd
{
    [SerializeField]
    private FirstReChargeUI_ItemList m_ItemList;

    [SerializeField]
    private Transform m_DockTL;
    [SerializeField]
    private Transform m_DockBR;
    [SerializeField]
    private Camera m_DockCamera;

    [SerializeField]
    private PlayerScrutinizeControl m_PlayerScrutinizeCtrl;

    [SerializeField]
    private GameObject m_coinObject;
    [SerializeField]
    private GameObject m_GlodCoinObject;
    [SerializeField]
    private GameObject m_BindMBObject;

    private PlayerBase mModelPlayer;
    /// <summary>
    /// Cleared on every show and set only when OnHideWnd tears down an existing model player.
    /// </summary>
    private bool m_bNeedDestroyModel;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_firstrecharge;
        }
    }
    public override void OnShowWnd(WndData wndData)
    {
        m_bNeedDestroyModel = false;
        // Until the rules have been fetched, InitData is deferred to OnGetFirstRechargeRewards
        // when the response arrives; after that, showing the window uses the cached data
        // immediately.
        if (!ChargeData.InitFirstRewardRuleFlag)
        {
            //请求首冲规则信息
            GameMsg_C2S_GetFirstPaymentRewards msg = new GameMsg_C2S_GetFirstPaymentRewards();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_C2S_GetFirstPaymentRewards);
        }
        else
        {
            InitData();
        }
        
        base.OnShowWnd(wndData);
	}

    public override void OnRefreshWnd()
    {
        InitData();                             //初始化数据
        base.OnRefreshWnd();
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
        // Stopping by the same string name used in InitData halts a model load still running, so
        // it cannot finish after the window is hidden.
        StopCoroutine("CreateModelPlayer");
        // The role camera is destroyed before the player, and the reference is cleared so a second
        // hide does nothing.
        if (mModelPlayer != null)
        {
            m_bNeedDestroyModel = true;
            mModelPlayer.DestroyUIRoleCamera();
            mModelPlayer.DestroyPlayerImmediate();
            mModelPlayer = null;
        }
    }

    void Start()
    {
        // Registered for the component's lifetime, so every matching server response calls
        // InitData, including ones that arrive while the window is not waiting for them.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes, OnGetFirstRechargeRewards);
    }

    /// <summary>
    /// 获取首冲规则
    /// </summary>
    void OnGetFirstRechargeRewards(GameMsgBase msg)
    {
        InitData();
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    void InitData()
    {
        // The coin row shows if either flag is set. When both are set, the bound-coin icon wins
        // because its branch is checked first. When neither is set, the two icons keep their
        // previous state under a hidden parent.
        m_coinObject.SetActive(ChargeData.McoinRewardFlag || ChargeData.MoneyRewardFlag);
        if (ChargeData.McoinRewardFlag)
        {
            m_BindMBObject.SetActive(true);
            m_GlodCoinObject.SetActive(false);
        }
        else if (ChargeData.MoneyRewardFlag)
        {
            m_GlodCoinObject.SetActive(true);
            m_BindMBObject.SetActive(false);
        }
        InitRewardItemList(ChargeData.FirstChargeRewardsList);
        // Started by name so OnHideWnd can stop it with StopCoroutine(string); the reward list is
        // passed as the coroutine argument.
        StartCoroutine("CreateModelPlayer",ChargeData.FirstChargeRewardsList);
    }
    /// <summary>
    /// 初始化物品列表
    /// </summary>
    void InitRewardItemList(List<RewardItemElem> rewardList)
    {
        m_ItemList.InitRewardItemList(rewardList);
    }
    /// <summary>
    /// 点击充值按钮
    /// </summary>
    void OnClickRechargeBtn()
    {
        // Both the function switch and the system charge setting must be on; either one off shows
        // the same Recharge_RechargeNotOpen tip.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge))
        {
            //充值总开关
            if (SystemSetting.IsOpenCharge())
            {
                //充值开关
                MainLogic.RequestRecharge();
            }
            else
            {
                string tips = SystemTips.GetTipsContent("Recharge_RechargeNotOpen");
                TipsBoxMgr.ShowOKTipsBox(tips);
            }
        }
        else
        {
            string tips = SystemTips.GetTipsContent("Recharge_RechargeNotOpen");
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }
    /// <summary>
    /// 关闭界面按钮
    /// </summary>
    void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// 点击查看详情
    /// </summary>
    void OnClickDetail()
    {
        // The rule list is passed as window data; ReChargeUI_Ctrl reads it back as a
        // List<ChargeRuleInfo>.
        UIMgr.ShowUISync(UIFlag.ui_recharge,ChargeData.FirstChargeRewardRuleList);
    }
    /// <summary>
    /// 点击Vip规则按钮。
    /// </summary>
    void OnClickVIPRules()
    {
        // The tips type is stored in VIPData before the tips window opens, and this window's ID
        // and PreWndID are passed along with it.
        VIPData.SetVipTipsType(VIPTipsType.VipRechange);
        UIMgr.ShowUISync(UIFlag.ui_vipactivetips, UIID, null, PreWndID);
    }
}

using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Common;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Setting;
public class ReChargeUI_Ctrl : UIWnd
{
    [SerializeField]
    private ReChargeRewardUI_RuleItemList m_RewardRuleList;

    [SerializeField]
    private GameObject m_RechargeBtn;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_recharge;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // ExData is expected to be a rule list, the first top-up's or the recharge rebate's;
        // anything else becomes null and shows no rules.
        List<ChargeRuleInfo> list = wndData.ExData as List<ChargeRuleInfo>;
        m_RewardRuleList.InitRewardRuleList(list);

        if (m_RechargeBtn != null)
        {
            // Uses the same two switches as the first top-up button, so the button only shows when
            // top-up is open.
            m_RechargeBtn.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge());
        }
        base.OnShowWnd(wndData);
    }

    private void OnCloseRewardRuleClickEvent()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// 充值事件处理
    /// </summary>
    private void OnRechargeClickEvent()
    {
        MainLogic.RequestRecharge();
        UIMgr.HideUI(UIID);
    }
}

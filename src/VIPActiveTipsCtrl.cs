/*
 * Shows a VIP tips window in one of two modes chosen by VIPData.VipTisType. One mode is a
 * first-time tips panel whose labels are filled from numbered tip keys. The other is a
 * recharge-rules panel listing each spend amount with its VIP day count from VIPData.VIPRulesDic.
 * Show and refresh both rebuild the content through InitWnd, which then passes the shown type to
 * VIPLogic.SendVIPTipsState. The continue button checks the recharge switches, then either asks
 * the server whether the recharge reward is enabled or starts a recharge, and closes the window.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Charge;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Data.Tips;
using System.Collections.Generic;
using UnityEngine;

public class VIPActiveTipsCtrl : UIMenuWnd
{
    [SerializeField]
    private GameObject m_FirstTips;
    [SerializeField]
    private UILabel[] m_FirstTipsLblArr;

    [SerializeField]
    private GameObject m_RechangeRules;
    [SerializeField]
    private UILabel m_TipsLbl_Top;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UISimpleGrid m_RulesGrid;
    [SerializeField]
    private GameObject m_RulesItemPrefab;
    private DragpanelItemCache<VIPActiveRulesItem> m_VIPRulesItemCache;

    private CallBKNoData m_CallbackFun;

    #region 按钮响应
    public override UIFlag UIID
    {
        get
        { 
            return UIFlag.ui_vipactivetips;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // InitWnd runs before the base call so the content is filled before the base show logic
        // runs.
        InitWnd(VIPData.VipTisType);
        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd()
    {
        InitWnd(VIPData.VipTisType);
        base.OnRefreshWnd();
    }

    public override void OnHideWnd()
    {
        UIMgr.HideUI(UIFlag.ui_vip);
        base.OnHideWnd();
    }
    #endregion

    private void InitWnd(VIPTipsType tipType)
    {
        if (m_FirstTips != null)
        {
            // Both panels are switched off first and only the one matching tipType is turned back
            // on, so a refresh with a different type never leaves the other panel visible; any
            // other type shows neither.
            m_FirstTips.SetActive(false);
            if (tipType == VIPTipsType.VipActFirstTips)
            {
                if (m_FirstTipsLblArr != null)
                {
                    for (int i = 0; i < m_FirstTipsLblArr.Length; i++)
                    {
                        // Label i gets the tip keyed "VIP_ActiveTips_" plus i, so the array length
                        // decides how many keys are read, starting at 0.
                        m_FirstTipsLblArr[i].text = SystemTips.GetTipsContent("VIP_ActiveTips_" + i);
                    }
                }
                m_FirstTips.SetActive(true);
            }
        }

        if (m_RechangeRules != null)
        {
            m_RechangeRules.SetActive(false);
            if (tipType == VIPTipsType.VipRechange)
            {
                InitVipRechangeTips();
                VIPData.HasShowRules = false;
                m_RechangeRules.SetActive(true);
            }
        }

        VIPLogic.SendVIPTipsState(tipType);
    }

    private void InitVipRechangeTips()
    {
        if (m_TipsLbl_Top != null)
        {
            m_TipsLbl_Top.text = SystemTips.GetTipsContent("VIP_ActiveTips_Top");
        }

        // The item cache is built on first use; later calls reset it so existing rows are reused
        // instead of instantiated again.
        if (m_VIPRulesItemCache == null)
        {
            m_VIPRulesItemCache = new DragpanelItemCache<VIPActiveRulesItem>(m_RulesItemPrefab, m_RulesGrid,
                    Vector3.zero, m_DragPanel);
        }
        else
        {
            m_VIPRulesItemCache.ResetCache();
        }
        Dictionary<int, int> rulesDic = VIPData.VIPRulesDic;
        if (rulesDic != null)
        {
            VIPActiveRulesItem tmpRuleItem = null;
            VIPRulesInfo tmpRuleInfo = null;
            // Each key is a spend amount and its value the VIP days; rows follow Dictionary
            // enumeration order, which is not guaranteed to be sorted by amount, and a row is
            // skipped if the cache returns null.
            foreach (int needMoney in rulesDic.Keys)
            {
                tmpRuleInfo = new VIPRulesInfo();
                tmpRuleInfo.m_NeedMoney = needMoney;
                tmpRuleInfo.m_VIPDays = rulesDic[needMoney];
                tmpRuleItem = m_VIPRulesItemCache.OccupyItem();
                if (tmpRuleItem != null)
                {
                    tmpRuleItem.InitItem(tmpRuleInfo);
                }
            }
        }
    }

    //无条件充值奖励活动，已经获得过首充奖励时不显示活动
    private void RequestRechargeEnable()
    {
        GameMsg_C2S_RechargeRewardEnable gameMsg = new GameMsg_C2S_RechargeRewardEnable(); // 发送获得是否首充
        NetworkMgr.SendMsg(gameMsg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RechargeReward_Enable_Res);
    }

    #region 按钮响应
    //打开VIP界面
    void OnClickOpenVIP()
    {
        UIMgr.ShowUISync(UIFlag.ui_vip, null, UIID);
    }

    //冲值操作
    void OnClickContinue()
    {
        //设置中判断是否能充值
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            //判断首充礼活动是否开启
            if (SystemManager.SysMgr.m_FirstRechargeOpen)
            {
                // Players flagged HasFirstReCharge get the reward-enable query; others are sent to
                // recharge, and a pay callback is registered that closes this window through
                // CloseVIPActiveTips.
                if (PrideLor.Client.Logic.CommonLogicData.MainPlayer.RoleAttr.HasFirstReCharge)
                {                 
                    RequestRechargeEnable();
                }
                else//为充值 跳转
                {
                    MainLogic.RequestRecharge();
                    PCommonLogic.SendPayMsgCallBack(new PCallback<string>(CloseVIPActiveTips));
                }
            }
            else
            {
                // With the first-recharge event off, the reward-enable query is sent regardless of
                // recharge history.
                RequestRechargeEnable();
            }
            // Reached on every recharge-allowed path, so the window closes right after the request
            // is sent.
            UIMgr.CloseUI(this);
        }
        else
        {
            string content = SystemTips.GetTipsContent("Recharge_RechargeNotOpen");
            // When recharge is switched off, the window stays open until the player confirms the
            // tip box, whose callback closes it.
            TipsBoxMgr.ShowOKTipsBox(content, new CallBKNoData(OnClickClose));
        }

    }

    //关闭界面

    void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }

    private void CloseVIPActiveTips(string ui)
    {
        UIMgr.CloseUI(this);
    }
    #endregion
}

/*
 * Window for buying more ten-times uses in lantern rooms. Opening or refreshing fills the labels
 * from LanternData: the explanation, the reset time, and the current and next price with the
 * currency name. Confirm checks the main player's money through PayUtility, which receives
 * RequestRecharge and DoConfirm as callbacks. DoConfirm sends the buy request and closes the
 * window.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data;

public class LanternRoom_TenTimeTrade : UIMenuWnd
{
    [SerializeField]
    private UILabel m_LabelCurTips = null;
    [SerializeField]
    private UILabel m_LabelNextTips = null;
    [SerializeField]
    private UILabel m_LabelInfoTips = null;
    [SerializeField]
    private UILabel m_LabelTimeTips = null;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_lantern_buytentime; }
    }

    /// <summary>
    /// Labels are filled before the base show so the window opens with current values.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        SetTradeInfo();
        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd()
    {
        SetTradeInfo();
        base.OnRefreshWnd();
    }

    public void SetTradeInfo()
    {
        m_LabelInfoTips.text = SystemTips.GetTipsContent("LanternTenTimeTips");
        // Integer division by 3600 truncates, so 5400 shows as 1.
        string strH = (LanternData.m_nFreeTenTimeReset / 3600).ToString();
        m_LabelTimeTips.text = SystemTips.GetTipsContent("LanternTenTimeReset", new string[] { string.Empty, strH });

        string strName = SystemTips.GetTipsContent(CommonFunc.GetMoneyName((Money_Type)LanternData.m_nCurMoneyType));
        m_LabelCurTips.text = SystemTips.GetTipsContent("LanternTenTimeCurCost", new string[] { string.Empty, LanternData.m_nCurMoneyCount.ToString(), strName});

        strName = SystemTips.GetTipsContent(CommonFunc.GetMoneyName((Money_Type)LanternData.m_nNextMoneyType));
        m_LabelNextTips.text = SystemTips.GetTipsContent("LanternTenTimeNextCost", new string[] { string.Empty, LanternData.m_nNextMoneyCount.ToString(), strName });
    }

    private void OnClickCancelBtn()
    {
        UIMgr.CloseUI(this);
    }

    private void OnClickConfirmBtn()
    {
        CheckMoney();
    }

    /// <summary>
    /// With no main player or no role attributes, nothing happens and the window stays open.
    /// </summary>
    private void CheckMoney()
    {
        PlayerBase localPlayer = CommonLogicData.MainPlayer;
        if (localPlayer != null && localPlayer.RoleAttr != null)
        {
            PayUtility.CheckMoney(LanternData.m_nCurMoneyType, localPlayer.RoleAttr, LanternData.m_nCurMoneyCount, RequestRecharge, DoConfirm, "LanternNotEnoughMBbind", "LanternNotEnoughGlodCoin");
        }
    }

    private void RequestRecharge()
    {
        string strTips = string.Empty;
        // A recharge button is offered only when both the recharge function switch and the charge
        // setting allow it; otherwise a plain notice is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {        
            strTips = SystemTips.GetTipsContent("LanternNotEnoughMB");
            string strBtn = SystemTips.GetTipsContent("Goods_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(strTips, strBtn, DoRecharge);
        }
        else
        {
            strTips = SystemTips.GetTipsContent("LanternNotEnoughMoney");
            TipsBoxMgr.ShowOKTipsBox(strTips);
        }
    }

    private void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }

    /// <summary>
    /// The request is sent without waiting for a reply, and the window closes at once. No counts
    /// are changed here.
    /// </summary>
    private void DoConfirm()
    {
        RequestBuyTenTime();
        OnClickCancelBtn();
    }

    private void RequestBuyTenTime()
    {
        GameMsg_C2S_RequestBuyTenTimes csBuyTenTime = new GameMsg_C2S_RequestBuyTenTimes();
        NetworkMgr.SendMsg(csBuyTenTime);
    }
}

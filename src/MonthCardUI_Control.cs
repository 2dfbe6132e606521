using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.MonthCard;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MonthCard;

/// <summary>
/// The month card window: asks the server for the card on each show and then shows its rule, its
/// price and what opening it gives at once, its daily reward and, while it runs, its time. The
/// card is opened or renewed with diamonds on the server; the daily reward is taken once a day
/// while the card runs. An open or a renewal shows what it gave; a refusal shows its reason.
/// </summary>
public class MonthCardUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_RuleLabel;
    [SerializeField]
    private UILabel m_PriceLabel;
    [SerializeField]
    private UILabel m_GainLabel;
    [SerializeField]
    private UILabel m_TimeLabel;
    [SerializeField]
    private FirstReChargeUI_ItemList m_RewardList;
    [SerializeField]
    private UIImageButton m_BtnOpen;
    [SerializeField]
    private UIImageButton m_BtnRenew;
    [SerializeField]
    private UIImageButton m_BtnGetReward;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_monthcard; }
    }

    /// <summary>
    /// The card runs in states 1 and 2, as the shortcut bar's red point reads them.
    /// </summary>
    private static bool IsRunning
    {
        get { return MonthCardData.m_MonthCardState == 1 || MonthCardData.m_MonthCardState == 2; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        RefreshButtons();
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestMonthCard());
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestMonthCardRes);
        base.OnShowWnd(wndData);
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestMonthCardRes, OnRequestMonthCardRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DredgeMonthCardSuc, OnDredgeMonthCardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DredgeMonthCardFail, OnMonthCardFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RenewMonthCardSuc, OnRenewMonthCardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RenewMonthCardFail, OnMonthCardFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMonthCardRewardsSuc, OnGetMonthCardRewardsSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMonthCardRewardsFail, OnMonthCardFail);
    }

    private void OnRequestMonthCardRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestMonthCardRes res = msg as GameMsg_S2C_RequestMonthCardRes;
        if (res != null)
        {
            m_RuleLabel.text = res.m_RuleText;
            m_PriceLabel.text = res.m_OpenUseMB.ToString();
            m_GainLabel.text = res.m_AfterOpenGain.ToString();
            m_RewardList.InitRewardItemList(res.m_RewardList);
            ShowTime(res.m_StartTime, res.m_EndTime);
            RefreshButtons();
        }
    }

    private void OnDredgeMonthCardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_DredgeMonthCardSuc res = msg as GameMsg_S2C_DredgeMonthCardSuc;
        if (res != null)
        {
            ShowTime(res.m_StartTime, res.m_EndTime);
            RefreshButtons();
            ShowReward(RewardWndType.DredgeMonthCardReward, res.m_RewardList, res.m_nBindMBill, res.m_Money);
        }
    }

    private void OnRenewMonthCardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_RenewMonthCardSuc res = msg as GameMsg_S2C_RenewMonthCardSuc;
        if (res != null)
        {
            ShowTime(res.m_StartTime, res.m_EndTime);
            RefreshButtons();
            ShowReward(RewardWndType.RenewMonthCardReward, res.m_RewardList, res.m_nBindMBill, res.m_Money);
        }
    }

    private void OnGetMonthCardRewardsSuc(GameMsgBase msg)
    {
        RefreshButtons();
    }

    /// <summary>
    /// The three refusals carry one error byte, an EMonthCardMsgError whose name is its tip.
    /// </summary>
    private void OnMonthCardFail(GameMsgBase msg)
    {
        byte error = 0;
        if (msg is GameMsg_S2C_DredgeMonthCardFail)
        {
            error = ((GameMsg_S2C_DredgeMonthCardFail)msg).m_errorTypes;
        }
        else if (msg is GameMsg_S2C_RenewMonthCardFail)
        {
            error = ((GameMsg_S2C_RenewMonthCardFail)msg).m_errorTypes;
        }
        else if (msg is GameMsg_S2C_GetMonthCardRewardsFail)
        {
            error = ((GameMsg_S2C_GetMonthCardRewardsFail)msg).m_errorTypes;
        }
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(((EMonthCardMsgError)error).ToString()));
    }

    private void ShowTime(int startTime, int endTime)
    {
        m_TimeLabel.text = IsRunning ? CommonFunc.GetDateTimeByInt32From1970(startTime).ToString("yyyy-MM-dd") + " - "
            + CommonFunc.GetDateTimeByInt32From1970(endTime).ToString("yyyy-MM-dd") : string.Empty;
    }

    /// <summary>
    /// Open while the card does not run, renew while it does; the daily reward only while it runs
    /// and today's is not taken.
    /// </summary>
    private void RefreshButtons()
    {
        m_BtnOpen.gameObject.SetActive(!IsRunning);
        m_BtnRenew.gameObject.SetActive(IsRunning);
        m_BtnGetReward.isEnabled = IsRunning && MonthCardData.m_GetGift == 0;
    }

    private void ShowReward(RewardWndType type, List<RewardItemElem> rewards, int bindMB, int money)
    {
        RewardWndParam param = new RewardWndParam();
        param.m_type = type;
        param.SetReward(rewards);
        if (bindMB > 0)
        {
            param.AddMoney(Money_Type.MBbind, (uint)bindMB);
        }
        if (money > 0)
        {
            param.AddMoney(Money_Type.GoldCoin, (uint)money);
        }
        UIMgr.ShowUISync(UIFlag.ui_reward, UIID, param);
    }

    private void OnClickOpen()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_DredgeMonthCard());
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_DredgeMonthCardSuc, GameMsgType.MSG_S2C_DredgeMonthCardFail);
    }

    private void OnClickRenew()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RenewMonthCard());
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RenewMonthCardSuc, GameMsgType.MSG_S2C_RenewMonthCardFail);
    }

    private void OnClickGetReward()
    {
        if (!IsRunning || MonthCardData.m_GetGift != 0)
        {
            return;
        }
        NetworkMgr.SendMsg(new GameMsg_C2S_GetMonthCardRewards());
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetMonthCardRewardsSuc, GameMsgType.MSG_S2C_GetMonthCardRewardsFail);
    }

    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
}

/*
 * Runs the love fund window: invest or receive button, investor count, MB received and remaining,
 * and two grids of time and count rewards. Showing or refreshing the window rebuilds all of these
 * from LoveFundData. Server replies registered in Start update parts of the view. While the window
 * is shown, Update asks the server for the investor count every five seconds. Investing goes
 * through a confirm box and a money check, then either a recharge prompt or an invest request
 * whose reply is awaited.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.LoveFund;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.LoveFund;
using PrideLor.Client.Network.SystemSetting;
using UnityEngine;

public class LoveFund_Control : UIWnd,IUpdatePageHandler
{
    [SerializeField] private UIImageButton m_InvestBtn;
    [SerializeField] private UIImageButton m_ReceiveBtn;
    [SerializeField] private UILabel m_ReceiveBtnLabel;
    [SerializeField] private UILabel m_PeopleNumber;
    [SerializeField] private UILabel m_HasReceiveMB;
    [SerializeField] private UILabel m_RemainMb;
    [SerializeField] private OverlappedGrid m_TimeOverlappedGrid;
    [SerializeField] private OverlappedGrid m_CountOverlappedGrid;

    private int m_CurPage;

    /// <summary>
    /// Seconds counted since the last count request, compared against the five-second interval
    /// below.
    /// </summary>
    private float m_TimeingTime = 0f;
    private float m_SpacingTime = 5f;

    private bool m_UIIsShow = false;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_lovefund; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        InitUIWnd();

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // Count items are cleared before hiding so their icon textures are released.
        ClearRingItemData();

        base.OnHideWnd();
    }

    public override void OnRefreshWnd()
    {
        InitUIWnd();
    }

    void Start()
    {
        // Each handler casts the message to its own type and ignores anything else.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InvestorsCountResult, OnUpdateCount);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InvestorReceiveStateResult, GetReceiveStateRefresh);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetInvestmentRewardResult, GetRewardResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestInvestResult, RequestInvestResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateRewardState, UpdateRewardState);
    }

    private void GetReceiveStateRefresh(GameMsgBase Msg)
    {
        GameMsg_S2C_InvestorReceiveStateResult curMsg = Msg as GameMsg_S2C_InvestorReceiveStateResult;

        if (curMsg != null)
        {
            RefreshTimeGridState();
            RefreshCountGridState();
        }
    }

    private void UpdateRewardState(GameMsgBase Msg)
    {
        GameMsg_S2C_UpdateRewardState curMsg = Msg as GameMsg_S2C_UpdateRewardState;

        if (curMsg != null)
        {
            RefreshCountGridState();
        }
    }

    private void RequestInvestResult(GameMsgBase Msg)
    {
        GameMsg_S2C_RequestInvestResult curMsg = Msg as GameMsg_S2C_RequestInvestResult;

        if (curMsg != null)
        {
            // Error 0 means success. Otherwise the tip key is built from the code, e.g. error 3
            // gives "LoveFund_InvestError_3".
            if (curMsg.m_Error == 0)
            {
                DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("LoveFund_InvestSuccess"));
                RefreshInvestBtn();
            }
            else
            {
                string content = SystemTips.GetTipsContent("LoveFund_InvestError_" + curMsg.m_Error);

                TipsBoxControl.ShowOKTipsBox(content, null);
            }
        }
    }

    private void GetRewardResult(GameMsgBase Msg)
    {
        GameMsg_S2C_GetInvestmentRewardResult curMsg = Msg as GameMsg_S2C_GetInvestmentRewardResult;

        if (curMsg != null)
        {
            if (curMsg.m_Error == 0)
            {
                string content = null;

                // Index 0 is the invest reward itself, the same index OnReceiveReward requests.
                // Other indexes are looked up to decide between time and count rewards.
                if (curMsg.m_FundIndex == 0)
                {
                    UpdateMBCount();
                    RefreshInvestBtn();
                    content = SystemTips.GetTipsContent("LoveFund_GetMBReward", LoveFundData.InvestRewardCount);
                }
                else
                {
                    FundRewardBaseInfo baseInfo = LoveFundData.GetBaseInfoByIndex(curMsg.m_FundIndex);

                    if (baseInfo.m_FundRewardType == (byte)FundRewardType.TimeReward)
                    {
                        content = SystemTips.GetTipsContent("LoveFund_GetMBReward", baseInfo.m_MB);

                        // A time reward rebuilds the whole duration grid and recomputes the MB
                        // totals. A count reward only refreshes the count grid's state.
                        InitDurationReward();
                        UpdateMBCount();
                    }
                    else if (baseInfo.m_FundRewardType == (byte)FundRewardType.CountReward)
                    {
                        content = SystemTips.GetTipsContent("LoveFund_GetBindMBReward", baseInfo.m_BindMB);
                        RefreshCountGridState();
                    }
                }

                TipsBoxControl.ShowOKTipsBox(content, null);
            }
            else
            {
                string content = SystemTips.GetTipsContent("LoveFund_ReceiveError" + curMsg.m_Error);

                TipsBoxControl.ShowOKTipsBox(content, null);
            }
        }
    }

    private void OnUpdateCount(GameMsgBase Msg)
    {
        GameMsg_S2C_InvestorsCountResult curMsg = Msg as GameMsg_S2C_InvestorsCountResult;

        if (curMsg != null)
        {
            UpdatePeopleNumber();

            // A NextTarget of 0 is treated as having no further target. Example: AllCount 120 and
            // NextTarget 100 pass the check, so reward states are recomputed before the grid
            // refresh shows them.
            if (LoveFundData.AllCount >= LoveFundData.NextTarget && LoveFundData.NextTarget != 0)
            {
                LoveFundData.RefreshCountRewardState();
                LoveFundData.GetAchieveCount();
                RefreshCountGridState();
            }
        }
    }

    private void Update()
    {
        // The timer only advances while the window shows. On reaching five seconds it is reset to
        // 0 rather than reduced by five, so the leftover fraction is dropped.
        if (UIMgr.IsUIShowing(UIFlag.ui_lovefund))
        {
            m_TimeingTime += Time.deltaTime;

            if (m_TimeingTime >= m_SpacingTime)
            {
                m_TimeingTime = 0;
                LoveFundLogic.RequestInvestCount();
            }
        }
    }

    private void InitUIWnd()
    {
        UpdateMBCount();
        RefreshInvestBtn();
        UpdatePeopleNumber();

        InitCountReward();
        InitDurationReward();
    }

    private void UpdateMBCount()
    {
        uint gotMB = 0;
        uint remainMB = 0;

        LoveFundData.CalculateMB(out gotMB, out remainMB);

        UIUtils.LabelShow(m_HasReceiveMB, "LoveFund_HasReceiveCount", gotMB);
        UIUtils.LabelShow(m_RemainMb, "LoveFund_RemainCount", remainMB);
    }

    private void RefreshInvestBtn()
    {
        // Both buttons are hidden first; any state outside the three below leaves both hidden.
        UIUtils.SetActive(m_ReceiveBtn, false);
        UIUtils.SetActive(m_InvestBtn, false);

        if (LoveFundData.CurInvestState == FundInvestState.NotInvest)
        {
            UIUtils.SetActive(m_InvestBtn, true);
        }
        else if (LoveFundData.CurInvestState == FundInvestState.HasInvestReward)
        {
            UIUtils.SetActive(m_ReceiveBtn, true);
            UIUtils.SetButtonEnable(m_ReceiveBtn, true);
            UIUtils.LabelShow(m_ReceiveBtnLabel, "LoveFund_Receive");
        }
        else if (LoveFundData.CurInvestState == FundInvestState.AlreadyInvest)
        {
            UIUtils.SetActive(m_ReceiveBtn, true);
            UIUtils.SetButtonEnable(m_ReceiveBtn, false);
            UIUtils.LabelShow(m_ReceiveBtnLabel, "LoveFund_HasReceive");
        }
    }

    private void UpdatePeopleNumber()
    {
        UIUtils.LabelShow(m_PeopleNumber, "LoveFund_PeopleCount", LoveFundData.AllCount);
    }

    private void InitCountReward()
    {
        if (m_CountOverlappedGrid != null && LoveFundData.CountList != null)
        {
            // This window, which implements IUpdatePageHandler, is passed in both trailing
            // arguments.
            m_CountOverlappedGrid.RefreshGrid(LoveFundData.CountList, this, this);
        }
    }

    private void InitDurationReward()
    {
        if (m_TimeOverlappedGrid != null && LoveFundData.DurationList != null)
        {
            m_TimeOverlappedGrid.RefreshGrid(LoveFundData.DurationList, this, this);
        }
    }

    private void RefreshTimeGridState()
    {
        if (m_TimeOverlappedGrid != null)
        {
            m_TimeOverlappedGrid.RefreshState();
        }
    }

    private void RefreshCountGridState()
    {
        if (m_CountOverlappedGrid != null)
        {
            m_CountOverlappedGrid.RefreshState();
        }
    }

    private void ClearRingItemData()
    {
        if (m_CountOverlappedGrid != null)
        {
            CountRewardItem item = null;

            if (m_CountOverlappedGrid != null)
                if (m_CountOverlappedGrid.Unit != null)
                    if (m_CountOverlappedGrid.Unit.ItemMgr != null)
                    {
                        // Walks every cached grid item; items without a CountRewardItem component
                        // are skipped.
                        DragpanelItemCache<OverlappedItemBase> ItemList = m_CountOverlappedGrid.Unit.ItemMgr.ItemCache;

                        if (ItemList != null)
                        {
                            for (int i = 0; i < ItemList.ItemList.Count; ++i)
                            {
                                item = ItemList.ItemList[i].GetComponent<CountRewardItem>();

                                if (item != null)
                                {
                                    item.ClearData();
                                }
                            }
                        }
                    }
        }
    }

    //点击立即投资
    private void OnRequestInvest()
    {
        string content = SystemTips.GetTipsContent("LoveFund_InvestNeed", LoveFundData.InvestNeedCount);

        // CheckMoney unboxes its argument as uint, so InvestNeedCount has to arrive as a boxed
        // uint.
        TipsBoxControl.ShowYesNoTipsBox(content, CheckMoney, LoveFundData.InvestNeedCount, null, null);
    }

    private void CheckMoney(object coust)
    {
        PlayerBase Player = CommonLogicData.MainPlayer;

        // Without a main player and its attributes, confirming does nothing.
        if (Player != null)
            if (Player.RoleAttr != null)
            {
                PayUtility.CheckMoney((byte)Money_Type.MB, Player.RoleAttr, (uint)coust, RequestRecharge,
                    RequsetInvest);
            }
    }

    private void RequestRecharge()
    {
        string content = string.Empty;

        // Recharge is offered only when both the function switch and the system setting allow it;
        // otherwise a plain OK box is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && PrideLor.Client.Data.Setting.SystemSetting.IsOpenCharge())
        {
            content = SystemTips.GetTipsContent("LoveFund_NotEnoughAndCharge");
            string rechargeText = SystemTips.GetTipsContent("Goods_Recharge");

            TipsBoxMgr.ShowYesNoTipsBox(content, rechargeText, DoRecharge, null);
        }
        else
        {
            content = SystemTips.GetTipsContent("LoveFund_NotEnough");
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    private void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }

    private void RequsetInvest()
    {
        GameMsg_C2S_RequestInvest requestMsg = new GameMsg_C2S_RequestInvest();

        NetworkMgr.SendMsg(requestMsg);
        // The wait is for the reply that RequestInvestResult handles.
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestInvestResult);
    }

    //点击领取投资奖励
    private void OnReceiveReward()
    {
        LoveFundLogic.RequestReceiveReward(0);
    }

    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }

    public void OnUpdatePage(int curPage, int totalPage)
    {
        // Only the current page is stored; the total is ignored.
        m_CurPage = curPage;
    }
}

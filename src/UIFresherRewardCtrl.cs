/*
 * Runs the seven-day newcomer reward window. On show or refresh, Init wires the page grid, day
 * checkboxes and claim button to this window, takes the current day from AllActivityData and
 * refreshes all three. It also loads the costume preview behind a loading sprite. CurDay is the
 * shared state: changing it reloads CurRewardInfo, and a day change reported by one widget
 * refreshes the others. Claiming sends the current reward's ID, asking for confirmation first when
 * a repeat claim costs money. The server's reply then updates the button and shows either the
 * rewards or an error.
 */
using UnityEngine;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Common;

public class UIFresherRewardCtrl : UIWnd
{
    [SerializeField]
    FresherRewardPage mPage;
    
    [SerializeField]
    FresherRewardDays mDays;
    
    [SerializeField]
    FresherRewardGetRewardBtn mGetBtn;
    
    [SerializeField]
    FresherRewardRole mRole;
    
    [SerializeField]
    UILabel m_LabelIntro;
    
    [SerializeField]
    UnityEngine.Transform m_NewGuideCloseDock;
    
    [SerializeField]
    UnityEngine.Transform m_NewGuideCloseDockTL;
    
    [SerializeField]
    UnityEngine.Transform m_NewGuideCloseDockBR;

    [SerializeField]
    UnityEngine.Camera m_MainCamera;
    
    [SerializeField]
    UISprite m_loading;
    
    ERewardDay day;

    private ERewardDay CurDay
    {
        get
        {
            return day;
        }

        set
        {
            // Only a real change reloads CurRewardInfo, so assigning the current day again leaves
            // it as it was.
            if (day != value)
            {
                day = value;
                CurRewardInfo = AllActivityData.m_FresherRewardDataInfo.GetFresherRewardByDay((byte)day);
            }
        }
    }

    FresherRewardInfo CurRewardInfo
    {
        get;
        set;
    }

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_fresherreward;
        }
    }

    public Camera MainCamera
    {
        get
        {
            return m_MainCamera;
        }
    }
    
    public override void OnShowWnd(WndData wndData)
    {
        // Marks the window as opened before it is built.
        UIFresherRewardHasOpened.HasOpened_fresherReward = true;
        Init();
        base.OnShowWnd(wndData);
    }

    public override void OnRefreshWnd()
    {
        Init();
        base.OnRefreshWnd();
    }

    public override void OnHideWnd()
    {
        // The preview model is destroyed whenever the window hides and is rebuilt by Init on the
        // next show.
        mRole.Unload();
        base.OnHideWnd();
    }
    
    void HideUI()
    {
        mRole.Unload();
        UIMgr.CloseUI(this);
    }

    void Init()
    {
        mPage.OnChangeDay = OnDayChangeByLeftRightBtn;
        mDays.OnChangeDay = OnDayChangeByDayBtn;
        mGetBtn.OnGetRewardFunc = OnGetReward;
        
        CurDay = (ERewardDay)AllActivityData.m_FresherRewardDataInfo.GetCurDay();
        
        // The page is built from the full list first; the refreshes that follow read the
        // CurRewardInfo loaded by the CurDay assignment above.
        RefreshUI_Page(true);
        RefreshUI_days();
        RefreshUI_GetBtn();

        // The loading sprite stays visible until FresherRewardRole calls OnFinishLoadRole.
        ShowLoading(true);        
        mRole.Cloth = AllActivityData.GetFresherRewardCloth();
        mRole.OnFinishLoad = OnFinishLoadRole;
        mRole.Load();
        
        if(AllActivityData.m_FresherRewardDataInfo != null)
        {
            m_LabelIntro.text = AllActivityData.m_FresherRewardDataInfo.m_strContent;
        }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFresherRewardSuc, OnGetRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFresherRewardFail, OnGetRewardFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFresherAllSignReward, OnFresherAllSignReward);
    }

    void OnGetRewardSuc(GameMsgBase msg)
    {
        RefreshUI_GetBtn();        
        GameMsg_S2C_GetFresherRewardSuc sucMsg = msg as GameMsg_S2C_GetFresherRewardSuc;
        if (sucMsg != null)
        {
            FresherRewardInfo curReward = AllActivityData.m_FresherRewardDataInfo.GetFresherRewardByDay(sucMsg.m_nID);
            // The popup appears only when the message's ID matches a reward in the local data.
            if (curReward != null && curReward.m_nID == sucMsg.m_nID)
            {
                string strTitle = SystemTips.GetTipsContent("VipReward_Type_2");
                string strContent = SystemTips.GetTipsContent("RewardWithVip_Content");
                byte nRewardType = (byte)RewardWithVipType.SevenSign;
                RewardWithVipWndParam param = new RewardWithVipWndParam(strTitle, strContent, nRewardType);
                param.SetReward(curReward.m_ListReward);
                UIMgr.ShowUISync(UIFlag.ui_rewardwithvip, param);
            }
        }
        
        // Broadcast on every success, whether or not the popup was shown.
        Messenger<uint>.Broadcast("QuestFunction", (uint)PrideLor.Client.Data.Quest.CompleteUseFunction.UF_RewardSevenDay);
    }

    void OnGetRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetFresherRewardFail failMsg = msg as GameMsg_S2C_GetFresherRewardFail;
        if (failMsg != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(failMsg.m_strError), null);
        }
    }
    
    void OnClickReturn()
    {
        // Announces the close before hiding, for listeners of this message.
        Messenger.Broadcast("NewGuide_FresherRewardClose");
        HideUI();
    }

    void OnFresherAllSignReward(GameMsgBase msg)
    {
        // Closes the window once the all-sign reward message arrives.
        HideUI();
    }

    void OnDayChangeByDayBtn(ERewardDay day)
    {
        // A day-button change moves the page without rebuilding it; the checkboxes already show
        // the day.
        CurDay = day;
        RefreshUI_Page(false);
        RefreshUI_GetBtn();
    }
    
    void OnDayChangeByLeftRightBtn(ERewardDay day)
    {
        // A page move updates the checkboxes; the page already shows the day.
        CurDay = day;
        RefreshUI_days();
        RefreshUI_GetBtn();
    }

    void OnFinishLoadRole()
    {
        ShowLoading(false);
    }

    void ShowLoading(bool b)
    {
        m_loading.gameObject.SetActive(b);
    }

    void RefreshUI_GetBtn()
    {
        mGetBtn.CurDay = CurDay;
        mGetBtn.CurRewardInfo = CurRewardInfo;
        
        mGetBtn.Refresh();
    }

    void RefreshUI_Page(bool init)
    {
        if (init)
        {
            mPage.RewardInfoList = AllActivityData.m_FresherRewardDataInfo.GetFresherReward();
            mPage.Refresh(CurDay);
        }
        
        mPage.CurDay = CurDay;
        mPage.RefeshPage();
    }

    void RefreshUI_days()
    {
        // Reads the backing field, which holds the same value as CurDay.
        mDays.CurDay = day;
        mDays.Refresh();
    }
    
    void OnGetReward()
    {
        // A repeat claim costs m_nRecvAgainMoney. With too little money a tip is shown and nothing
        // is sent; otherwise the Yes button of a confirmation box sends the request. For example,
        // a cost of 50 with 30 in hand stops at the tip. If the player, its attributes or the
        // activity data are missing, nothing happens.
        if (CurRewardInfo.m_bState == FresherRewardState.ReceiveAgain)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && player.RoleAttr != null && AllActivityData.m_FresherRewardDataInfo != null)
            {
                if (player.RoleAttr.Money < AllActivityData.m_FresherRewardDataInfo.m_nRecvAgainMoney)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("SevenDay_LessMoney"), null);
                }
                else
                {
                    string strInfo = SystemTips.GetTipsContent("SevenDay_SpendGlodsTips", string.Empty, AllActivityData.m_FresherRewardDataInfo.m_nRecvAgainMoney.ToString());
                    TipsBoxMgr.ShowYesNoTipsBox(strInfo, RequestGetRewardMsg, null);
                }
            }
        }
        else
        {
            RequestGetRewardMsg();
        }
    }

    void RequestGetRewardMsg()
    {
        GameMsg_C2S_GetFresherReward getReward = new GameMsg_C2S_GetFresherReward();
        // Reads CurRewardInfo at send time, so the claim is for the day selected when the request
        // goes out.
        getReward.m_nID = CurRewardInfo.m_nID;
        NetworkMgr.SendMsg(getReward);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetFresherRewardSuc, GameMsgType.MSG_S2C_GetFresherRewardFail);
    }
}

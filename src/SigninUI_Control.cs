/*
 * Drives the daily sign-in window. Each show asks the server for check-in info and closes the
 * window if that wait times out. The info reply fills the month and signed-day labels, builds the
 * accumulated-reward progress keys from SigninData, and then rebuilds the day grid through
 * SigninUI_ItemList. Day cells call RequestSign, which either sends a check-in or shows a preview
 * of the reward. A successful check-in retags that day, shows a reward tip and then requests info
 * again. m_rewardGet carries a clicked progress box from OnClickDay into ShowReward and is cleared
 * when the reward window hides or the claim fails.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.SignIn;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Signin;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.FashionValue;

public class SigninUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_lblMonth;

    [SerializeField]
    private UILabel m_lbDays;

    [SerializeField]
    private Glob_HelpCtrl m_HelpCtrl;

    [SerializeField]
    private SigninUI_ItemList m_ItemList;
	
	[SerializeField]
	private SigninUI_progress m_progress;
		
	[SerializeField]
	private Transform m_NewGuideCloseDock;
	
	[SerializeField]
	private Transform m_NewGuideCloseDockTL;
	
	[SerializeField]
	private Transform m_NewGuideCloseDockBR;
	
	public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_signin;
        }
    }
	
	public SigninUI_ItemList UIItemList
    {
        get
        {
            return m_ItemList;
        }
    }
	
	[SerializeField]
    private Camera m_MainCamera;
	
	public Camera MainCamera
	{
		get
		{
			return m_MainCamera;
		}
	}
	
	/// <summary>
	/// Set in OnClickDay before ShowReward or the claim reply reads it; cleared to null once the
	/// reward window hides or the claim fails.
	/// </summary>
	private KeyPointInfo m_rewardGet;
	/// <summary>
	/// Registers the handlers for four server replies and hooks progress-box clicks and help
	/// hiding; the window reacts to the server only through these handlers.
	/// </summary>
	private void Start()
    {
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCheckInInfoResult,OnGetSigninInfoRes);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CheckInSuc,OnGetSigninSuc);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CheckInFail,OnGetSigninFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAccumulateRewardResult,OnGetAccumulateReward);
		
		m_progress.OnClickDayBox = OnClickDay;
		m_HelpCtrl.OnHideHelpGo = OnHideHelp;

    }
	
	//------------------------------------------
    // called when show wnd
    //------------------------------------------
    public override void OnShowWnd(WndData wndData)
    {
        // Nothing is drawn here: labels, progress and the grid are all rebuilt when
        // MSG_S2C_GetCheckInInfoResult arrives in OnGetSigninInfoRes.
        SendGetInfoMsg();
    }
	// called when hide wnd
    //------------------------------------------
	 public override void OnHideWnd()
    {     
		// Returns all day cells to the cache, so the next info reply starts building the grid from
		// empty.
		m_ItemList.DestroyAllItem();
        base.OnHideWnd();
		
		
    }
	
	/*
	 *      public API
     */
    
    public void RequestSign(int itemId)
    {
        // itemId is a position in SigninData.m_SigninParamList, not a server day id. Days in any
        // state other than NeedSign or NotYet, such as already signed, do nothing here.
        if (itemId < SigninData.m_SigninParamList.Count)
        {
            SigninParam lParam = SigninData.m_SigninParamList[itemId];
            if (lParam != null)
            {
                SigninState lState = lParam.m_SigninState;
                SigninRewardType lType = lParam.m_RewardType;
                
                if (lState == SigninState.NeedSign)
                {
                    // Only a day in NeedSign sends a check-in, and it sends the server's m_nDayId
                    // rather than the list index. The reply is waited for as either CheckInSuc or
                    // CheckInFail.
                    GameMsg_C2S_Check msg = new GameMsg_C2S_Check();
                    uint id = 0;
                    if (lParam != null)
                    {
                        id = lParam.m_nDayId;
                    }
                    else
                    {
                        Debug.LogError("Signin Param is null , please check");
                    }
                    msg.m_nDayId = id;
                    NetworkMgr.SendMsg(msg);
                    
					//wait for msg or time out
					MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_CheckInSuc,GameMsgType.MSG_S2C_CheckInFail);
                }
                else if (lState == SigninState.NotYet)
                {
                    if (lParam != null)
                    {
                        if (lParam.m_Item != null)
                        {
                            CItemInfo lItemInfo = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(lParam.m_Item.m_nItemID);
                            // For a future day, clothing and prop rewards show the item's intro
                            // text in a tip. Money and bind-coin rewards show nothing, and any
                            // other type is only logged.
                            if (lType == SigninRewardType.Cloth)
                            {
                                if (lItemInfo != null)
                                {
                                    TipsBoxMgr.ShowOKTipsBox(lItemInfo.m_strIntro);
                                }
                                else
                                {
                                    Debug.LogError(itemId + ":itemInfo didn't find please check ID: " + lParam.m_Item.m_nItemID);
                                }
                            }
                            else if (lType == SigninRewardType.Prop)
                            {
                                if (lItemInfo != null)
                                {
                                    TipsBoxMgr.ShowOKTipsBox(lItemInfo.m_strIntro);
                                }
                                else
                                {
                                    Debug.LogError(itemId + ":itemInfo didn't find please check ID: " + lParam.m_Item.m_nItemID);
                                }
                            }
                            else if (lType == SigninRewardType.Money || lType == SigninRewardType.BindCoin)
                            {
                            }
                            else
                            {
                                Debug.LogError(itemId + ":Signin Reward Type error, Type: " + lType);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("Signin Param is null , please check Item Id: " + itemId);
                    }
                }
            }
        }
    }
    
    private void InitSigninItemList()
    {
        if (SigninData.m_SigninParamList != null)
        {
            m_ItemList.InitItemList(SigninData.m_SigninParamList);
        }
        else
        {
            Debug.LogError("DailyAwards or DailyStates in SigninData is empty, when InitSigninItemList, please check.");
        }
		// ReadyShow is set whether or not the param list existed.
		ReadyShow = true;
    }
    
	private void OnGetSigninSuc(GameMsgBase msg)
	{
		GameMsg_S2C_CheckInSuc res = msg as GameMsg_S2C_CheckInSuc;
        // SendGetInfoMsg is passed as the callback, so fresh check-in info is requested after the
        // player dismisses the reward tip, or right away when the message is not a CheckInSuc.
        ShowSignReward(res, SendGetInfoMsg);

	}
	
	private void SendGetInfoMsg()
	{
		GameMsg_C2S_GetCheckInfo getMsg = new GameMsg_C2S_GetCheckInfo();
		NetworkMgr.SendMsg(getMsg);            
		// If no info reply arrives before the wait ends, OnWaitTimeOut closes the window.
		MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetCheckInInfoResult }, OnWaitTimeOut);
	}
	
	private void OnWaitTimeOut()
	{
		CloseWnd();
	}
	
    /// <summary>
    /// Turns a reward's m_nMatune into a two-unit duration through GameTime. If GameTime reports 2
    /// days and 5 hours, the result is "2" plus the day text, then "5" plus the hour text; with 0
    /// days it shows hours and minutes instead. -1 gives the "forever" text and any other negative
    /// value gives an empty string.
    /// </summary>
    private string GetValidStringByReward(RewardItemElem item)
    {
        string lMatuneString = string.Empty;
        if (item != null)
        {
            int lMatune = item.m_nMatune;
            if (lMatune >= 0)
            {
                GameTime lTime = new GameTime(lMatune);
                if (lTime.Day > 0)
                {
                    lMatuneString = lTime.Day + SystemTips.GetTipsContent("ItemBag_Day") + 
                        lTime.Hour + SystemTips.GetTipsContent("ItemBag_Hour");
                   
                }
                else
                {
                    lMatuneString = lTime.Hour + SystemTips.GetTipsContent("ItemBag_Hour") +
                        lTime.Minute + SystemTips.GetTipsContent("ItemBag_Minute");
                }
            }
            else if (lMatune == -1)
            {
                lMatuneString = SystemTips.GetTipsContent("ItemBag_Forever");
            }
        }
        else
        {
            lMatuneString = string.Empty;
        }
        return lMatuneString;
    }

    /// <summary>
    /// Three error ids map to tip texts; any other id is only logged and no tip is shown. A message
    /// that is not a CheckInFail is ignored.
    /// </summary>
    private void OnGetSigninFail(GameMsgBase msg)
    {
        GameMsg_S2C_CheckInFail res = msg as GameMsg_S2C_CheckInFail;        
        if (res != null)
        {
            if (res.m_ErrorId == (uint)ESigninErrorToUI.Signed)
            {
                string lStrInfo = SystemTips.GetTipsContent("Signin_FailError1");
                TipsBoxMgr.ShowOKTipsBox(lStrInfo);
            }
            else if (res.m_ErrorId == (uint)ESigninErrorToUI.FullSign)
            {
                string lStrInfo = SystemTips.GetTipsContent("Signin_FailError2");
                TipsBoxMgr.ShowOKTipsBox(lStrInfo);
            }
            else if (res.m_ErrorId == (uint)ESigninErrorToUI.NotFullSign)
            {
                string lStrInfo = SystemTips.GetTipsContent("Signin_FailError3");
                TipsBoxMgr.ShowOKTipsBox(lStrInfo);
            }
            else
            {
                Debug.LogError("Sign In Error, Receive Error ID wrong, Id: " + res.m_ErrorId);
            }
        }
    }
    /// <summary>
    /// The message itself is not read: every value comes from SigninData, which must already hold
    /// the new info when this runs.
    /// </summary>
    private void OnGetSigninInfoRes(GameMsgBase msg)
    {
		m_lblMonth.text = SigninData.m_CurTime.Month.ToString();	
		m_lbDays.text = SigninData.AlreadySigned.ToString();
		
		// The accumulated day count is cast to the ESignInDay enum, which the progress keys
		// compare against.
		m_progress.CurDay= (ESignInDay)SigninData.CurrentAccumulatedDay;
		
		
		
		List<CheckInAccumulatedReward> awards = SigninData.GetCurrentAccumulatedRewards();
        List<KeyPointInfo> inList = new List<KeyPointInfo>();
        KeyPointInfo key = null;
		CheckInAccumulatedReward awardItem = null;
        // The progress bar is hidden when there are no accumulated rewards. When awards is null,
        // DaysInfo and Refresh are skipped entirely.
        m_progress.gameObject.SetActive(awards != null && awards.Count > 0);
        if (awards != null)
        {
            for (int j = 0;j < awards.Count;j++)
            {
				awardItem = awards[j];
                key = new KeyPointInfo();
                key.curDay = m_progress.CurDay;
                key.dayID = (ESignInDay)awardItem.m_nDayID;
                key.rewardItem = awardItem.m_item;
                // A key is active once the current accumulated day has reached its day. With
                // CurDay 7, a key for day 5 is active and a key for day 10 is not.
                key.isActive = key.curDay >= key.dayID ? true : false;
                key.hasGetReward = SigninData.HasGetReward((byte)key.dayID);
                
                inList.Add(key);
            }
            m_progress.DaysInfo = inList;
            m_progress.Refresh();
        }
		// The day grid is rebuilt last, after the labels and the progress bar.
		InitSigninItemList();
    }
	
	
	/// <summary>
	/// A null box shows the "SignIn_dataerror" tip. A box not yet reached only previews its reward.
	/// A reached box always sends a claim, even if its reward was already taken; in that case the
	/// server's HasReward error comes back as a tip.
	/// </summary>
	private void OnClickDay(KeyPointInfo dayInfo)
    {
        string lErrorMsg = null;
        if (dayInfo == null)
        {
            lErrorMsg = "SignIn_dataerror";
        }
        if (!string.IsNullOrEmpty(lErrorMsg))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(lErrorMsg));
        }
        else
        {
            //gray or not
            m_rewardGet = dayInfo;
            
            if (!dayInfo.isActive)
            {
                //show reward
                ShowReward(()=>
                {
                    m_rewardGet = null;
                });
            }
            else
            {
                SendGetAccumulateRewardMsg(dayInfo);
            }
        }
    }
	
	private void SendGetAccumulateRewardMsg(KeyPointInfo dayInfo)
    {
        // The claim carries SigninData.CurrentTurnToGetReward together with the box's day id as an
        // int.
        GameMSG_C2S_GetAccumulateReward msg = new GameMSG_C2S_GetAccumulateReward(SigninData.CurrentTurnToGetReward,(int)dayInfo.dayID);
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetAccumulateRewardResult);
    }

    /// <summary>
    /// An m_nError of 0 means success. HasReward and NotDayEnough use tip keys named after their
    /// enum values, and every other error, or a reply of the wrong type, uses the generic failure
    /// key.
    /// </summary>
    private void OnGetAccumulateReward(GameMsgBase msg)
    {
        GameMSG_S2C_GetAccumulateRewardResult res = msg as GameMSG_S2C_GetAccumulateRewardResult;
        string lErrorMsg = null;
        if (res == null)
        {
            lErrorMsg = "SignIn_getAccumulatedRewardFailed";
        }
        else if (res.m_nError != 0)
        {
            if (res.m_nError == (int)ECheckInErrorMsg.ECheckInErrorMsg_HasReward)
            {
                lErrorMsg = "ECheckInErrorMsg_HasReward";
            }
            else if (res.m_nError == (int)ECheckInErrorMsg.ECheckInErrorMsg_NotDayEnough)
            {
                lErrorMsg = "ECheckInErrorMsg_NotDayEnough";
            }
            else
            {
                lErrorMsg = "SignIn_getAccumulatedRewardFailed";
            }
        }
          
        if (!string.IsNullOrEmpty(lErrorMsg))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(lErrorMsg));
            m_rewardGet = null;
        }
        else
        {
            //send a new msg for getting know about the current info
            ShowReward(()=>
            {
                //show reward first
                SendGetInfoMsg();
                m_rewardGet = null;
            });
            
        }
    }
    
    /// <summary>
    /// Without m_rewardGet, the reward window opens with only its type and the hide callback.
    /// Otherwise it gets the day id as text and that box's single reward item.
    /// </summary>
    void ShowReward(Callback callback) 
    {
        RewardWndParam param = new RewardWndParam();
        param.m_type = RewardWndType.AccumulateSignReward;
        if (m_rewardGet != null)
        {
            param.m_str = ((byte)m_rewardGet.dayID).ToString();
            param.SetReward(new List<RewardItemElem>() { m_rewardGet.rewardItem });
        }
        param.m_OnHideReward = callback;
        UIMgr.ShowUISync(UIFlag.ui_reward, param);
    }
	
	private void OnHelpClick()
	{
        // Passes null as the first argument and shows the help text held in SigninData.
        m_HelpCtrl.SetHelp(null,SigninData.m_HelpText);
        m_HelpCtrl.Show();
	}

    private void OnHideHelp()
    {
    }
    private void OnClickCloseBtn()
    {
        CloseWnd();
    }
    
    /// <summary>
    /// Used by the close button and by the info-wait timeout. After the window closes, the
    /// fashion-value tip and then the VIP tip are offered.
    /// </summary>
    void CloseWnd()
    {
        //CloseUI
        UIMgr.CloseUI(this);
        //点击此按钮的时候弹出时装值的TIPS
        FashionValueData.ShowFirstFashionTips();
        VIPData.OpenVIPTipsUI(VIPTipsType.VipActFirstTips);
    }

    /// <summary>
    /// Maps the server day id back to a list index through GetIdByDayIdInAwards and retags that
    /// cell with the day's current state. If the index is out of range, the state stays None and
    /// UpdateItemById logs the bad index. The tip text is chosen by the reward type that SigninData
    /// derives from money, bind coin and item.
    /// </summary>
    private void ShowSignReward(GameMsg_S2C_CheckInSuc res, CallBKNoData callback)
    {
        if (res != null)
        {
            uint lDayId = res.m_nDayId;
            int lId = SigninData.GetIdByDayIdInAwards(lDayId);
            SigninState lState = SigninState.None;
            if (lId < SigninData.m_SigninParamList.Count)
            {
                SigninParam lParam = SigninData.m_SigninParamList[lId];
                if (lParam != null)
                {
                    lState = lParam.m_SigninState;
                }
            }
            else
            {
                Debug.LogError("Index of Signin States is out of range. Id:" + lId + ", Count:" + SigninData.m_SigninParamList.Count);
            }
            m_ItemList.UpdateItemById(lId, lState);
            
            //Show Reward Info
            RewardItemElem ItemElem = res.m_Item;
            uint lMoney = res.m_nMoney;
            uint lMBCoin = res.m_nBindCoin;
            
			
			CItemInfo itemTmp;
            string lStr = null;
            SigninRewardType type =SigninData.GetRewardType(res.m_nMoney, res.m_nBindCoin, res.m_Item);
            if (type == SigninRewardType.Cloth)
            {
                itemTmp = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(ItemElem.m_nItemID);
                
				// Clothing shows its duration string, while props show their count instead.
				lStr = SystemTips.GetTipsContent("Signin_GetDailyGiftSuc", string.Empty, itemTmp.m_strName, GetValidStringByReward(ItemElem));
                
            }
            else if (type == SigninRewardType.Prop)
            {
                itemTmp = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(ItemElem.m_nItemID);
                
				lStr = SystemTips.GetTipsContent("Signin_GetDailyGiftSuc2", string.Empty, itemTmp.m_strName,ItemElem.m_nCount.ToString());
               
            }
            else if (type == SigninRewardType.Money)
            {
                lStr = SystemTips.GetTipsContent("Signin_GetDailyGiftSuc", string.Empty, lMoney.ToString(), SystemTips.GetTipsContent("Goods_Gold"));
            }
            else if (type == SigninRewardType.BindCoin)
            {
                lStr = SystemTips.GetTipsContent("Signin_GetDailyGiftSuc", string.Empty, lMBCoin.ToString(), SystemTips.GetTipsContent("Goods_MbindCoin"));
            }
            else
            {
                Debug.LogError("Signin Success, but the type of reward error, Type:" + type);
            }
            // For an unknown reward type, lStr stays null and the tip is still shown with the
            // callback.
            TipsBoxMgr.ShowOKTipsBox(lStr, callback);
        }
        else
        {
            if (callback != null)
            {
                // Without a success message no tip appears, but the callback still runs, so the
                // info refresh is not lost.
                callback();
            }
        }
    }
}

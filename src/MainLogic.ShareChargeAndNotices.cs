using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Network.Share;
using PrideLor.Client.Logic.Share;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Network.Currency;
using System.Text;
using PrideLor.Client.Logic.Scene;

public partial class MainLogic : NetMonoBehaviour
{
    #region 分享
    // 分享成功，分享的UI标识，固定格式：分享用，内容，分享类型
    void OnShareSuc(string uiFlag)
    {
        int flag = 0;
        string[] shareParts = uiFlag.Split(new string[] { "&@&" }, System.StringSplitOptions.RemoveEmptyEntries);
        if (shareParts.Length > 2)
        {
            string uiString = shareParts[2];
            switch (shareParts[1])
            {
                case "success":	            
					string[] nameArr = shareParts[0].Split('&');
					bool firstShareState = ShareData.GetShareState(ShareUIFlag.None);
					if (firstShareState == true)
					{
						NetworkMgr.SendMsg(new GameMsg_C2S_SocialShare());
					}
                    
                    //Toast分享成功
                    DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("Share_Success_Txt"));

                    if (nameArr.Length >=2)
                    {
                        int.TryParse(nameArr[0], out flag);
                        // 派发消息，回调分享成功
                        if (flag != 0)
                        {
                            Messenger<ShareUIFlag, string>.Broadcast("ShareSuc", (ShareUIFlag)flag, nameArr[1]);
                            Messenger<uint>.Broadcast("QuestFunction", (uint)PrideLor.Client.Data.Quest.CompleteUseFunction.UF_SharePhoto);
                        }
                    }
                   
                    break;
                case "fail":
                    DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("Share_Fail_Txt"));
                    break;
                case "cancel":
					DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent(
                        "Share_Cancle_Txt"));
                    break;
                default:
                    break;
            }
        }
    }

    public static void ShareSuc(string uiFlag)
    {
        if (s_MainLogic != null)
        {
            s_MainLogic.OnShareSuc(uiFlag);
        }
    }
    #endregion

    
    

    #region 社区分享

    void OnSocialShare(GameMsgBase msg)
    {
        GameMsg_S2C_SocialShare msgGift = msg as GameMsg_S2C_SocialShare;
        if (msgGift != null)
        {
            GameExitControl.ShowYesBox(msgGift.m_strTip, null);
        }
    }

    void OnActivitySocialShare(GameMsgBase msg)
    {
        GameMsg_S2C_ActivitySocialShare msgGift = msg as GameMsg_S2C_ActivitySocialShare;
        if (msgGift != null)
        {
            ShareUIFlag flag = (ShareUIFlag)msgGift.m_nUIFlag;
            if (flag == ShareUIFlag.Mall)
            {
                CMallShareActivity info = AllActivityData.m_MallShareActivitiInfo.m_MallShareInfo;
                RewardWndParam param = new RewardWndParam();
                param.m_type = RewardWndType.ShareReward;
                param.m_str = info.m_strTitle;
                if (msgGift.m_ListStudioReward.Count > 0)
                {
                    param.SetReward(msgGift.m_ListStudioReward[0].m_ListRewardItems);
                }
                UIMgr.ShowUISync(UIFlag.ui_reward, param);
            }
            else if (flag == ShareUIFlag.Studio)
            {
                string title = SystemTips.GetTipsContent("RewardWithVip_Title");
                string tip = SystemTips.GetTipsContent("RewardWithVip_Content");
                //show with vip
                byte isNeedVip = 1;
                RewardWithVipWndParam param = new RewardWithVipWndParam(title, tip, isNeedVip);
                param.SetReward(msgGift.m_ListStudioReward);
                UIMgr.ShowUISync(UIFlag.ui_rewardwithvip, param);
            }
            else
            {
                UnityEngine.Debug.LogWarning("Can not get ShareUIFlag," + flag);
            }
        }
    }

    void OnActivitySocialShareFirst(GameMsgBase msg)
    {
        GameMsg_S2C_CanSocialShareFirst msgGift = msg as GameMsg_S2C_CanSocialShareFirst;
        if (msgGift != null)
        {
            ShareData.UpdateShareState(msgGift);
            switch (msgGift.m_nUIFlag)
            {
                case (int)ShareUIFlag.Mall:
                    {
                        AllActivityData.m_MallShareActivitiInfo.m_IsOpenShare = msgGift.m_bCanDoFirstShare;
                        AllActivityData.m_MallShareActivitiInfo.m_MallShareInfo.m_strActionName = msgGift.m_sActivityName;
                        break;
                    }
                case (int)ShareUIFlag.Studio:
                    {
                        AllActivityData.m_StudioShareActivitiInfo.m_IsOpenShare = msgGift.m_bCanDoFirstShare;
                        break;
                    }
            }
        }
    }
    #endregion
    

    void ShowFriendWeddingRemind(object wndData)
    {
        TipInfo tipInfo = (TipInfo)wndData;
        TipsBoxMgr.ShowOKTipsBox(tipInfo.tips, null);
    }


    void QuictGame(string str)
    {
#if UNITY_IPHONE
		Application.LoadLevel("LogoScene");
#else
        Application.Quit();
#endif
    }

    #region 货币

    /// <summary>
    /// 允许的货币列表
    /// </summary>
    void OnGetAllowCurrencyList(GameMsgBase msg)
    {
        GameMsg_S2C_AllowCurrencyList msgGift = msg as GameMsg_S2C_AllowCurrencyList;
        if (msgGift != null)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < msgGift.m_ListCurrency.Count; i++)
            {
                builder.Append(msgGift.m_ListCurrency[i]);
                builder.Append("-");
            }
            PCurrencyLogic.SetCurrencys(builder.ToString());
        }
        else
        {
#if UNITY_EDITOR || LOGIC_DEBUG
            Debug.LogError("GameMsg_S2C_AllowCurrencyList is null");
#endif
        }
    }

    void GetFeedbackData(string rt)
    {
        GameSettingData.SetShowData(true);
    }

    /// <summary>
    /// 有效充值平台
    /// </summary>
    void OnValidChargeDevice(GameMsgBase msg)
    {
        GameMsg_S2C_ValidChargeDevice msgGift = msg as GameMsg_S2C_ValidChargeDevice;
        if (msgGift != null)
        {
            ChargeData.RechargeBlacklist = msgGift.m_RechargeBlacklist;
        }
    }


    void ChargeLog(string info)
    {
        GameMsg_UploadChargeInfo msgGift = new GameMsg_UploadChargeInfo();
        msgGift.m_UploadRechargeInfo.Parse(info);
        msgGift.m_UploadRechargeInfo.m_nPhoneOS = (byte)CommonValue.PhoneOS;
        NetworkMgr.SendMsg(msgGift);

    }
    #endregion

    #region 充值活动
    void OnMsg_UpdateBuyItemGotMedal(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount msgGift = msg as GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount;
        if (msgGift != null)
        {
            AllActivityData.UpdateBuyItemGotMedal(msgGift.m_nIndex, msgGift.m_nCurrentCount);
        }
    }

    void OnMsg_SpendForMedalRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc msgGift = msg as GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc;
        if (msgGift != null)
        {
            AllActivityData.SetSpendForMedalRewardSuc(msgGift.n_nLevel);
        }
    }

    void OnMsg_SpendForMedalRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetCumulativeSpendForMedalRewardFail msgGift = msg as GameMsg_S2C_GetCumulativeSpendForMedalRewardFail;
        if (msgGift != null)
        {
            TipsBoxMgr.ShowOKTipsBox(msgGift.m_strError);
        }
    }

    void OnMsg_BuyItemGotMedalRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_RequestBuyItemGotMedalRewardSuc msgGift = msg as GameMsg_S2C_RequestBuyItemGotMedalRewardSuc;
        if (msgGift != null)
        {
            AllActivityData.SetBuyItemGotMedalSuc(msgGift.m_nIndex);
        }
    }

    void OnMsg_BuyItemGotMedalRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestBuyItemGotMedalRewardFail msgGift = msg as GameMsg_S2C_RequestBuyItemGotMedalRewardFail;
        if (msgGift != null)
        {
            TipsBoxMgr.ShowOKTipsBox(msgGift.m_strError);
        }
    }
    #endregion

    void OnItem_BugReport(string bugList)
    {
        GameMsg_C2S_Msg_BugReport msg = new GameMsg_C2S_Msg_BugReport();
        msg.m_BugList = bugList;
        NetworkMgr.SendMsg(msg);
    }

	private void OnShowAuctionBidNotice(string tipTitle, string tipContent)
	{
		string titleText = SystemTips.GetTipsContent("SpecialMall_AuctionBidTitle");
		TipInfo msgTip = new TipInfo();
		msgTip.tips = SystemTips.GetTipsContent(tipTitle, string.Empty, tipContent);
		msgTip.type = TipMsgType.AuctionBidNotice;
		MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, titleText, msgTip, gameObject, "ShowAuctionBidNotice");
	}

	void ShowAuctionBidNotice(object ob)
	{
		TipsBoxMgr.ShowOKTipsBox(((TipInfo)ob).tips);
	}

    void ShowQuotaExtraReward(object ob)
    {
		TipsBoxMgr.ShowOKTipsBox(((TipInfo)ob).tips);
    }

    void OnRefreshQuota(GameMsgBase msg)
    {
    }

    private static void SetDataToPlatform()
    {
    }

    void NewRedEnvelopeNotice(string senderName) {		
        MsgBoxData.AddMsg(MsgBoxInfoType.Notice, UIFlag.ui_redenvelope, null);
    }
    

    #region 载具
    void SyncVehiclePassengerAni(uint ownerID, byte moveState)
    {
        VehicleData.SyncVehiclePlayerAnimation(ownerID, (AniMoveState)moveState);
    }
    #endregion

    #region 等级
    void OnRefreshLevel(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshLevel rec = msg as GameMsg_S2C_RefreshLevel;
        if (rec != null)
        {
            PlayerBase main = CommonLogicData.MainPlayer;
            if (main != null)
            {
                if (main.RoleAttr != null)
                {
                    if (main.RoleAttr.Level < rec.nLevel)
                    {
                        DynamicPrefabMgr.Instance.LevelUp.OnLevelUp();
                    }
                }
            }           
        }
    }
    #endregion

    
    void ShowCeremonyNotice(object ob)
    {
        string tip = string.Empty;
        string okTip = SystemTips.GetTipsContent("Ceremony_MsgBoxGo");
        if (DanceGroupCeremonyData.m_nMyGroupCeremonyState == 1) //ceremony 正在响应中
        {
            PlayerBase main = CommonLogicData.MainPlayer;
            if (main != null)
            {
                if (main.RoleAttr != null)
                {
                    if (main.RoleAttr.CurLineID == DanceGroupCeremonyData.m_nMyGroupCeremonyLineID)
                    {
                        tip = SystemTips.GetTipsContent("Ceremony_MsgBoxTipsCurLine");
                        TipsBoxMgr.ShowYesNoTipsBox(tip, okTip, DancegroupCeremonyLogic.DoEnterCeremony, null);
                    }
                    else
                    {
                        tip = SystemTips.GetTipsContent("Ceremony_MsgBoxTipsOtherLine", string.Empty, DanceGroupCeremonyData.m_strMyGroupCeremonyLineName);
                        TipsBoxMgr.ShowYesNoTipsBox(tip, okTip, DancegroupCeremonyLogic.DoSwitchLine, null);
                    }
                }
            }       
        }
        else if (DanceGroupCeremonyData.m_nMyGroupCeremonyState == 0) //ceremony 结束
        {
            tip = SystemTips.GetTipsContent("Ceremony_MsgCeremonyFin");

            TipsBoxMgr.ShowOKTipsBox(tip);
        }
        else if (DanceGroupCeremonyData.m_nMyGroupCeremonyState == 2) //ceremony 即将开始
        {
            tip = SystemTips.GetTipsContent("Ceremony_MsgCeremonyStart");
            TipsBoxMgr.ShowOKTipsBox(tip);
        } 
    }

    #region 主题房

    void OnSwitchToRoomTimeBegin(GameMsgBase msg)
    {
        GameMsg_S2C_SwitchToRoomTimeBegin rec = msg as GameMsg_S2C_SwitchToRoomTimeBegin;
        if (rec != null)
        {
            ThemeRoomSwitchParam param = new ThemeRoomSwitchParam();
            param.CountdownTime = rec.m_CountDownTime;
            param.Tips = SystemTips.GetTipsContent("Amusement_ToRoomCountDownTips");
            UIMgr.ShowUISync(UIFlag.ui_themeroomswitch, param);
        }
    }

	void OnSwitchToNormalRoomTimeBegin(GameMsgBase msg)
	{
		GameMsg_S2C_SwitchToNormalRoomTimeBegin rec = msg as GameMsg_S2C_SwitchToNormalRoomTimeBegin;
		if (rec != null) {
			ThemeRoomSwitchParam param = new ThemeRoomSwitchParam ();
			param.CountdownTime = rec.m_nCountDownTime;
			param.Tips = SystemTips.GetTipsContent ("Room_ToOtherCountDownTips");
			UIMgr.ShowUISync (UIFlag.ui_themeroomswitch, param);
		}
	}

    void TipsBoxCallBack_CatwalkAmuseRoomEnter(object msg)
    {
        AmusementScene sceneInit = CSceneBehaviour.Current.gameObject.GetComponent<AmusementScene>();
       
        if (sceneInit != null)
        {
            if (!(sceneInit.IsCatWalk))
            {
                GameMsg_C2S_QuitAmusementRoom quitAmuseRoom = new GameMsg_C2S_QuitAmusementRoom();
                quitAmuseRoom.m_HallId = RoomQuitToOther.CatWalkBackStage;
                NetworkMgr.SendMsg(quitAmuseRoom);
            }
        }
        else
        {
            GameMsg_C2S_TShow_EnterBackroom enterShow = new GameMsg_C2S_TShow_EnterBackroom();
            NetworkMgr.SendMsg(enterShow);
        }
    }
    #endregion

    private void FriendFollowQuitCheck()
    {
        if (DanceGroupBigMamaData.m_bHadRoom)
        {
            SceneSwitchMgr.TrySwitch(DanceGroupBigMamaData.QuitBigMamaOnly, null);
        }
        else if (DanceGroupCeremonyData.IsFakeRoom)
        {
            SceneSwitchMgr.TrySwitch(DanceGroupCeremonyData.QuitCeremonyRoom, new RoomQuitInfo()
            {
                m_nQuitType = (int)RoomQuitType.InvalidCeremony
                ,
                m_nQuitTo = (byte)RoomQuitToOther.BigMamaHall
            });
        }
    }


	void ShowBindUserReward(GameMsgBase msg){
		ShowBindUserReward ();
	}

    void ShowUIWorld()
    {
        UIMgr.SetMainUI(UIFlag.ui_world);
        UIMgr.ShowUISync(UIFlag.ui_world, null);
    }
}

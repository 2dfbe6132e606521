/*
 * Hosts the medal-for-purchase activity page. It fills the title, description and date range from
 * AllActivityData.m_MedalBuyItemActivitiInfo, then asks the list child to build its pages. Start
 * registers handlers for the medal-info reply and the reward-success reply, and both handlers
 * refresh the list's current page; the success reply first shows an OK tip. MaxPage and
 * GetRewardData expose one page per reward entry.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;

using PrideLor.Client.Data.Tips;

using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity; 
using PrideLor.Client.Network.Medal; 

using PrideLor.Client.Logic.Activity;

public class ActivityUI_MedalBuyPackage : NetMonoBehaviour
{
    #region UI Component
    /// <summary>
    /// 活动标题
    /// </summary>
    [SerializeField]
    UILabel m_ActiveTitle;

    /// <summary>
    /// 活动描述
    /// </summary>
    [SerializeField]
    UILabel m_ActiveContent;

    /// <summary>
    /// 活动时间
    /// </summary>
    [SerializeField]
    UILabel m_ActiveTime;

    /// <summary>
    /// 勋章忙过列表
    /// </summary>
    [SerializeField]
    ActivityUI_MedalBuyPackageList m_medalList;

    #endregion

    /// <summary>
    /// This is the number of reward entries, or 0 when the activity data is absent.
    /// </summary>
    public int MaxPage
    {
        get
        {
            if (AllActivityData.m_MedalBuyItemActivitiInfo == null)
                return 0;
            return AllActivityData.m_MedalBuyItemActivitiInfo.m_listReward.Count;
        }
    }

    void Start()
    {
        // Both handlers are registered once, when the component starts.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnMsg_GetMedalInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardSuc, OnMsg_BuyItemGotMedalRewardSuc);
    }

    void OnMsg_BuyItemGotMedalRewardSuc(GameMsgBase msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Activity_GetMedalSuc"));

        m_medalList.RefreshActivityMedalUseMoneyList();
    }

    public void OnMsg_GetMedalInfo(GameMsgBase msg)
    {
        m_medalList.RefreshActivityMedalUseMoneyList();
    }

    /// <summary>
    /// Init All Item
    /// </summary>
    public void InitMedalBuyPackage()
    {
        BuyItemGotMedalActivityData info = AllActivityData.m_MedalBuyItemActivitiInfo;

        if (info == null)
        {
            Debug.Log("Init Medal Buy Package Error: info is null");
            return;
        }

        m_ActiveTitle.text = info.m_strTitle;
        m_ActiveContent.text = info.m_strContent;
        // Open and close times are converted with the 1970-based helper and formatted as
        // yyyy-MM-dd.
        m_ActiveTime.text = SystemTips.GetTipsContent("SpendReward_AcitveTime",
            null,
            CommonFunc.GetDateTimeByInt32From1970((int)info.m_nOpenTime).ToString("yyyy-MM-dd"),
            CommonFunc.GetDateTimeByInt32From1970((int)info.m_nCloseTime).ToString("yyyy-MM-dd"));

        m_medalList.InitBuyPackageList();
    }

    /// <summary>
    /// 获取指定页奖励数据
    /// </summary>
    /// <param name="nPage"></param>
    /// <returns></returns>
    public BuyItemGotMedalRewardData GetRewardData(int nPage)
    {
        BuyItemGotMedalActivityData info = AllActivityData.m_MedalBuyItemActivitiInfo;
        // A page at or past the end of the list, or missing data, returns null.
        if (info!=null && nPage < info.m_listReward.Count)
            return info.m_listReward[nPage];
        return null;
    }
}

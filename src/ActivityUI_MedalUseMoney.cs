using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

/// <summary>
/// 活动中心：消费送勋章
/// </summary>
public class ActivityUI_MedalUseMoney : ActivityUI_RewardLevControl<ActivityUI_RewardLevItem>
{
    [SerializeField]
    private ActivityUI_ActiveText m_ActiveText;

    /// <summary>
    /// A claim's success (its level marked taken by MainLogic first) shows the page again, as the
    /// medal buy package's page does with its own.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardSuc, msg =>
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Activity_GetMedalSuc"));
            InitMedalUseMoney();
        });
    }

    /// <summary>
    /// The text and time of AllActivityData.m_MedalSpendActivitiInfo, as the medal buy package's
    /// page shows its own, then one row a level, its target the amount it needs; a level can be
    /// taken once the amount is reached and it is not taken yet.
    /// </summary>
    public void InitMedalUseMoney()
    {
        CumulativeSpendForMedalActivityData info = AllActivityData.m_MedalSpendActivitiInfo;
        m_ActiveText.Show(info.m_strTitle, info.m_strContent, "SpendReward_AcitveTime", info.m_nOpenTime, info.m_nCloseTime);
        InitRewardLev<CumulativeSpendForMedalRewardData>(info.m_listReward, (item, level) => MoveRewardPos(item.SetRewardLevItem(level.m_nRequiredNum.ToString(),
            !level.m_bHasReceived && info.m_nCumulativeAmount >= level.m_nRequiredNum, new List<RewardItemElem>(), 0, 0,
            wnd => wnd.RequestGetSpendForMedalReward(level.m_nLevel))), true);
    }
}

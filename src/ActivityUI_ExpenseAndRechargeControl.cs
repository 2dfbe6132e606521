using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;

/// <summary>
/// 活动中心：每日充值与消费奖励
/// </summary>
public class ActivityUI_ExpenseAndRechargeControl : ActivityUI_RewardLevControl<ActivityUI_RewardLevItem>
{
    [SerializeField]
    private ActivityUI_ActiveText m_ActiveText;

    /// <summary>
    /// The text and time of AllActivityData.m_ExpenseAndRechargeDay, then one row a tier of the
    /// activity's award type, its target the day's recharge, spend or both; a tier can be taken
    /// once the day's recharge and spend reach it.
    /// </summary>
    public void Init(bool reposition)
    {
        ExpenseAndRechargeDay info = AllActivityData.m_ExpenseAndRechargeDay;
        m_ActiveText.Show(info.m_strActivityName, info.m_strContent, "SpendReward_AcitveTime", info.m_StartTime, info.m_EndTime);
        InitRewardLev<ExpenseAndRechargeInfo>(AllActivityData.SeleteExpenseAndRecharge(info.GetAwardType()), (item, tier) => MoveRewardPos(item.SetRewardLevItem(
            tier.GetAwardType() == AwardType.RechargeSpend ? tier.m_nRechargeValue + "/" + tier.m_nSpendValue
                : (tier.GetAwardType() == AwardType.Recharge ? tier.m_nRechargeValue : tier.m_nSpendValue).ToString(),
            !tier.m_bAlreadyGet && info.m_Recharge >= tier.m_nRechargeValue && info.m_Expense >= tier.m_nSpendValue,
            tier.m_ListItem, (int)tier.m_nMoney, (int)tier.m_nBindMCoin,
            wnd => wnd.RequestGetDailyRechargeSpendReward(tier.m_nIndex))), reposition);
    }
}

using UnityEngine;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;

/// <summary>
/// 活动中心：累计充值奖励，逐档排列
/// </summary>
public class ActivityUI_ChargeRewardControl : ActivityUI_RewardLevControl<ActivityUI_RewardLevItem>
{
    [SerializeField]
    private ActivityUI_ActiveText m_ActiveText;

    /// <summary>
    /// The text and time of AllActivityData.m_ChargeRewardInfo, then one row a tier, each below
    /// the one before; a tier can be taken once the recharge total reaches its target.
    /// </summary>
    public void InitChargeReward(bool reposition)
    {
        ChargeRewardActivityInfo info = AllActivityData.m_ChargeRewardInfo;
        m_ActiveText.Show(info.m_strTitle, info.m_strContent, "ChargeReward_AcitveTime", info.m_nStartTime, info.m_nEndTime);
        InitRewardLev<ChargeRewardInfo>(info.m_ListRewardInfo, (item, tier) => MoveRewardPos(item.SetRewardLevItem(tier.m_nTarget.ToString(),
            !tier.m_bAlreadyGet && info.m_nChargeGrandTotal >= tier.m_nTarget, tier.m_listItem, tier.m_nMoney, tier.m_nBindMCoin,
            wnd => wnd.RequestGetChargeReward(tier.m_nIndex))), reposition);
    }
}

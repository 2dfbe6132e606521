/*
 * Renders one recharge reward rule as a numbered range line and a multi-line list of VIP bonus
 * texts. InitRewardRuleItem builds both labels, then SetPosition measures the wrapped height of
 * the bonus label. It tells the owning ReChargeRewardUI_RuleItemList how far down the next rule
 * must start, so rules must be initialised in list order.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Charge;
using System.Text;
using PrideLor.Client.Network.Charge;
using PrideLor.Client.Data.Tips;
public class ReChargeRewardUI_RuleItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_RangeDesLabel;

    [SerializeField]
    private UILabel m_RewardDesLabel;       //奖励描述文本

    private ReChargeRewardUI_RuleItemList m_ItemList;

   

    public void InitRewardRuleItem(int index,ChargeRuleInfo info,ReChargeRewardUI_RuleItemList control)
    {
        m_ItemList = control;
        StringBuilder strBuilder = new StringBuilder();
        // Index 0 becomes "1" followed by the All_DunHao tip text, then the Recharge_Reward_Range
        // text is appended.
        string strRange = (index+1).ToString() + SystemTips.GetTipsContent("All_DunHao"); 
        strBuilder.Append(strRange);
        strBuilder.Append(SystemTips.GetTipsContent("Recharge_Reward_Range"));
        // An upper bound of -1 is open-ended, so only the lower bound goes into the
        // Recharge_RewardRuleRange template. Otherwise lower 100 and upper 500 print "100-500"
        // followed by the Goods_Mcoin text.
        if (info.m_nChargeRangeUpper == -1)
        {
            strRange = SystemTips.GetTipsContent("Recharge_RewardRuleRange", string.Empty, info.m_nChargeRangeLower.ToString() + SystemTips.GetTipsContent("Goods_Mcoin"));
        }
        else 
        {
            strRange = info.m_nChargeRangeLower + "-" + info.m_nChargeRangeUpper + SystemTips.GetTipsContent("Goods_Mcoin");
        }
        strBuilder.Append(strRange);
        m_RangeDesLabel.text = strBuilder.ToString();
        m_RewardDesLabel.text = BuildVipInfoString(info);
        // Runs after the reward text is set, because SetPosition measures that text.
        SetPosition();
    }

    /// <summary>
    /// 设置充值规则label的位置（因为它是多行），冲以点位置。
    /// </summary>
    private void SetPosition()
    {
        if (m_ItemList != null)
        {
            int line = 0;
            string text = m_RewardDesLabel.text;
            // Each line split on '\n' is measured on its own and rounded up to the number of
            // wrapped lines it fills.
            string[] mutltLines = text.Split('\n');
            for (int i = 0, imax = mutltLines.Length; i < imax; i++)
            {
                string subString = mutltLines[i];
                Vector2 longLineSize = Vector2.zero;
                if (!string.IsNullOrEmpty(subString))
                {
                    longLineSize = m_RewardDesLabel.font.CalculatePrintedSize(subString, m_RewardDesLabel.supportEncoding, m_RewardDesLabel.symbolStyle);
                }
                else
                {
                    // An empty line counts as width 1, which normally rounds up to one line.
                    longLineSize = Vector2.one;
                }
                // This is ceiling division of the scaled width by lineWidth: width 250 at scale 1
                // with lineWidth 100 gives 3 lines, and exactly 200 gives 2.
                int currentLine = ((longLineSize.x * m_RewardDesLabel.cachedTransform.localScale.x) % (m_RewardDesLabel.lineWidth) == 0) ?
                                      (int)((longLineSize.x * m_RewardDesLabel.cachedTransform.localScale.x) / (m_RewardDesLabel.lineWidth)) : (int)((longLineSize.x * m_RewardDesLabel.cachedTransform.localScale.x) / (m_RewardDesLabel.lineWidth) + 1);
                line += currentLine;
            }
            // The height is the line count times the vertical scale plus 35; 3 lines at scale 20
            // move the next rule down by 95.
            Vector3 offset = new Vector3(0, line * m_RewardDesLabel.cachedTransform.localScale.y, 0);
            offset.y += 35;
            m_ItemList.SetItemPos(offset);
        }
    }

    /// <summary>
    /// 制造vip提示信息
    /// </summary>
    private string BuildVipInfoString(ChargeRuleInfo info)
    {
        StringBuilder strBuilder = new StringBuilder();
        string strBCoin = null;
        string strMoney = null;
        // Each VIP entry gives one line, with a line break after every entry but the last. A null
        // entry adds nothing, while an entry with no reward still adds its line break unless it is
        // last.
        for (int i = 0; i < info.m_ListVipInfo.Count; ++i)
        {
            ChargeRuleVipInfoMsg vipInfo = info.m_ListVipInfo[i];
            if (vipInfo != null)
            {
                strBCoin = ParseRewardString(vipInfo.m_nBMcoinRatio, vipInfo.m_nBMcoinQuota,SystemTips.GetTipsContent("Goods_MbindCoin"));
                strMoney = ParseRewardString(vipInfo.m_nMoneyRatio, vipInfo.m_nMoneyQuota,SystemTips.GetTipsContent("Goods_Gold"));
                if (!string.IsNullOrEmpty(strBCoin))
                {
                    strBuilder.Append(strBCoin);
                }
                // The three spaces separate the money text from the bound-coin text, but they are
                // added even when the bound-coin part is empty.
                if (!string.IsNullOrEmpty(strMoney))
                {
                    strBuilder.Append("   ");
                    strBuilder.Append(strMoney);
                }
                if (i != info.m_ListVipInfo.Count - 1)
                {
                    strBuilder.AppendLine();
                }
            }
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// 解析拼接
    /// </summary>
    private string ParseRewardString(int ratio, int quota, string type)
    {
        // Ratio 10 and quota 50 give "10", the All_PercentSign text, then " + 50". Ratio 0 and
        // quota 50 give "50". When both are zero or below, the result is an empty string, which
        // the caller skips.
        string strReward = string.Empty;
        if (ratio > 0)
        {
            strReward += ratio;
            strReward += SystemTips.GetTipsContent("All_PercentSign");
            if (quota > 0)
            {
                strReward = strReward + " + " + quota;
            }
        }
        else if (quota > 0)
        {
            strReward += quota;
        }
        if (!string.IsNullOrEmpty(strReward))
        {
            // The Recharge_Reward_EWFH text is prefixed and the currency name appended only when
            // there is a reward.
            strReward = SystemTips.GetTipsContent("Recharge_Reward_EWFH") + strReward + type;
        }
        return strReward;
    }
}

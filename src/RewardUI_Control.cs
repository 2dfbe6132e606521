using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Network;
using UnityEngine;

/// <summary>
/// 奖励UI: the rewards that a feature gives (RewardWndParam), opened at once or from the message
/// box. Its title is the tips text of its kind ("Reward_" and the RewardWndType), its content the
/// text and the reserved texts it is handed, then the experience; the list holds every item, then
/// the money and the bound M coin, the reward items' own added in. Hiding it calls the caller's
/// m_OnHideReward, then opens the equalize window for results that came while it showed.
/// </summary>
public class RewardUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UILabel m_Content;
    [SerializeField]
    private UILabel m_Exp;
    [SerializeField]
    private RewardUI_RewardList m_RewardList;

    private RewardWndParam m_Param;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_reward; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_Param = (RewardWndParam)wndData.ExData;
        m_Title.text = SystemTips.GetTipsContent("Reward_" + m_Param.m_type);

        List<string> lines = new List<string>();
        lines.Add(m_Param.m_str);
        if (m_Param.m_ReservedData is string[])
        {
            lines.AddRange((string[])m_Param.m_ReservedData);
        }
        else if (m_Param.m_ReservedData is string)
        {
            lines.Add((string)m_Param.m_ReservedData);
        }
        lines.RemoveAll(string.IsNullOrEmpty);
        m_Content.text = string.Join("\n", lines.ToArray());
        m_Exp.text = m_Param.m_Exp > 0 ? m_Param.m_Exp.ToString() : string.Empty;

        List<RewardItemElem> items = new List<RewardItemElem>(m_Param.m_ListRewardElem);
        uint money = 0;
        uint bindMCoin = 0;
        m_Param.m_DicMoney.TryGetValue(Money_Type.GoldCoin, out money);
        m_Param.m_DicMoney.TryGetValue(Money_Type.MBbind, out bindMCoin);
        foreach (RewardItem reward in m_Param.m_ListRewardItem)
        {
            items.AddRange(reward.m_ListRewardItems);
            money += (uint)reward.m_nMoney;
            bindMCoin += (uint)reward.m_nBindMoney;
        }
        m_RewardList.InitItemList(items, (int)money, (int)bindMCoin);
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
        Callback onHide = m_Param != null ? m_Param.m_OnHideReward : null;
        m_Param = null;
        if (onHide != null)
        {
            onHide();
        }
        if (RewardData.HasEqualizeInfo)
        {
            UIMgr.ShowUISync(UIFlag.ui_rewardequalize);
        }
    }

    private void OnClickOK()
    {
        UIMgr.CloseUI(this);
    }
}

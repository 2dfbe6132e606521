/*
 * List row showing one VIP activation rule, formatted from the VIP_ActiveTips_Rules tip with an
 * empty first argument, the required money and the VIP days.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Common.Messengers;

public class VIPActiveRulesItem : DragpanelItem {
    [SerializeField]
    private UILabel m_RulesLbl;

    public void InitItem(PrideLor.Client.Network.VIP.VIPRulesInfo info)
    {
        if (m_RulesLbl != null)
        {
            m_RulesLbl.text = SystemTips.GetTipsContent("VIP_ActiveTips_Rules", new string[] { string.Empty, info.m_NeedMoney.ToString(), info.m_VIPDays.ToString() });
        }
    }
}

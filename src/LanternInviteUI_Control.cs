using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.VIP;

/// <summary>
/// A friend's invitation to a lantern stage (ui_lanterninvite), opened from the message box with
/// the invitation MainLogic put there: it names the friend (in the VIP colour), the zone and the
/// stage. Accepting goes to the lantern with that zone and stage chosen; refusing only closes it.
/// </summary>
public class LanternInviteUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_LabelFriendName;
    [SerializeField]
    private UILabel m_LabelZoneName;
    [SerializeField]
    private UILabel m_LabelStage;

    private LanternInviteData m_InviteData;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_lanterninvite; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_InviteData = (LanternInviteData)wndData.ExData;
            m_LabelFriendName.text = m_InviteData.m_FriendName;
            m_LabelFriendName.color = VIPData.GetVIPNameColor(m_InviteData.m_IsVIP ? m_InviteData.m_VIPLevel : (ushort)0);
            m_LabelZoneName.text = m_InviteData.m_ZoneName;
            m_LabelStage.text = m_InviteData.m_StageIndex.ToString();
        }
        base.OnShowWnd(wndData);
    }

    private void OnClickAccept()
    {
        UIMgr.HideUI(UIID);
        if (m_InviteData != null)
        {
            LanternData.m_IsChooseMainPlot = m_InviteData.m_IsMainStage;
            LanternData.m_IsChooseThemedPlot = !m_InviteData.m_IsMainStage;
            LanternData.m_ChoosedZone = m_InviteData.m_ZoneIndex;
            LanternData.m_ChoosedStage = m_InviteData.m_StageIndex;
            LanternData.RequestGoToLantern();
        }
    }

    private void OnClickRefuse()
    {
        UIMgr.HideUI(UIID);
    }

    private void ScanInfoClickEvent()
    {
        if (m_InviteData != null)
        {
            MainLogic.RequestViewInfocard(m_InviteData.m_FriendId);
        }
    }
}

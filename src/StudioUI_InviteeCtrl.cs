using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Studio;

/// <summary>
/// Studio invitation window (ui_studio_invitee), opened from the message box with the invitation
/// that StudioLogic put there: it names the inviter, and accepting or refusing answers the
/// invitation to the server with the studio's room.
/// </summary>
public class StudioUI_InviteeCtrl : UIWnd
{
    [SerializeField]
    private UILabel m_InviterLabel;

    private StudioInviteeData m_InviteeData;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_studio_invitee; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_InviteeData = (StudioInviteeData)wndData.ExData;
            m_InviterLabel.text = m_InviteeData.InviterName;
        }
        base.OnShowWnd(wndData);
    }

    private void OnClickAccept()
    {
        ResponseInviter(true);
        UIMgr.HideUI(UIID);
    }

    private void OnClickRefuse()
    {
        ResponseInviter(false);
        UIMgr.HideUI(UIID);
    }

    /// <summary>
    /// The inviter's info card, the common way.
    /// </summary>
    private void ScanInfoClickEvent()
    {
        if (m_InviteeData != null)
        {
            MainLogic.RequestViewInfocard(m_InviteeData.RoleId);
        }
    }

    private void ResponseInviter(bool bAccept)
    {
        if (m_InviteeData != null)
        {
            GameMsg_C2S_InviteeStudioResponse response = new GameMsg_C2S_InviteeStudioResponse();
            response.m_bAccept = bAccept;
            response.m_nRoomID = m_InviteeData.RoomID;
            NetworkMgr.SendMsg(response);
        }
    }
}

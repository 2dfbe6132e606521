/*
 * Asks the player whether to add a heart-beat partner as a friend. The window shows the name
 * passed in as window data, coloured by VIP level. Its buttons view the partner's info card, send
 * a friend request, or close.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.VIP;

public class HeartBeatUI_MakeFriendControl : UIWnd
{
    [SerializeField]
    private UILabel m_RoleName;

    private HeartBeatMakeFriendData m_FriendData;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_heartbeatmakefriend; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            // The data is kept for the buttons; if ExData is null, the data from the previous
            // showing stays in m_FriendData.
            m_FriendData = (HeartBeatMakeFriendData)wndData.ExData;
            m_RoleName.text = m_FriendData.m_FriendName;
            // A non-VIP gets level 0's colour whatever its stored level.
            m_RoleName.color = VIPData.GetVIPNameColor((ushort)(m_FriendData.m_IsVip ? m_FriendData.m_VipLev : 0));
        }
        base.OnShowWnd(wndData);
    }

    void OnClickViewBtn()
    {
        MainLogic.RequestViewInfocard(m_FriendData.m_FriendID);
    }

    void OnConfirmClick()
    {
        // A partner already in the friend list gets a tip instead of a repeat request.
        if (!PrideLor.Client.Logic.Friend.FriendData.IsInFriendList(m_FriendData.m_FriendID))
        {
            MainLogic.RequestAddFriend(new PrideLor.Client.Network.Friend.FriendInfo
            {
                m_nRoleID = m_FriendData.m_FriendID,
                m_strRoleName = m_FriendData.m_FriendName,
                m_nSex = m_FriendData.m_FriendSex,
                m_bIsVIP = m_FriendData.m_IsVip,
                m_nVIPLevel = m_FriendData.m_VipLev
            });
        }
        else
        {
            string content = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("HeartBeat_FriendAlready");
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(content, null);
        }

        // The window closes whichever branch ran.
        UIMgr.HideUI(UIID);
    }

    void OnClickCancelBtn()
    {
        UIMgr.HideUI(UIID);
    }
}

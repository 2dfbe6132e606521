/*
 * Provides the invite panel used by the stage info control. Show stores that control and opens the
 * friend list. Going back closes the control's window, and confirming with no friend checked calls
 * its InitStageInfo instead of sending an invite.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.Friend;

public class LanternZone_InviteFriend : LanternZone_BaseInviteFriend
{
    private LanternStageInfoCtrl m_LanternStage_Ctrl = null;


    public void Show(LanternStageInfoCtrl lanternStageCtrl, List<FriendInfo> showList)
    {
        m_LanternStage_Ctrl = lanternStageCtrl;
        OnShow(showList);

    }

    protected override void OnClickBack()
    {
        base.OnClickBack();
        if (m_LanternStage_Ctrl != null)
        {
            UIMgr.CloseUI(m_LanternStage_Ctrl);
        }
    }

    protected override void SkipInviteFriend()
    {
        if (m_LanternStage_Ctrl != null)
        {
            m_LanternStage_Ctrl.InitStageInfo();
        }
    }

}

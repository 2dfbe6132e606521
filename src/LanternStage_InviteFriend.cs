/*
 * Invite panel for the score window: Show stores the window and fills the list, and skipping the
 * invite calls the window's OnInviteConfirm.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanternStage_InviteFriend : LanternZone_BaseInviteFriend 
{
	private LanternStageScoreUI_Control m_LanternStage_Ctrl;
	public void Show(LanternStageScoreUI_Control lanternStageCtrl, List<PrideLor.Client.Network.Friend.FriendInfo> showList)
	{
		m_LanternStage_Ctrl = lanternStageCtrl;
		OnShow(showList);
	}
	protected override void SkipInviteFriend()
	{
		if(m_LanternStage_Ctrl != null)
		{
			m_LanternStage_Ctrl.OnInviteConfirm();
		}
	}
}

/*
 * Builds the invite rows through a pooled DragpanelItemCache and relays checkbox events to
 * AmusementUI_Invite. SetInviteList creates the cache on first use, releases all previous rows,
 * fills one row for each kept FriendInfo, and resets the scroll position. Choose and unchoose pass
 * the row's role ID to the controller. OnInviteForbidden shows the "too many" tip.
 */
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Friend;
using System.Collections.Generic;
using UnityEngine;

public class AmusementUI_InviteList : MonoBehaviour
{
	[SerializeField]
	private AmusementUI_Invite m_Control;
	[SerializeField]
	private UIDraggablePanel m_ParentPanel;
	[SerializeField]
	private GameObject m_Prefab;
	[SerializeField]
	private UISimpleGrid m_InviteGrid;

	private DragpanelItemCache<AmusementUI_InviteItem> m_ItemCache;

	public void SetInviteList(List<FriendInfo> inviteList, int multiCount, bool showState)
	{
		// The cache is built lazily so it exists before the first reset.
		if(m_ItemCache == null)
		{
			m_ItemCache = new DragpanelItemCache<AmusementUI_InviteItem>(m_Prefab, m_InviteGrid);
		}
		// Releases every row from an earlier list before the new one is filled.
		m_ItemCache.ResetCache();
		for (int i = 0; i < inviteList.Count; i++)
		{
			FriendInfo info = inviteList[i];
			if (info != null)
			{
				PlayerBase guestPlayer = AmusementData.GetAmusementPlayerById(info.m_nRoleID);
				// Friends with no amusement player data are kept; only a found player with a
				// nonzero VehicleID is dropped.
				if ((guestPlayer != null) && (guestPlayer.RoleAttr != null) && (guestPlayer.RoleAttr.VehicleID != 0))
				{
					//过滤已经坐骑的玩家;
					continue;
				}

				AmusementUI_InviteItem itemObj = m_ItemCache.OccupyItem();
				// A null item from the cache is skipped and that entry is not shown.
				if (itemObj != null)
				{
					itemObj.SetInviteItem(info, this.transform, multiCount, showState);
				}
			}
		}
		// Scrolls back to the start after the rows change.
		m_ParentPanel.ResetPosition();
	}

	public void ClearInviteList()
	{
		if (m_ItemCache != null)
		{
			m_ItemCache.ResetCache();
		}
	}

	private void OnInviteChoose(GameObject go)
	{
		// Only rows that carry an AmusementUI_InviteItem report a role ID.
		if (go != null)
		{
			AmusementUI_InviteItem cpt = go.GetComponent<AmusementUI_InviteItem>();
			if (cpt != null)
			{
				m_Control.ChooseInvite(cpt.m_RoleID);
			}
		}
	}

	private void OnInviteUnchoose(GameObject go)
	{
		if (go != null)
		{
			AmusementUI_InviteItem cpt = go.GetComponent<AmusementUI_InviteItem>();
			if (cpt != null)
			{
				m_Control.UnChooseInvite(cpt.m_RoleID);
			}
		}
	}

	private void OnInviteForbidden(GameObject go)
	{
		TipsBoxMgr.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Room_InviteTooMany"));
	}
}

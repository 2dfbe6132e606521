/*
 * One pooled row in the invite list. It shows a role's name, sex icon and VIP colour, and
 * optionally its level and room state. SetInviteItem also wires the row's checkbox to report to
 * the given list transform, which acts as the radio root, with the given multi-count. The checkbox
 * is unchecked both when a row is filled and when the cache hides it, so a recycled row never
 * carries an earlier selection.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.Friend;
using UnityEngine;

public class AmusementUI_InviteItem : DragpanelItem
{
	[SerializeField]
	private UILabel m_RoleLev;
	[SerializeField]
	private UILabel m_RoleName;
	[SerializeField]
	private UILabel m_RoleState;
	[SerializeField]
	private UISprite m_BoyIcon;
	[SerializeField]
	private UISprite m_GirlIcon;
	[SerializeField]
	private UIMultiCheckbox m_CheckBox;

	public uint m_RoleID;

	public void SetInviteItem(FriendInfo info, Transform trans, int multiCount,bool showState)
	{
		if (info == null)
		{
			Debug.Log("Set Invite Item Error: info is null");
			return;
		}
		m_RoleID = info.m_nRoleID;
		m_RoleName.text = info.m_strRoleName;
		// Any sex value other than Male shows the girl icon.
		bool isBoy = info.m_nSex == (byte)Sex_Type.Male ? true : false;
		m_BoyIcon.gameObject.SetActive(isBoy);
		m_GirlIcon.gameObject.SetActive(!isBoy);

		SetVIPColor(info.m_bIsVIP, info.m_nVIPLevel);
		if(showState)
		{
			m_RoleLev.text = "Lv " + info.m_nLev.ToString();			
			SetState(info.m_State);
		}
		else
		{
			m_RoleLev.text = string.Empty;
			m_RoleState.gameObject.SetActive(false);
		}
		
		// trans is the list's own transform, so the list's OnInviteChoose and OnInviteUnchoose
		// handlers receive the checkbox events.
		m_CheckBox.eventReceiver = trans.gameObject;
		m_CheckBox.radioButtonRoot = trans;
		m_CheckBox.radioMultiCount = multiCount;
		// Unchecks a row reused from the cache so it starts blank.
		if (m_CheckBox.isChecked)
			m_CheckBox.CheckedInstantly = false;
	}

	public override void OnHideItem()
	{
		DisChecked();
	}

	private void DisChecked()
	{
		if(m_CheckBox.isChecked)
			m_CheckBox.CheckedInstantly = false;
	}

	private void SetState(byte roleState)
	{
		string name = string.Empty;
		// An unlisted state leaves the text empty, although the label is still shown.
		switch((FriendRoomState)roleState)
		{
			case FriendRoomState.FriendRoomState_Free:
				name = SystemTips.GetTipsContent("All_Free");
				break;
			case FriendRoomState.FriendRoomState_Waiting:
				name = SystemTips.GetTipsContent("All_Waiting");
				break;
			case FriendRoomState.FriendRoomState_Watching:
				name = SystemTips.GetTipsContent("All_Watching");
				break;
			case FriendRoomState.FriendRoomState_Dancing:
				name = SystemTips.GetTipsContent("All_Gaming");
				break;
		}
		m_RoleState.gameObject.SetActive(true);
		m_RoleState.text = name;
	}

	private void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
	{
		ushort vipLevel = 0;
		if (bIsVIP && nVIPLevel > 0)
			vipLevel = nVIPLevel;
		// Black is the default colour here, as in the guest list.
		m_RoleName.color = VIPData.GetVIPNameColor(vipLevel, new Color(0f, 0f, 0f, 1f));
	}
}

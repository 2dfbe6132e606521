/*
 * Drives the invite panel in one of two modes and collects the chosen role IDs. Room mode lists
 * online friends on the player's current line who aren't already guests, shows the level and state
 * columns, and passes 3 as the checkbox multi-count. Device modes list current guests other than
 * the player, either all of them or only those of the opposite or the same sex, converted to
 * FriendInfo, with the columns hidden and a multi-count of 1. AmusementUI_InviteList forwards
 * checkbox changes to ChooseInvite and UnChooseInvite. Confirm sends a room invite for every
 * chosen ID, or a device invite for the first one, then closes the panel.
 */
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network.Friend;
using System.Collections.Generic;
using UnityEngine;

public class AmusementUI_Invite : MonoBehaviour
{
	[SerializeField]
	private AmusementUI_Control m_Control;
	[SerializeField]
	private AmusementUI_InviteList m_InviteList;
	//滚动列表里的标题
	[SerializeField]
	private UILabel m_Level;	
	[SerializeField]
	private UILabel m_State;

	/// <summary>
	/// Stays None until one of the Init methods runs. Confirming in None sends nothing but still
	/// closes the panel.
	/// </summary>
	private InviteType m_InviteType;

	/// <summary>
	/// Chosen role IDs in the order they were picked, with no duplicates. Every Init clears it
	/// because the rows are rebuilt.
	/// </summary>
	private List<uint> m_RoleIDList = new List<uint>();	

	private enum InviteType : byte
	{
		None = 0,
		Room = 1,
		Device = 2,
	}

	public void InitRoomInviteList()
	{
		m_InviteType = InviteType.Room;
		m_State.gameObject.SetActive(true);
		m_Level.gameObject.SetActive(true);
		m_RoleIDList.Clear();
		PlayerBase player = CommonLogicData.MainPlayer;
		if (player != null)
		{
			List<FriendInfo> newInviteList = new List<FriendInfo>();
			List<FriendInfo> friendList = FriendData.m_FriendList;
			int count = friendList.Count;
			//过滤已经在房间里的玩家
			for (int i = 0; i < count; i++)
			{
				FriendInfo friend = friendList[i];
				if (friend != null)
				{
					// Friends who already appear as amusement guests are skipped.
					if (AmusementData.GetAmusementGuestById(friend.m_nRoleID) == null)
					{
						// Only online friends on the same line as the main player can be invited.
						if (friend.IsOnLine && friend.Line == player.RoleAttr.CurLineID)
						{
							newInviteList.Add(friend);
						}
					}
				}
				else
				{
					Debug.LogError("AmusementUI_Invite InitRoomInviteList failed.FriendInfo can not be null.");
				}
			}
			// Room mode passes a multi-count of 3 and shows level and state.
			m_InviteList.SetInviteList(newInviteList, 3, true);
		}
		else
		{
			Debug.LogError("AmusementUI_Invite InitRoomInviteList, PlayerBase can not be null.");
		}
	}

	public void InitDeviceInviteAllList()
	{
		m_InviteType = InviteType.Device;
		m_State.gameObject.SetActive(false);
		m_Level.gameObject.SetActive(false);
		m_RoleIDList.Clear();
		List<FriendInfo> newInviteList = new List<FriendInfo>();
		List<uint> guestList = AmusementData.ListIDs;		
		for (int i = 0, count = guestList.Count; i < count; i++)
		{
			PlayerBase guestPlayer = AmusementData.GetAmusementPlayerById(guestList[i]);
			if (guestPlayer != null)
			{
				// The main player is never offered as a device partner.
				if(!CommonLogicData.IsMainPlayer(guestPlayer.RoleAttr.RoleID))
				{
					// Guests are wrapped as FriendInfo so the same invite rows can display them.
					// Room state is not filled because device mode hides it.
					FriendInfo friend = new FriendInfo();
					friend.m_nRoleID = guestPlayer.RoleAttr.RoleID;
					friend.m_strRoleName = guestPlayer.RoleAttr.RoleName;
					friend.m_nLev = guestPlayer.RoleAttr.Level;
					// IsBoy maps to the Male or Female sex byte that AmusementUI_InviteItem tests
					// for its icon.
					friend.m_nSex = guestPlayer.RoleAttr.IsBoy ? (byte)PrideLor.Client.Common.Sex_Type.Male : (byte)PrideLor.Client.Common.Sex_Type.Female;
					friend.m_bIsVIP = guestPlayer.RoleAttr.IsVIP;
					friend.m_nVIPLevel = guestPlayer.RoleAttr.VIPLevel;
					newInviteList.Add(friend);
				}
			}
			else
			{
				Debug.LogError("AmusementUI_Invite InitDeviceInviteAllList failed.NewPlayer can not be null.");
			}
		}
		// Device mode passes a multi-count of 1 and hides level and state.
		m_InviteList.SetInviteList(newInviteList, 1, false);
	}

	public void InitDeviceInviteDiffSexList()
	{
		m_InviteType = InviteType.Device;
		m_State.gameObject.SetActive(false);
		m_Level.gameObject.SetActive(false);
		m_RoleIDList.Clear();
		//玩家本人信息
		PlayerBase player = CommonLogicData.MainPlayer;
		if (player != null)
		{
			List<FriendInfo> newInviteList = new List<FriendInfo>();
			List<uint> guestList = AmusementData.ListIDs;
			for (int i = 0, count = guestList.Count; i < count; i++)
			{
				PlayerBase guestPlayer = AmusementData.GetAmusementPlayerById(guestList[i]);
				if (guestPlayer != null)
				{
					// Keeps guests whose IsBoy differs from the main player's, so only the
					// opposite sex is offered.
					if (!CommonLogicData.IsMainPlayer(guestPlayer.RoleAttr.RoleID) && guestPlayer.RoleAttr.IsBoy != player.RoleAttr.IsBoy)
					{
						FriendInfo friend = new FriendInfo();
						friend.m_nRoleID = guestPlayer.RoleAttr.RoleID;
						friend.m_strRoleName = guestPlayer.RoleAttr.RoleName;
						friend.m_nLev = guestPlayer.RoleAttr.Level;
						friend.m_nSex = guestPlayer.RoleAttr.IsBoy ? (byte)PrideLor.Client.Common.Sex_Type.Male : (byte)PrideLor.Client.Common.Sex_Type.Female;
						friend.m_bIsVIP = guestPlayer.RoleAttr.IsVIP;
						friend.m_nVIPLevel = guestPlayer.RoleAttr.VIPLevel;
						newInviteList.Add(friend);
					}
				}
				else
				{
					Debug.LogError("AmusementUI_Invite InitDeviceInviteDiffSexList failed.PlayerBase can not be null.");
				}				
			}
			m_InviteList.SetInviteList(newInviteList, 1, false);
		}
		else
		{
			Debug.LogError("AmusementUI_Invite InitDeviceInviteDiffSexList, NewPlayer can not be null.");
		}
	}

	public void InitDeviceInviteSameSexList()
	{
		m_InviteType = InviteType.Device;
		m_State.gameObject.SetActive(false);
		m_Level.gameObject.SetActive(false);
		m_RoleIDList.Clear();
		//玩家本人信息
		PlayerBase player = CommonLogicData.MainPlayer;
		if (player != null)
		{
			List<FriendInfo> newInviteList = new List<FriendInfo>();
			List<uint> guestList = AmusementData.ListIDs;
			for (int i = 0, count = guestList.Count; i < count; i++)
			{
				PlayerBase guestPlayer = AmusementData.GetAmusementPlayerById(guestList[i]);
				if (guestPlayer != null)
				{
					// Only guests of the same sex as the main player are offered here.
					if (!CommonLogicData.IsMainPlayer(guestPlayer.RoleAttr.RoleID) && guestPlayer.RoleAttr.IsBoy == player.RoleAttr.IsBoy)
					{
						FriendInfo friend = new FriendInfo();
						friend.m_nRoleID = guestPlayer.RoleAttr.RoleID;
						friend.m_strRoleName = guestPlayer.RoleAttr.RoleName;
						friend.m_nLev = guestPlayer.RoleAttr.Level;
						friend.m_nSex = guestPlayer.RoleAttr.IsBoy ? (byte)PrideLor.Client.Common.Sex_Type.Male : (byte)PrideLor.Client.Common.Sex_Type.Female;
						friend.m_bIsVIP = guestPlayer.RoleAttr.IsVIP;
						friend.m_nVIPLevel = guestPlayer.RoleAttr.VIPLevel;
						newInviteList.Add(friend);
					}
				}
				else
				{
					Debug.LogError("AmusementUI_Invite InitDeviceInviteSameSexList failed.PlayerBase can not be null.");
				}
			}
			m_InviteList.SetInviteList(newInviteList, 1, false);
		}
		else
		{
			Debug.LogError("AmusementUI_Invite InitDeviceInviteSameSexList, NewPlayer can not be null.");
		}
	}

	public void ChooseInvite(uint roleID)
	{
		// Ignores a role that is already chosen, so repeated check events add it only once.
		if (!m_RoleIDList.Contains(roleID))
		{
			m_RoleIDList.Add(roleID);
		}
	}

	public void UnChooseInvite(uint roleID)
	{
		// Removing a role that isn't chosen does nothing.
		if (m_RoleIDList.Contains(roleID))
		{
			m_RoleIDList.Remove(roleID);
		}
	}

	private void OnClickConfimInvite()
	{
		if (m_RoleIDList.Count > 0)
		{
			// Room invites go out as one request with the whole list.
			if (m_InviteType == InviteType.Room)
			{
				m_Control.RequestInvitePlayer(m_RoleIDList);
			}
			else if(m_InviteType == InviteType.Device)
			{
				// Device invites use only the first chosen ID.
				m_Control.RequestInviteDevice(m_RoleIDList[0]);
			}
			OnClickCloseInvite();
		}
		else
		{
			// With nothing chosen a tip is shown and the panel stays open.
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_InviteNone"));
		}
	}

	private void OnClickCloseInvite()
	{
		// Rows are released before hiding, and that unchecks their checkboxes through OnHideItem.
		m_InviteList.ClearInviteList();
		gameObject.SetActive(false);
	}
}

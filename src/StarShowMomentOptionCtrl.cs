/*
 * Runs the pop-up option menu for one friend in the moment panel. Awake registers with
 * GlobOptionMgr, keyed by StarShowOptionType, an action for each option and, for some options,
 * predicates through RegistActiveHandle and RegistEnableHandle. ShowOption must be called before
 * the menu is used, because it stores the friend, its StarShowFriendInfo and the grid refresh
 * callback that the predicates and actions read. OnHide clears the two friend fields when the menu
 * closes. Most actions only send a request, while note editing also changes the local FriendInfo
 * and redraws the grid.
 */
using UnityEngine;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Common;

/// <summary>
/// 舞community选项控制类.
/// </summary>
public class StarShowMomentOptionCtrl : MonoBehaviour
{
	#region inspector field
	[SerializeField]
	private GlobOptionMgr m_OptionMgr;
	[SerializeField]
	private GlobInputCtrl m_NoteCtrl;
	#endregion

	/// <summary>
	/// Null when the friend has no star show record. Several predicates then treat the friend as a
	/// plain friend.
	/// </summary>
	private StarShowFriendInfo m_StarShowFriendInfo;
	private FriendInfo m_FriendInfo;
	/// <summary>
	/// Supplied by the moment panel. It is called after a note edit and passed into the invited
	/// lookups.
	/// </summary>
	private Callback m_OnRefreshGridCb;

	private void Awake()
	{
		if (m_OptionMgr != null)
		{
			m_OptionMgr.RegistExecuteHandle ((int)StarShowOptionType.Receive, OnOptionReceive);
			m_OptionMgr.RegistExecuteHandle ((int)StarShowOptionType.Guest, OnOptionGuest);
			m_OptionMgr.RegistExecuteHandle ((int)StarShowOptionType.Invite, OnOptionInvite);
			m_OptionMgr.RegistExecuteHandle ((int)StarShowOptionType.Agree, OnOptionAgree);
			m_OptionMgr.RegistExecuteHandle ((int)StarShowOptionType.Refuse, OnOptionRefuse);	
			m_OptionMgr.RegistExecuteHandle ((int)StarShowOptionType.CheckInfo, OnOptionCheckInfo);
			m_OptionMgr.RegistExecuteHandle ((int)StarShowOptionType.Delete, OnOptionDelete);
			m_OptionMgr.RegistExecuteHandle ((int)StarShowOptionType.Terminate, OnOptionTerminate);		
			m_OptionMgr.RegistExecuteHandle ((int)StarShowOptionType.Note, OnOptionNote);		
			
			// Guest, CheckInfo, Delete and Note get no active predicate here, and only Guest and
			// Invite get an enable predicate.
			m_OptionMgr.RegistActiveHandle ((int)StarShowOptionType.Receive, CanReceive);
			m_OptionMgr.RegistActiveHandle ((int)StarShowOptionType.Invite, ShowInvite);
			m_OptionMgr.RegistActiveHandle ((int)StarShowOptionType.Agree, HasInvited);
			m_OptionMgr.RegistActiveHandle ((int)StarShowOptionType.Refuse, HasInvited);
			m_OptionMgr.RegistActiveHandle ((int)StarShowOptionType.Terminate, IsMement);
			
			m_OptionMgr.RegistEnableHandle ((int)StarShowOptionType.Guest, CanGuest);
			m_OptionMgr.RegistEnableHandle ((int)StarShowOptionType.Invite, CanInvite);
		}
	}
	
	public void ShowOption(FriendInfo info, Transform target, Callback onRefreshGridCb)
	{
		m_FriendInfo = info;
		m_OnRefreshGridCb = onRefreshGridCb;
		// Cleared first so that a null friend never keeps the previous friend's record.
		m_StarShowFriendInfo = null;
		if (m_FriendInfo != null)
		{
			m_StarShowFriendInfo = StarShowData.GetStarShowFriendInfoById (m_FriendInfo.m_nRoleID);
		}
		gameObject.SetActive (true);
		if (m_OptionMgr != null)
		{
			// OnHide is passed so that closing the menu clears the stored friend.
			m_OptionMgr.ShowOption(target, OnHide);
		}		
	}

	private void OnHide()
	{
		m_StarShowFriendInfo = null;
		m_FriendInfo = null;
	}
	
	private bool HasInvited()
	{ 
		if (m_FriendInfo != null)
		{
			return  StarShowData.GetStarShowFriendHasInvitedById (m_FriendInfo.m_nRoleID, m_OnRefreshGridCb);
		}
		return false;
	}
	
	private bool IsMement()
	{
		return (m_StarShowFriendInfo != null && m_StarShowFriendInfo.m_IsMement);
	}
	
	private bool CanInvite()
	{
		bool _Result = false;
		if (m_FriendInfo != null)
		{
			System.UInt32 _User = m_FriendInfo.m_nRoleID;
			// Invite is enabled only when no invite is pending and StarShowData allows inviting
			// this role.
			_Result = !StarShowData.GetStarShowFriendHasInvitedById(_User, m_OnRefreshGridCb) 
				&& StarShowData.GetStarShowFriendCanInviteById (m_FriendInfo.m_nRoleID);
		}
		return _Result;
	}
	
	private bool ShowInvite()
	{
		// With no record the invite option is shown, and with a pending invite it is hidden.
		// Otherwise it is shown only while m_IsMement is false.
		if (m_StarShowFriendInfo == null)
		{
			return true;
		}
		if (StarShowData.GetStarShowFriendHasInvitedById (m_StarShowFriendInfo.m_nFriendId, m_OnRefreshGridCb))
		{
			return false;
		}
		return !m_StarShowFriendInfo.m_IsMement;
	}

	private bool CanReceive()
	{
		return m_StarShowFriendInfo != null && m_StarShowFriendInfo.m_CanReceive;
	}
	
	private bool CanGuest()
	{
		// Guesting is enabled by default when no record exists.
		return m_StarShowFriendInfo == null || m_StarShowFriendInfo.m_CanGuest;
	}
	
	private void OnOptionDelete()
	{
		if (m_FriendInfo != null)
		{
			FriendData.RequestRemoveFriend (m_FriendInfo.m_nRoleID);
		}
	}
	
	private void OnOptionTerminate()
	{
		// Asks for confirmation first, showing the penalty text from StarShowData. The id travels
		// as the dialog's argument to ConfirmTerminate, and an id of 0 is ignored.
		if (m_StarShowFriendInfo != null && m_StarShowFriendInfo.m_IsMement)
		{
			System.UInt32 _UserID = m_StarShowFriendInfo.m_nFriendId;
			if (_UserID > 0)
			{
                TipsBoxMgr.ShowYesNoTipsBox(StarShowData.GetTerminatePunishmentTips(_UserID), ConfirmTerminate, _UserID);
			}
		}
	}
	
	private void OnOptionNote()
	{
		if (m_NoteCtrl != null)
		{
			if (m_FriendInfo != null)
			{
				m_NoteCtrl.ShowInput(m_FriendInfo.m_strNotes, OnNote, m_FriendInfo);
			}
			else
			{
				Debug.LogError("StarShowMomentOptionCtrl.OnOptionNote m_FriendInfo can not be null");
			}
		}
		else
		{
			Debug.LogError("StarShowMomentOptionCtrl.OnOptionNote m_NoteCtrl can not be null");
		}
	}
	
	private void OnNote(string note, object obj)
	{
		FriendInfo _Info = obj as FriendInfo;
		// Nothing is sent when the text is unchanged. Otherwise the request is sent, the input is
		// closed and the local note is overwritten, so the grid callback draws the new text.
		if (_Info != null && !note.Equals(_Info.m_strNotes))
		{
			FriendMsgSender.SendReworkFriendNotesMsg (note, _Info.m_nRoleID);
			if (m_NoteCtrl != null)
			{
				m_NoteCtrl.IsShow = false;
			}
			_Info.m_strNotes = note;
			if (m_OnRefreshGridCb != null)
			{
				m_OnRefreshGridCb ();
			}
		}
	}
	
	private void ConfirmTerminate(object obj)
	{
		// The object is the boxed uint passed in OnOptionTerminate, so the cast must stay
		// System.UInt32.
		System.UInt32 _UserID = (System.UInt32)obj;
		if (_UserID > 0)
		{
			StarShowMsgSender.SendTerminateMsg (_UserID);	
		}
	}
	
	private void OnOptionCheckInfo()
	{
		if (m_FriendInfo != null)
		{
			MainLogic.RequestViewInfocard (m_FriendInfo.m_nRoleID);
		}
	}
	
	private void OnOptionRefuse()
	{
		// Receive, agree and refuse need a star show record and use its m_nFriendId. Guest,
		// invite, delete and check info use the role id from FriendInfo instead.
		if (m_StarShowFriendInfo != null)
		{
			StarShowMsgSender.SendRefuseInviteMsg (m_StarShowFriendInfo.m_nFriendId);
		}
	}
	
	private void OnOptionAgree()
	{
		if (m_StarShowFriendInfo != null)
		{
			StarShowMsgSender.SendAcceptInviteMsg (m_StarShowFriendInfo.m_nFriendId);	
		}
	}
	
	private void OnOptionGuest()
	{
		if (m_FriendInfo != null)
		{
			StarShowMsgSender.SendGuestMsg (m_FriendInfo.m_nRoleID);
		}
	}
	
	private void OnOptionInvite()
	{
		if (m_FriendInfo != null)
		{
			StarShowMsgSender.SendInviteMsg (m_FriendInfo.m_nRoleID);	
		}
	}
	
	private void OnOptionReceive()
	{
		if (m_StarShowFriendInfo != null)
		{
			StarShowMsgSender.SendReceiveMsg (m_StarShowFriendInfo.m_nFriendId);	
		}
	}
}

/*
 * Drives the star show moment friends panel: a grid of friend cards, a count label, and receive
 * and guest buttons, kept in step with server replies. Start registers one handler per server
 * message type. Each handler casts the message to its concrete type and does nothing if the cast
 * fails. Handlers refresh only what their reply affects: some redraw just the grid item states,
 * while sync, friend data and successful terminate or accept replies call RefreshAll. Clicking a
 * card opens the option panel through OnCheckFriend, and button states are mostly read back from
 * StarShowData.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Friend;
public class StarShowMomentCtrl : StarShowTableBase
{
	#region inspector field
	[SerializeField]
	private UILabel m_LabelMateCount;
	[SerializeField]
	private OverlappedGrid m_OverlappedGrid;
	[SerializeField]
	private StarShowMomentOptionCtrl m_OptionCtrl;
	[SerializeField]
	private UIImageButton m_ReceiveBtn;
	[SerializeField]
	private UIImageButton m_BtnGuest;
	#endregion
	private void Start()
	{
		// Each of these eleven handlers is reached only after Start has run.
		NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_StarShow_GuestRes, OnGuestRes);
		NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_StarShow_ReceiveRes, OnReceiveRes);
		NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_StarShow_ReceiveAllRes, OnReceiveAllRes);
		NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_StarShow_InviteRes, OnInviteRes);
		NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_StarShow_InviteAcceptedRes, OnInviteAcceptedRes);
		NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_StarShow_TerminateRes, OnTerminateRes);
		NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_StarShow_UpdateFriendData, OnUpdateFriendData);
		NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_RemoveFriendSuc, OnRemoveFriendSuc);
		NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_StarShow_GuestAllRes, OnGuestAllRes);
		NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_StarShow_InviteRefusedRes, OnInviteRefusedRes);			
		NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_StarShow_SyncRefresh, OnSyncRefresh);
	}

	private void OnSyncRefresh (GameMsgBase Msg)
	{
		// A sync is treated as a change to any part of the panel, so all four widgets are
		// refreshed.
		RefreshAll();
	}

	private void OnInviteRefusedRes(GameMsgBase Msg)
	{
		// A refused invite only changes per-friend markers, so the item states are redrawn and the
		// count and buttons are left alone.
		RefreshGrid();
	}
	
	private void OnGuestAllRes (GameMsgBase Msg)
	{
		GameMsg_S2C_StarShow_GuestAllRes _Msg = Msg as GameMsg_S2C_StarShow_GuestAllRes;
		if (_Msg != null)
		{
			// The guest button is re-read from StarShowData.CanGuest, because guesting everyone
			// may change whether guesting is still possible.
			DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("StarShow_GuestAll"));
			RefreshGuestBtn ();
		}
	}	
	
	private void OnRemoveFriendSuc (GameMsgBase Msg)
	{	
		// Removal changes which friends exist, so the grid is rebuilt from StarShowData's friend
		// list instead of only refreshing the existing items.
		OnShow(PrideLor.Client.Logic.StarShow.StarShowData.GetFriendInfoList ());
		RefreshCount();
	}
	
	private void OnUpdateFriendData(GameMsgBase Msg)
	{
		RefreshAll();
	}
	
	/// <summary>
	/// Re-reads the receive button, item states, count label and guest button in that order. Each
	/// step null-checks its own widget, so a missing inspector reference skips only that step.
	/// </summary>
	private void RefreshAll()
	{
		OnUpdateBtnState();
		RefreshGrid();
		RefreshCount();
		RefreshGuestBtn();
	}
	
	private void RefreshGrid()
	{
		if (m_OverlappedGrid != null)
		{
			// Only redraws the current items. Changing which friends are listed goes through
			// OnShow, which passes a new list to RefreshGrid.
			m_OverlappedGrid.RefreshState ();
		}
	}
	
	private void OnReceiveAllRes (GameMsgBase Msg)
	{
		GameMsg_S2C_StarShow_ReceiveAllRes _Msg = Msg as GameMsg_S2C_StarShow_ReceiveAllRes;
		// A null or empty info array counts as nothing received: no toast, and the button is left
		// as it is. Otherwise the button is disabled directly, and the toast gets the entry count,
		// so three entries give "3" as the tip argument.
		if (_Msg != null && _Msg.m_InfoArr != null && _Msg.m_InfoArr.Length > 0)
		{
			if (m_ReceiveBtn != null)
			{
				m_ReceiveBtn.isEnabled = false;
			}
			DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("StarShow_ReceiveAllSuccess", null, _Msg.m_InfoArr.Length.ToString()));
			RefreshGrid();		
		}
	}
	
	public override void OnShow (object data)
	{
		// Only a List<FriendInfo> rebuilds the grid, with this panel passed as the items'
		// controller. Any other data, including null, still refreshes the count and both buttons.
		System.Collections.Generic.List<FriendInfo> _Data = data as System.Collections.Generic.List<FriendInfo>;
		if (_Data != null)
		{
			m_OverlappedGrid.RefreshGrid(_Data, this, null);
		}
		
		RefreshCount();
		OnUpdateBtnState();
		RefreshGuestBtn ();
	}
	
	private void RefreshCount()
	{
		if (m_LabelMateCount != null)
		{
			// Shows the current count against the maximum through the All_Progress tip, for
			// example 3 and 10 as its two arguments.
			m_LabelMateCount.text = SystemTips.GetTipsContent("All_Progress", null, PrideLor.Client.Logic.StarShow.StarShowData.CurMomentCount.ToString(), PrideLor.Client.Logic.StarShow.StarShowData.MaxMementCount.ToString());
		}
	}
	
	public void OnCheckFriend(Transform trans, FriendInfo m_Info)
	{
		if (m_OptionCtrl != null)
		{
			// RefreshGrid is passed as a callback so the option panel can redraw the items after
			// changing a friend locally, as it does when a note is edited.
			m_OptionCtrl.ShowOption (m_Info, trans, RefreshGrid);
		}
	}
	
	private void OnUpdateBtnState()
	{
		if (m_ReceiveBtn != null)
		{
			m_ReceiveBtn.isEnabled = PrideLor.Client.Logic.StarShow.StarShowData.CanReceive;
		}
	}
	
	private void RefreshGuestBtn ()
	{
		if (m_BtnGuest != null)
		{
			m_BtnGuest.isEnabled = PrideLor.Client.Logic.StarShow.StarShowData.CanGuest ();
		}
	}
	
	private void OnTerminateRes (GameMsgBase Msg)
	{
		GameMsg_S2C_StarShow_TerminateRes _Msg = Msg as GameMsg_S2C_StarShow_TerminateRes;
		if (_Msg != null)
		{
			// The failure text key is the prefix plus the result enum member's name, so each
			// failure member needs its own StarShow_TerminateFail_ tip. Success refreshes
			// everything.
			if (_Msg.m_TerminateRes != StarShowTerminateRes.Success)
			{
				PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox (SystemTips.GetTipsContent("StarShow_TerminateFail_" + _Msg.m_TerminateRes));
			}
			else
			{
				RefreshAll();
			}
		}
	}
	
	private void OnInviteAcceptedRes (GameMsgBase Msg)
	{
		GameMsg_S2C_StarShow_InviteAcceptedRes _Msg = Msg as GameMsg_S2C_StarShow_InviteAcceptedRes;
		if (_Msg != null)
		{
			// The same key scheme applies with the StarShow_AcceptedFail_ prefix. An accepted
			// invite can change the count and buttons, so everything is refreshed.
			if (_Msg.m_nAcceptedRes != StarShowInviteAcceptedRes.Success)
			{
				PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox (SystemTips.GetTipsContent("StarShow_AcceptedFail_" + _Msg.m_nAcceptedRes));
			}
			else
			{
				RefreshAll();
			}
		}
	}
	
	private void OnInviteRes (GameMsgBase Msg)
	{
		GameMsg_S2C_StarShow_InviteRes _Msg = Msg as GameMsg_S2C_StarShow_InviteRes;
		if (_Msg != null)
		{
			// A successful invite only changes the invited markers, so just the item states are
			// redrawn.
			if (_Msg.m_InviteRes != StarShowInviteRes.Success)
			{
				PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox (SystemTips.GetTipsContent("StarShow_InviteFail_" + _Msg.m_InviteRes));
			}
			else
			{
				RefreshGrid();
			}
		}
	}
	
	private void OnReceiveRes (GameMsgBase Msg)
	{
		GameMsg_S2C_StarShow_ReceiveRes _Msg = Msg as GameMsg_S2C_StarShow_ReceiveRes;
		if (_Msg != null)
		{
			if (_Msg.m_ReceiveRes != StarShowReceiveRes.Success)
			{
				PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox (SystemTips.GetTipsContent("StarShow_ReceiveFail_" + _Msg.m_ReceiveRes));
			}
			else
			{
				// On success the receive button is re-read first, then the toast is shown and the
				// item states are redrawn.
				OnUpdateBtnState();
				DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(SystemTips.GetTipsContent("StarShow_ReceiveSuccess"));
				RefreshGrid();
			}
		}
	}
	
	private void OnGuestRes (GameMsgBase Msg)
	{
		GameMsg_S2C_StarShow_GuestRes _Msg = Msg as GameMsg_S2C_StarShow_GuestRes;
		if (_Msg != null)
		{
			if (_Msg.m_nGuestRes != StarShowGuestRes.Success)
			{
				PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox (SystemTips.GetTipsContent("StarShow_GuestFail_" + _Msg.m_nGuestRes));
			}
			else
			{
				// Success changes the item states and possibly whether guesting is still allowed,
				// so both are refreshed.
				RefreshGrid();
				RefreshGuestBtn();
			}
		}	
	} 
	
	private void OnClickReceiveAll()
	{
		// Only sends the request. The panel changes when the reply reaches OnReceiveAllRes.
		PrideLor.Client.Logic.StarShow.StarShowMsgSender.SendReceiveAllMsg ();
	}
	
	private void OnClickGuestAll()
	{
		// Only sends the request. The guest button and toast are updated in OnGuestAllRes.
		PrideLor.Client.Logic.StarShow.StarShowMsgSender.SendGuestAllMsg ();
	}
}

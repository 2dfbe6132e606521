/*
 * Shows a party-room invitation and sends the accept or decline reply. OnShowWnd takes the
 * InviteeData passed in the window data, fills the labels and restarts a 30-second countdown.
 * Update declines and closes automatically when the countdown runs out. The confirm and cancel
 * handlers send the reply and close the window.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Invitee;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;

public class LobbyUI_DRoomInvitee : UIWnd
{
	[SerializeField]
	private UILabel m_InviterLabel;
	[SerializeField]
	private UILabel m_RoomLabel;
	[SerializeField]
	private UILabel m_ModeLabel;
	[SerializeField]
	private UILabel m_TimeLabel;
	[SerializeField]
	private UILabel m_LevelLabel;

	private InviteeData m_InviteeData;

	private float m_fTimeLeft = 30;

	public override PrideLor.Client.Common.UIFlag UIID
	{
		get { return UIFlag.ui_invitee; }
	}

	public override void OnShowWnd(WndData wndData)
	{
		if (null != wndData && null != wndData.ExData)
		{
			m_InviteeData = (InviteeData)wndData.ExData;

			BeInvited(m_InviteeData);

			ushort vipLevel = 0;
			// A non-VIP inviter, or one with VIP level 0, is coloured as level 0.
			if (m_InviteeData.m_bIsVIP && m_InviteeData.m_nVIPLevel > 0)
			{
				vipLevel = m_InviteeData.m_nVIPLevel;
			}

			m_InviterLabel.color = VIPData.GetVIPNameColor(vipLevel);
		}

		base.OnShowWnd(wndData);
	}


	private void Update()
	{
		// Time counts down from 30 seconds, and reaching zero is treated exactly like pressing
		// cancel.
		m_fTimeLeft -= Time.deltaTime;

		if (m_fTimeLeft <= 0)
		{
			ResponseInviter(false);

			UIMgr.HideUI(this.UIID);
		}
		else
		{
			// Rounds up so the label shows the second in progress. For example, 12.3 seconds left
			// shows "13" and 0.4 seconds left shows "01".
			int timeleft = (int)m_fTimeLeft + 1;
			m_TimeLabel.text = timeleft.ToString("D2");
		}
	}

	#region 业务方法

	/// <summary>
	/// 接受邀请的响应
	/// </summary>
	/// <param name="obj">obj.</param>
	private void OnConfirmClick(GameObject obj)
	{
		ResponseInviter(true);
		UIMgr.HideUI(this.UIID);
	}


	/// <summary>
	/// 拒绝响应
	/// </summary>
	/// <param name="obj">Object.</param>
	private void OnCancelClick(GameObject obj)
	{
		ResponseInviter(false);
		UIMgr.HideUI(this.UIID);
	}

	/// <summary>
	/// 处理被邀请响应
	/// </summary>
	private void BeInvited(InviteeData inviteeData)
	{
		// Resetting here makes every newly shown invitation start a fresh 30 seconds.
		m_fTimeLeft = 30;
		m_TimeLabel.text = "30";
		m_InviterLabel.text = inviteeData.InviterName;
		m_RoomLabel.text = inviteeData.RoomID.ToString("D3");

		byte roomType = inviteeData.RoomType;
		// Difficulties 1 to 3 map to tip texts; any other value clears the label.
		switch (inviteeData.Difficulty)
		{
			case 1:
				{
					m_LevelLabel.text = SystemTips.GetTipsContent("Room_LevelEasy");
					break;
				}
			case 2:
				{
					m_LevelLabel.text = SystemTips.GetTipsContent("Room_LevelNormal");
					break;
				}
			case 3:
				{
					m_LevelLabel.text = SystemTips.GetTipsContent("Room_LevelHard");
					break;
				}
			default:
				m_LevelLabel.text = string.Empty;
				break;
		}

		// Room types other than normal and lantern leave the mode label with whatever text it
		// already had.
		if (roomType == (byte)LogicDefine.ROOM_TYPE.RT_Normal)
		{
			CModelInfo info = ModelDataMgr.GetModelByID((byte)inviteeData.SongMode);
			m_ModeLabel.text = info.m_strModelName;
		}
		else if (roomType == (byte)LogicDefine.ROOM_TYPE.RT_Lantern)
		{
			m_ModeLabel.text = SystemTips.GetTipsContent("LanternRoom");
		}

	}

	/// <summary>
	/// 响应邀请
	/// </summary>
	/// <param name="bAccept">If set to <c>true</c> b accept.</param>
	private void ResponseInviter(bool bAccept)
	{
		// The reply echoes back the room type and id from the invitation, together with the
		// client's phone OS.
		NetworkMgr.SendMsg(new GameMsg_C2S_InviteeResponse
		{
			m_nRoomType = m_InviteeData.RoomType,
			m_bAccept = bAccept,
			m_nPhoneOS = (byte)CommonValue.PhoneOS,
			m_nRoomID = m_InviteeData.RoomID
		});
	}

	/// <summary>
	/// 查看详细资料的点击事件,使用共通方式处理
	/// </summary>
	private void ScanInfoClickEvent()
	{
		MainLogic.RequestViewInfocard(m_InviteeData.RoleId);
	}

	#endregion
}

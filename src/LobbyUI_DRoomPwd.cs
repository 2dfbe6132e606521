/*
 * Password prompt for joining a locked lobby room. Prepare records which room and room type the
 * prompt is for. The confirm button sends the matching enter request with the typed password, then
 * resets and hides the prompt. Cancel only clears the room ID and hides it.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;

public class LobbyUI_DRoomPwd : MonoBehaviour
{
	[SerializeField]
	LobbyUI_Ctrl		m_LobbyMgr	= null;

	[SerializeField]
	UILabel				m_RoomPwd	= null;

	//--------------------------------------------

	UInt32				m_nRoomID	= 0;
	LobbyRoomType		m_RoomType	= LobbyRoomType.NormalRoom;

	//--------------------------------------------

	void OnConfirmClick()
	{
		// Passwords containing Chinese characters are refused with a tip, and the prompt stays
		// open so the player can edit the text.
		if (!CommonFunc.HasChinese(m_RoomPwd.text))
		{
			if (m_RoomType == LobbyRoomType.NormalRoom)
			{
				NetworkMgr.SendMsg(new GameMsg_C2S_EnterRoom{
					m_bAudience		= m_LobbyMgr.IsSpectator,
					m_nRoomID		= m_nRoomID,
					m_strRoomPwd	= m_RoomPwd.text
				});
			}
			else if (m_RoomType == LobbyRoomType.LanternRoom)
			{
				NetworkMgr.SendMsg(new GameMsg_C2S_EnterLanternRoom{
					m_bAudience		= m_LobbyMgr.IsSpectator,
					m_nRoomID		= m_nRoomID,
					m_strRoomPwd	= m_RoomPwd.text
				});
			}

			// A room type other than the two above sends nothing, but the prompt is still reset
			// and closed.
			m_nRoomID = 0;
			m_RoomPwd.text = string.Empty;

			gameObject.SetActive(false);
		}
		else
		{
			String strTips = SystemTips.GetTipsContent("Login_RegChinesePwd");
			TipsBoxMgr.ShowOKTipsBox(strTips, null);
		}
	}

	//--------------------------------------------

	void OnCancelClick()
	{
		m_nRoomID = 0;

		gameObject.SetActive(false);
	}

	//--------------------------------------------

	public void Prepare(UInt32 nRoomID, LobbyRoomType roomType)
	{
		m_nRoomID	= nRoomID;
		m_RoomType	= roomType;
	}
}

/*
 * Drives the amusement room lobby window by sending room-list, create, try-enter and
 * password-enter requests and handling the replies registered in Start. RequestSearch ties a list
 * request to an AmusementHall_RoomUnit. List replies are applied only while that unit is set, and
 * DestorySearch clears it so later replies are dropped. The create, find and password sub-panels
 * call back into this class. A password-required reply opens the password panel for that room id.
 * Filling the list runs as a coroutine that waits until OnShowWnd has marked the list initialized.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class AmusementHall_Control : UIWnd
{
	[SerializeField] private AmusementHall_RoomList	m_RoomList;
	[SerializeField] private AmusementHall_Create	m_RoomCreate;
	[SerializeField] private AmusementHall_Password	m_RoomPwd;
	[SerializeField] private AmusementHall_Find	m_FindRoom;
	
	[SerializeField] private UILabel m_Page;
	
    [SerializeField] private Transform		        m_TL;
    [SerializeField] private Transform              m_BR;

	public override UIFlag UIID
	{
		get{return UIFlag.ui_amusementhall;}
	}


	/// <summary>
	/// Hides all three sub-panels, reinitializes the list for two pages and sets the flag InitList
	/// waits on, all before the base show.
	/// </summary>
	public override void OnShowWnd(WndData wndData)
	{
		m_RoomCreate.gameObject.SetActive(false);
		m_RoomPwd.gameObject.SetActive(false);
		m_FindRoom.gameObject.SetActive(false);
		
		m_PageCount = 2;
		m_RoomList.ReinitList(m_PageCount);
		m_ListInit = true;
		
		base.OnShowWnd(wndData);
	}

	public void ResetRoomList()
	{
		m_RoomList.HasInit = false;
	}

	public void DestorySearch(AmusementHall_RoomUnit roomUnit)
	{
		m_RequestRoomUnit = null;
	}
	
	public void RequestSearch(AmusementHall_RoomUnit roomUnit)
	{
		m_RequestRoomUnit = roomUnit;
		RequestServerRoomNormal(roomUnit.RoomPage, roomUnit.RoomCount);
	}
	 public void RequestServerRoomNormal(int page, int count)
    {
        GameMsg_C2S_RequestAmusementRoomList msg = new GameMsg_C2S_RequestAmusementRoomList();
		// The page is narrowed to ushort for the message.
		msg.m_RequestPage = (ushort)page;
        NetworkMgr.SendMsg(msg);
    }

	 
	 /// <summary>
	 /// A password containing Chinese characters is rejected locally with a tip box and nothing is
	 /// sent; the scene id is narrowed to a byte.
	 /// </summary>
	 public void RequestCreateRoom(int scene,byte title, string name, string password)
    {
		if(!CommonFunc.HasChinese(password))
		{
			GameMsg_C2S_RequestCreateAmusementRoom msg = new GameMsg_C2S_RequestCreateAmusementRoom();
			msg.m_SceneID = (byte)scene;
			msg.m_TitleID = title;
			msg.m_RoomName = name;
			msg.m_Password = password;
			NetworkMgr.SendMsg(msg);
		}
		else
		{
			string strContent = SystemTips.GetTipsContent("Login_RegChinesePwd");
			TipsBoxMgr.ShowOKTipsBox(strContent, null);
		}

    }

	public void RequestTryEnterRoomNormal(uint roomId)
    {
        GameMsg_C2S_TryEnterAmusementRoom msg = new GameMsg_C2S_TryEnterAmusementRoom { m_RoomId = roomId };
        NetworkMgr.SendMsg(msg);
    }

	 public void RequestEnterRoom(uint roomId, string pwd)
    {
        GameMsg_C2S_RequestEnterAmusementRoom msg = new GameMsg_C2S_RequestEnterAmusementRoom { m_RoomId = roomId, m_RoomPwd = pwd};
        NetworkMgr.SendMsg(msg);
    }

	 /// <summary>
	 /// The four server reply handlers are registered once, when the component starts.
	 /// </summary>
	 private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAmuseRoomListRes, OnSearchResponseNormal);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateAmuseRoomFail, OnCreateFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AmuseRoomRequirePwd, OnRequestPwd);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterAmuseRoomFail, OnEnterRoomFailNormal);
	}

	private void OnClickCreateBtn()
	{
		// Records an analytics event name before opening the create panel.
		GlobalFunc.SendUmengEventName("shikong_zt_create");
		m_RoomCreate.gameObject.SetActive(true);
		m_RoomCreate.InitCreate();
	}

	private void OnClickFindBtn()
	{
		GlobalFunc.SendUmengEventName("shikong_zt_finding");
		m_FindRoom.gameObject.SetActive(true);
		m_FindRoom.InitFind();
	}

	private void OnClickRefreshBtn()
	{
		m_RoomList.RefreshCurrent();
	}

	private void OnClickHelpBtn()
	{
	}

	private void OnClickBackBtn()
	{
		UIMgr.CloseUI(this);
	}


	/// <summary>
	/// Reached through a room item's button, whose message target is set to this object; the server
	/// may answer the try-enter with a password request or an enter failure.
	/// </summary>
	private void OnClickRoom(GameObject go)
	{
		if( go != null )
		{
			AmusementHall_RoomItem roomItem = go.GetComponent<AmusementHall_RoomItem>();
			if(roomItem != null )
			{
				// TryEnter Room
				RequestTryEnterRoomNormal(roomItem.m_nRoomID);
			}
		}
	}

	private void OnSearchResponseNormal(GameMsgBase msg)
	{
		// List replies that arrive while no unit is requested are ignored.
		if (m_RequestRoomUnit != null)
        {
            GameMsg_S2C_RequestAmusementRoomListRes gameMsg = msg as GameMsg_S2C_RequestAmusementRoomListRes;
			if (gameMsg != null)
            {
				StartCoroutine(InitList(gameMsg.m_nCurPage, gameMsg.m_nTotalCount, gameMsg.m_RoomInfoList));
			}
		}
	}

	private void OnCreateFail(GameMsgBase msg)
	{
		GameMsg_S2C_RequestCreateAmusementRoomFail msgClass = msg as GameMsg_S2C_RequestCreateAmusementRoomFail;
		if(null != msgClass)
		{
			// The server's error string is used as the tip key.
			string strContent = SystemTips.GetTipsContent(msgClass.m_strError);
			TipsBoxMgr.ShowOKTipsBox(strContent);
		}
		
	}
	
	private void OnRequestPwd(GameMsgBase msg)
	{
		GameMsg_S2C_RequestAmusementRoomPwd msgClass = msg as GameMsg_S2C_RequestAmusementRoomPwd;
		if(null != msgClass)
		{
			m_RoomPwd.gameObject.SetActive(true);
			m_RoomPwd.InitPwd(msgClass.m_RoomId);
		}
	}

	private void OnEnterRoomFailNormal(GameMsgBase msg)
	{
		GameMsg_S2C_EnterAmusementRoomFail msgClass = msg as GameMsg_S2C_EnterAmusementRoomFail;
		if(null != msgClass)
		{
			string strContent = SystemTips.GetTipsContent(msgClass.m_strError);
			TipsBoxMgr.ShowOKTipsBox(strContent);
		}
	}
	
    /// <summary>
    /// Waits frame by frame until OnShowWnd sets m_ListInit, hands the TL/BR anchor positions to
    /// the unit, steps the unit's InitRooms, then writes the page label.
    /// </summary>
    IEnumerator InitList(ushort page,ushort totle, List<AmusementRoomBrief> roomList)
    {
		while(!m_ListInit)
		{
			yield return null;
		}

		m_RequestRoomUnit.TL = m_TL != null ? m_TL.position : Vector3.zero;
		m_RequestRoomUnit.BR = m_BR != null ? m_BR.position : Vector3.zero;

		IEnumerator itor = m_RequestRoomUnit.InitRooms(page, totle, roomList);
		// Stepping the enumerator by hand yields one frame per step inside this coroutine.
		while (itor.MoveNext())
		{
			yield return null;
		}

		
		int totalCount = totle;
		int curPageCount = m_RequestRoomUnit.RoomCount;
		// Ceiling division: 25 rooms at 6 per page gives 4 remainder 1, so 5 pages; 0 rooms gives
		// 0 pages, which is raised to 1 below.
		int totalPage = totalCount % curPageCount == 0 ? totalCount / curPageCount : totalCount / curPageCount + 1;
		if (totalPage == 0)
		{
			totalPage++;	
		}

		// The page index is shown one-based.
		m_Page.text = SystemTips.GetTipsContent("Lobby_Page",string.Empty, (page+1).ToString(), totalPage.ToString() );
    }
	
	private int m_PageCount = 2;
	private bool m_ListInit = false;
	private AmusementHall_RoomUnit m_RequestRoomUnit = null;
}

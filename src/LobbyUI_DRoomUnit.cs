/*
 * One page cell of an overlapped room grid. It builds a fixed number of room item slots once. When
 * selected or refreshed, it marks the room list as loading and asks the lobby controller to search
 * for this page. InitRooms or InitLanternRooms then write a page of normal or lantern room results
 * into the slots, clear the loading flag, hide unused slots and tell the parent grid the current
 * and total page. Hiding or destroying the cell cancels its search and empties all slots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.Lantern;

[RequireComponent(typeof(UISimpleGrid))]
public class LobbyUI_DRoomUnit : UIOverlappedCell
{
	//--------------------------------------------

	[SerializeField]
	GameObject		m_RoomPrefab		= null;

	[SerializeField]
	UISimpleGrid	m_SimpleGrid		= null;

	/// <summary>
	/// Slots per page. Awake raises values below 1 to 1, which also keeps the page count division
	/// further down from dividing by zero.
	/// </summary>
	[SerializeField]
	int				m_RoomCount			= 9;

	[SerializeField]
	Vector3			m_Shifting			= Vector3.zero;

	//--------------------------------------------

	int							mShowCount;

	/// <summary>
	/// Slot items in grid order, allocated once with m_RoomCount entries; a slot stays null when
	/// the prefab copy lacks a LobbyUI_DRoomItem.
	/// </summary>
	LobbyUI_DRoomItem[]			mRoomArr;

	LobbyUI_Ctrl				mLobbyControl;

	LobbyUI_DRoomList			mRoomList;

	//--------------------------------------------

	public int	RoomPage
	{
		get { return mCellIndex; }
	}

	public Vector3 TL
	{
		get;
		set;
	}

	public Vector3 BR
	{
		get;
		set;
	}

	//--------------------------------------------

	void Awake()
	{
		if (m_RoomCount < 1)
		{
			m_RoomCount = 1;
		}
	}

	void OnDestroy()
	{
		if(mLobbyControl != null)
		{
			mLobbyControl.DestorySearch(this);
		}
	}

	void CreateRooms()
	{
		if (mRoomArr != null)
		{
			for (int i = 0; i < mRoomArr.Length; ++i)
			{
				if (mRoomArr[i] != null)
				{
					GameObject.Destroy(mRoomArr[i].gameObject);
					mRoomArr[i] = null;
				}
			}
		}

		if (m_RoomPrefab != null)
		{
			if (mRoomArr == null)
			{
				mRoomArr = new LobbyUI_DRoomItem[m_RoomCount];
			}

			for (int i = 0; i < m_RoomCount; ++i)
			{
				GameObject go = (GameObject)GameObject.Instantiate(
					m_RoomPrefab, 
					m_RoomPrefab.transform.position, 
					m_RoomPrefab.transform.rotation);

				if (go != null)
				{
					LobbyUI_DRoomItem roomItem = go.GetComponent<LobbyUI_DRoomItem>();
					if (roomItem != null)
					{
						m_SimpleGrid.AddItemToGrid(go, m_Shifting);

						// Odd indices (second, fourth, ...) get the right-hand background, so
						// backgrounds alternate from slot to slot.
						if (i % 2 != 0)
						{
							roomItem.SetBackgroundToRight();
						}

						roomItem.SetControl(mLobbyControl);

						mRoomArr[i] = roomItem;
					}
					else
					{
						GameObject.Destroy(go);
					}
				}
			}
		}
	}

	void RequestInit()
	{
		if (mLobbyControl != null)
		{
			mLobbyControl.RequestSearch(this);
		}
	}

	//--------------------------------------------

	public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
	{
		mParentGrid = parent;
		// The cell index starts at 0 whatever nCellIndex is. OnCellShow or arriving results set it
		// later, and select and refresh only go ahead when the index they are given matches it.
		mCellIndex = 0;

		mLobbyControl = NGUITools.FindInParents<LobbyUI_Ctrl>(gameObject);
		mRoomList = NGUITools.FindInParents<LobbyUI_DRoomList>(gameObject);

		CreateRooms();
	}

	public override void OnCellSelect(int nCellIndex)
	{
		if (mCellIndex == nCellIndex)
		{
			if (mRoomList != null)
			{
				mRoomList.Loading = true;
			}

			RequestInit();
		}
		else
		{
			Debug.LogError("Overlapped cell select error!");
		}
	}

	public override void OnCellRefresh(int nCellIndex)
	{
		mShowCount = 0;

		for (int i = 0; i < m_RoomCount; ++i)
		{
			LobbyUI_DRoomItem roomItem = mRoomArr[i].GetComponent<LobbyUI_DRoomItem>();
			if (roomItem != null)
			{
				roomItem.ClearRoom();
			}

			mRoomArr[i].gameObject.SetActive(false);
		}

		if (mCellIndex == nCellIndex)
		{
			if (mRoomList != null)
			{
				mRoomList.Loading = true;
			}

			RequestInit();
		}
		else
		{
			Debug.LogError("Overlapped cell refresh error!");
		}
	}

	public override void OnCellShow(int nCellIndex)
	{
		mCellIndex = nCellIndex;

		if (mRoomList != null)
		{
			mRoomList.Loading = false;
		}

		// Only the first mShowCount slots, as filled by the last InitRooms or InitLanternRooms,
		// are shown; the rest stay hidden.
		for (int i = 0; i < mShowCount; ++i)
		{
			mRoomArr[i].gameObject.SetActive(true);
			mRoomArr[i].ShowRoom();
		}

		for (int i = mShowCount; i < m_RoomCount; ++i)
		{
			mRoomArr[i].gameObject.SetActive(false);
		}
	}

	public override void OnCellHide()
	{
		mCellIndex = 0;
		mShowCount = 0;

		if (mLobbyControl != null)
		{
			mLobbyControl.DestorySearch(this);
		}

		// Recycle rooms
		for (int i = 0; i < m_RoomCount; ++i)
		{
			LobbyUI_DRoomItem roomItem = mRoomArr[i].GetComponent<LobbyUI_DRoomItem>();
			if (roomItem != null)
			{
				roomItem.ClearRoom();
			}

			mRoomArr[i].gameObject.SetActive(false);
		}
	}

	//--------------------------------------------

	public IEnumerator InitRooms(int nCurPage, int nTotalCount, List<RoomBriefInfo> listRooms)
	{
		// The shown count is the smaller of the slot count and the result count, e.g. 12 results
		// on a 9-slot page show 9.
		mShowCount = m_RoomCount > listRooms.Count ? listRooms.Count : m_RoomCount;

		if (mRoomList != null)
		{
			mRoomList.Loading = false;
		}
		
		// Update rooms
		int nIndex = 0;

		while (nIndex < mShowCount)
		{
			mRoomArr[nIndex].gameObject.SetActive(true);

			LobbyUI_DRoomItem curRoom = mRoomArr[nIndex].GetComponent<LobbyUI_DRoomItem>();
			if (curRoom != null)
			{
				curRoom.BR = BR;
				curRoom.TL = TL;

				// TL and BR are copied in first. Each room's UpdateRoom iterator is then stepped
				// with one frame yield per step, so filling a page is spread across frames.
				IEnumerator itor = curRoom.UpdateRoom(listRooms[nIndex]);
				while (itor.MoveNext())
				{
					yield return null;
				}
			}

			++nIndex;
		}

		while (nIndex < m_RoomCount)
		{
			LobbyUI_DRoomItem curRoom = mRoomArr[nIndex].GetComponent<LobbyUI_DRoomItem>();
			if (curRoom != null)
			{
				curRoom.ClearRoom();
			}

			mRoomArr[nIndex].gameObject.SetActive(false);

			++nIndex;
		}

		mCellIndex = nCurPage;
		// Ceiling division: 19 rooms at 9 per page gives 18/9+1 = 3 pages. 0 rooms gives -1/9+1 =
		// 1 page, because integer division truncates toward zero.
		int nTotalPage = (nTotalCount - 1) / m_RoomCount + 1;

		// Sync cell
		if (mParentGrid != null)
		{
			mParentGrid.SyncCell(nCurPage, nTotalPage);
		}
	}

	public void InitLanternRooms(int curPage, int totalCount, List<LanternRoomBriefInfo> listRooms)
	{
		mShowCount = m_RoomCount > listRooms.Count ? listRooms.Count : m_RoomCount;

		if (mRoomList != null)
		{
			mRoomList.Loading = false;
		}

		// Update rooms
		int i = 0;

		for (; i < mShowCount; ++i)
		{
			mRoomArr[i].gameObject.SetActive(true);

			LobbyUI_DRoomItem curRoom = mRoomArr[i].GetComponent<LobbyUI_DRoomItem>();
			if (curRoom != null)
			{
				// Unlike InitRooms, this updates every lantern room within one frame and does not
				// pass TL or BR.
				curRoom.UpdateLanternRoom(listRooms[i]);
			}
		}

		for (; i < m_RoomCount; ++i)
		{
			LobbyUI_DRoomItem curRoom = mRoomArr[i].GetComponent<LobbyUI_DRoomItem>();
			if (curRoom != null)
			{
				curRoom.ClearRoom();
			}

			mRoomArr[i].gameObject.SetActive(false);
		}

		mCellIndex = curPage;
		int nTotalPage = (totalCount - 1) / m_RoomCount + 1;

		// Sync cell
		if (mParentGrid != null)
		{
			mParentGrid.SyncCell(curPage, nTotalPage);
		}
	}
}

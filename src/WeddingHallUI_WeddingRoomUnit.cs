/*
 * One page of the wedding hall's room list inside an overlapped grid, filled from a pool of room
 * items. Selecting or refreshing the cell sets the room list's loading flag and asks the
 * WeddingHallUI_Wedding ancestor to search for this unit. InitRooms then takes the page, the total
 * count and the rooms, fills up to m_RoomCount items and syncs the grid's page count. Items are
 * pooled in m_Rooms, and m_OccupyCount marks how many are in use, so RecycleOccupy must run before
 * HideAllRoom for every cached item to be hidden.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using UnityEngine;


public class WeddingHallUI_WeddingRoomUnit : UIOverlappedCell
{
    public int RoomPage { get { return mCellIndex; } }
    public int RoomCount{get { return m_RoomCount; }}

    [SerializeField]
    private int m_RoomCount = 6; //每页婚房显示个数
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;
    [SerializeField]
    private GameObject m_LeftRoomPrefab;
    [SerializeField]
    private GameObject m_RightRoomPrefab;

    private List<WeddingHallUI_WeddingRoomItem> m_Rooms = new List<WeddingHallUI_WeddingRoomItem>();    //Item的缓存
    private int m_ShowCount = 0;    //显示在UI界面的个数
    private int m_OccupyCount = 0;  //占用个数
    private WeddingHallUI_Wedding m_Wedding;    //查找信息
    private WeddingHallUI_WeddingRoomList m_RoomList;

    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The page starts at 0. OnCellShow and InitRooms set the real page.
        mCellIndex = 0;
        m_Wedding = NGUITools.FindInParents<WeddingHallUI_Wedding>(gameObject);
        m_RoomList = NGUITools.FindInParents<WeddingHallUI_WeddingRoomList>(this.gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Only this cell's own index starts a request. Any other index is logged as an error.
        if (mCellIndex == nCellIndex)
        {
            if (m_RoomList != null)
                m_RoomList.Loading = true;
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        m_ShowCount = 0;    //刷新
        if (mCellIndex == nCellIndex)
        {
            if (m_RoomList != null)
                m_RoomList.Loading = true;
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
        if (m_RoomList != null)
            m_RoomList.Loading = false;
    }

    public override void OnCellHide()
    {
        //缓存回收
        mCellIndex = 0;
        m_ShowCount = 0;
        if (m_Wedding != null)
            m_Wedding.DestorySearch(this);
        // Resetting the occupy count first makes HideAllRoom clear and hide every pooled room.
        RecycleOccupy();
        HideAllRoom();
    }

    public void InitRooms(int nCurPage, int nTotalCount, List<WeddingRoomBriefInfo> roomList)
    {
        if (m_RoomList != null)
            m_RoomList.Loading = false;
        RecycleOccupy();
        HideAllRoom();
        // Shows at most m_RoomCount rooms. Any extra rooms in roomList are ignored.
        m_ShowCount = m_RoomCount > roomList.Count ? roomList.Count : m_RoomCount;
		for(int i =0; i< m_ShowCount;i++)
        {
            // Even slots use the left prefab and odd slots the right one. Slot i always reuses
            // m_Rooms[i], so a pooled item keeps the prefab that matches its parity.
            WeddingHallUI_WeddingRoomItem room = OccupyRoom(i % 2 == 0 ? m_LeftRoomPrefab : m_RightRoomPrefab);
            if (room != null)
                room.UpdateRoom(roomList[i]);
        }
        mCellIndex = nCurPage;
        // Ceiling division: 13 rooms at 6 per page give 3 pages, and 12 give 2.
        int nPage = (nTotalCount % m_RoomCount == 0) ? (nTotalCount / m_RoomCount) : (nTotalCount / m_RoomCount + 1);
        if (mParentGrid != null)
            mParentGrid.SyncCell(nCurPage, nPage);
    }

    void Awake()
    {
        // Keeps the page size at least 1, so the page count division in InitRooms never divides by
        // zero.
        if (m_RoomCount < 1)
            m_RoomCount = 1;
    }

    void OnDestory()
    {
        if (m_Wedding != null)
            m_Wedding.DestorySearch(this);
    }

    /// <summary>
    /// 发送请求
    /// </summary>
    void RequestInit()
    {
        if (m_Wedding != null)
            m_Wedding.RequestSearch(this);
    }

    void HideAllRoom()
    {
        //如果从索引开始全部隐藏
        for (int i = m_OccupyCount; i < m_Rooms.Count; ++i)
        {
            m_Rooms[i].ClearRoom();
            m_Rooms[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 回收占用数量
    /// </summary>
    void RecycleOccupy()
    {
        m_OccupyCount = 0;
    }

    /// <summary>
    /// 占用房间
    /// </summary>
    WeddingHallUI_WeddingRoomItem OccupyRoom(GameObject m_RoomPrefab)
    {
        if (m_RoomPrefab == null)
        {
            Debug.LogError("prefab for wedding room can not be null");
            return null;
        }
        WeddingHallUI_WeddingRoomItem room = null;
        //有占用
        if (m_OccupyCount < m_Rooms.Count)
        {
            room = m_Rooms[m_OccupyCount];
            room.gameObject.SetActive(true);
            ++m_OccupyCount;
        }
        else
        {
            //没显示在界面,新增
            GameObject roomObj = GameObject.Instantiate(m_RoomPrefab, m_RoomPrefab.transform.position, m_RoomPrefab.transform.rotation) as GameObject;
            if (roomObj != null)
            {
                room = roomObj.GetComponent<WeddingHallUI_WeddingRoomItem>();
                // A prefab without WeddingHallUI_WeddingRoomItem is destroyed and null is
                // returned, without taking a slot.
                if (room != null)
                {
                    // A new room joins the grid and gets the search control as its button target
                    // before it is pooled.
                    m_SimpleGrid.AddItemToGrid(roomObj,m_Shifting);
                    room.SetButtonTarget(m_Wedding);
                    m_Rooms.Add(room);
                    ++m_OccupyCount;
                }
                else
                    UnityEngine.Object.Destroy(roomObj);
            }
        }
        return room;
    }
}

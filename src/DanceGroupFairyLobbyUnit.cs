using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// 请求列表的容器: one page of the team list; it asks for its page and keeps the rooms the
/// server sends for it.
/// </summary>
public class DanceGroupFairyLobbyUnit : MonoBehaviour
{
    public uint RoomPage = 0;
    public uint RoomCount = 6;

    public uint RoomNum { get; private set; }
    public List<FairyRoomBrief> RoomList { get; private set; }

    public void InitRoomList(uint curPage, uint roomNum, List<FairyRoomBrief> roomList)
    {
        RoomPage = curPage;
        RoomNum = roomNum;
        RoomList = roomList;
    }
}

using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using UnityEngine;

/// <summary>
/// Missing from the first commit and written from its callers: the wedding hall's room search.
/// A page of the room list asks here for its rooms; the request goes to the server with the page
/// and its room count, and the reply fills the page that asked, unless it was hidden meanwhile.
/// The room items' buttons send their clicks to this object.
/// </summary>
public class WeddingHallUI_Wedding : NetMonoBehaviour
{
    private WeddingHallUI_WeddingRoomUnit m_SearchUnit;

    void Awake()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestWeddingRoomListRes, OnRequestWeddingRoomListRes);
    }

    public void RequestSearch(WeddingHallUI_WeddingRoomUnit unit)
    {
        m_SearchUnit = unit;
        GameMsg_C2S_RequestWeddingRoomList msg = new GameMsg_C2S_RequestWeddingRoomList();
        msg.m_RequestPage = (ushort)unit.RoomPage;
        msg.m_nRequestCount = (ushort)unit.RoomCount;
        NetworkMgr.SendMsg(msg);
    }

    public void DestorySearch(WeddingHallUI_WeddingRoomUnit unit)
    {
        if (m_SearchUnit == unit)
        {
            m_SearchUnit = null;
        }
    }

    private void OnRequestWeddingRoomListRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestWeddingRoomListRes res = msg as GameMsg_S2C_RequestWeddingRoomListRes;
        if (res != null && m_SearchUnit != null)
        {
            m_SearchUnit.InitRooms(res.m_nCurPage, res.m_nTotalCount, res.m_RoomInfoList);
        }
    }
}

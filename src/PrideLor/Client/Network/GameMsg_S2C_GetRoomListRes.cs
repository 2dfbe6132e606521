/*
 * Reads one page of rooms: the current page, the total count, then a ushort count of the
 * RoomBriefInfo records that follow.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network
{
    /// <summary>
    /// One page of the lobby's room list.
    /// </summary>
    public class GameMsg_S2C_GetRoomListRes : GameMsgBase
    {
        public ushort m_nCurPage;
        public ushort m_nTotalCount;
        public List<RoomBriefInfo> m_RoomInfoList = new List<RoomBriefInfo>();

        public GameMsg_S2C_GetRoomListRes()
            : base(GameMsgType.MSG_S2C_GetRoomListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The total and the per-message count are separate reads, and only the third ushort
            // drives the loop, so a message with a total of 57 may still hold, say, 10 rooms.
            m_nCurPage = DataIn.GetUShort();
            m_nTotalCount = DataIn.GetUShort();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                RoomBriefInfo info = new RoomBriefInfo();
                info.DoDecode(DataIn);
                m_RoomInfoList.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRoomListRes();
        }
    }
}

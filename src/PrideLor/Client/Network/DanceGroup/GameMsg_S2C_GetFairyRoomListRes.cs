/*
 * Room list reply: the current page and a room number as uints, then a ushort-counted list of
 * rooms. Each FairyRoomBrief reads its own nested player list, so room and player data interleave
 * in the buffer.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    public class GameMsg_S2C_GetFairyRoomListRes : GameMsgBase
    {
        public uint m_nCurPage;
        public uint m_nRoomNum;
        public List<FairyRoomBrief> m_RoomInfoList;
        
        public GameMsg_S2C_GetFairyRoomListRes()
            : base(GameMsgType.MSG_S2C_GetFairyLandRoomListResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            this.m_nCurPage = DataIn.GetUInt();
            this.m_nRoomNum = DataIn.GetUInt();

            // The number of entries in this reply, read separately from m_nRoomNum.
            ushort nRoomInfoNum = DataIn.GetUShort();
            // A new list on each decode; zero rooms gives an empty list.
            this.m_RoomInfoList = new List<FairyRoomBrief>();
            for (int i = 0; i < nRoomInfoNum; i++)
            {
                FairyRoomBrief room = new FairyRoomBrief();
                room.doDecode(DataIn);
                this.m_RoomInfoList.Add(room);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFairyRoomListRes();
        }
    }
}

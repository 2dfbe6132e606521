using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Wedding
{
    public class WeddingHallTests
    {
        private static NetWriteBuffer RoomPage(ushort page)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(page);
            body.PutUShort(0);
            body.PutUShort(0);
            return body;
        }

        // A page of the hall asks for its rooms; the server's reply goes to the page that asked,
        // and a page hidden meanwhile takes no reply.
        [Fact]
        public void RoomListReplyFillsOnlyThePageStillAsking()
        {
            GameObject hall = new GameObject("WeddingHall");
            WeddingHallUI_Wedding wedding = hall.AddComponent<WeddingHallUI_Wedding>();
            WeddingHallUI_WeddingRoomUnit unit = hall.AddComponent<WeddingHallUI_WeddingRoomUnit>();
            try
            {
                wedding.RequestSearch(unit);
                LogicNet.Deliver(GameMsgType.MSG_S2C_RequestWeddingRoomListRes, RoomPage(2));
                Assert.Equal(2, unit.RoomPage);
                wedding.DestorySearch(unit);
                LogicNet.Deliver(GameMsgType.MSG_S2C_RequestWeddingRoomListRes, RoomPage(3));
                Assert.Equal(2, unit.RoomPage);
            }
            finally
            {
                Object.DestroyImmediate(hall);
            }
        }
    }
}

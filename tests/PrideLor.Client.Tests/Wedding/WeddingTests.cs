using System.Collections.Generic;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Wedding
{
    public class WeddingTests
    {
        // A dress in the wedding cart offers first the first maturity it has a price for, and
        // knows when no price follows a given one.
        [Fact]
        public void CartRowStartsAtTheFirstPricedMaturity()
        {
            WeddingCartInfo row = new WeddingCartInfo { m_nCost = new List<int> { 0, 0, 5, 0 } };
            Assert.Equal(2, row.GetDefaultCostIndex);
            Assert.False(row.NextIsAllEmpty(1));
            Assert.True(row.NextIsAllEmpty(3));
            Assert.Equal(0, new WeddingCartInfo().GetDefaultCostIndex);
        }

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

        // A friend's wedding notice becomes a message box entry that calls the wedding reminder.
        [Fact]
        public void FriendWeddingNoticeGoesToTheMessageBox()
        {
            NetMsgObserver observer = new NetMsgObserver();
            WeddingRoomLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            int before = MsgBoxData.NewCountAll;
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutString("Ann");
            body.PutString("Bob");
            body.PutInt(2);
            LogicNet.Deliver(GameMsgType.MSG_S2C_BlessingNotify, body);
            observer.Disable();
            Assert.Equal(before + 1, MsgBoxData.NewCountAll);
            MsgBoxData.ClearMsgBoxCache();
        }
    }
}

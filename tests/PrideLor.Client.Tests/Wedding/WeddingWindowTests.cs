/*
 * Captures the messages the client sends through a Loopback while the wedding hall and red
 * envelope windows are driven by taps and server replies. The hall test fills the room list with
 * one room that has a password and one that does not, then checks each row's enter request. The
 * red envelope test tries three amounts and expects only the last one to be sent. The static pair
 * ID is set before that test and reset after it.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Wedding
{
    public class WeddingWindowTests : PlaceholderWindowTestBase
    {
        /// <summary>
        /// Writes one room in read order: ID, a name of "Room" plus the ID, a password flag, a
        /// byte, eight zero bytes, then two role ID and name pairs.
        /// </summary>
        private static void Room(NetWriteBuffer body, uint id, bool hasPwd)
        {
            body.PutUInt(id);
            body.PutString("Room" + id);
            body.PutBool(hasPwd);
            body.PutByte(1);
            LogicNet.Zeros(8)(body);
            body.PutUInt(2001);
            body.PutString("Adam");
            body.PutUInt(2002);
            body.PutString("Eve");
        }

        // A row of the hall's list asks to enter its room: one with a password asks for it first.
        [Fact]
        public void WeddingHallAsksTheRoomPasswordOnlyWhereThereIsOne()
        {
            using (Loopback wire = new Loopback())
            {
                // Showing the hall sends the room list and record list requests, which are taken
                // off the wire before the reply arrives.
                UIMgr.ShowUISync(UIFlag.ui_weddinghall, UIFlag.ui_mishu, null, UIFlag.ui_mishu);
                UIWnd hall = UIMgr.GetUIWnd(UIFlag.ui_weddinghall);
                wire.Next(GameMsgType.MSG_C2S_RequestWeddingRoomList);
                wire.Next(GameMsgType.MSG_C2S_GetWeddingRecordList);
                // Three ushort header values come before the two rooms.
                NetWriteBuffer page = LogicNet.Body(b => b.PutUShort(0), b => b.PutUShort(2), b => b.PutUShort(2));
                Room(page, 11, true);
                Room(page, 12, false);
                LogicNet.Deliver(GameMsgType.MSG_S2C_RequestWeddingRoomListRes, page);
                WeddingHallUI_WeddingRoomItem[] rows = hall.GetComponentsInChildren<WeddingHallUI_WeddingRoomItem>();
                Assert.Equal(2, rows.Length);

                rows[0].SendMessage("OnClick");
                Assert.True(hall.transform.Find("m_PwdPanel").gameObject.activeSelf);
                // The typed password follows the room ID in the enter request as a length-prefixed
                // string.
                TestWindows.Part<UIInput>(hall, "m_InputPwd").text = "1314";
                hall.gameObject.SendMessage("OnClickPwdConfirmBtn");
                NetReadBuffer enter = wire.Next(GameMsgType.MSG_C2S_RequestEnterWeddingRoom);
                Assert.Equal(11u, enter.GetUInt());
                Assert.Equal("1314", enter.GetPerfixString());

                // The open room sends its request at once, with an empty password string.
                rows[1].SendMessage("OnClick");
                enter = wire.Next(GameMsgType.MSG_C2S_RequestEnterWeddingRoom);
                Assert.Equal(12u, enter.GetUInt());
                Assert.Equal(string.Empty, enter.GetPerfixString());
            }
        }

        // Only a whole amount above zero goes to the couple; the window goes when it is taken.
        [Fact]
        public void RedEnvelopeRefusesABadAmountAndSendsAGoodOneToThePair()
        {
            MyWeddingRoomData.m_PairID = 77;
            using (Loopback wire = new Loopback())
            {
                UIMgr.ShowUISync(UIFlag.ui_sendredenvelope, MyWeddingRoomData.m_PairID);
                UIWnd wnd = UIMgr.GetUIWnd(UIFlag.ui_sendredenvelope);
                foreach (string amount in new string[] { "abc", "0", "520" })
                {
                    // "abc" is not a whole number and "0" is not above zero, so each shows a tip
                    // box, two in all, and only "520" is sent after the pair ID 77.
                    TestWindows.Part<UIInput>(wnd, "m_InputValue").text = amount;
                    wnd.gameObject.SendMessage("OnClickSend");
                }
                NetReadBuffer sent = wire.Next(GameMsgType.MSG_C2S_MoneyBlessingPair);
                Assert.Equal(77u, sent.GetUInt());
                Assert.Equal(520u, sent.GetUInt());
                Assert.Equal(2, TestWindows.Boxes.Count);
                // An empty success reply closes the window.
                LogicNet.Deliver(GameMsgType.MSG_S2C_MoneyBlessingPairSuc, new NetWriteBuffer());
                Assert.False(UIMgr.IsUIShowing(UIFlag.ui_sendredenvelope));
            }
            MyWeddingRoomData.m_PairID = 0;
        }
    }
}

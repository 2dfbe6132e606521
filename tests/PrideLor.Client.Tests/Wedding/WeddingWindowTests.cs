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
        private static GameObject Room(uint id, bool hasPwd)
        {
            GameObject go = new GameObject("Room" + id);
            WeddingRoomBriefInfo info = new WeddingRoomBriefInfo() { m_nRoomID = id, m_bHasPwd = hasPwd };
            go.AddComponent<WeddingHallUI_WeddingRoomItem>().UpdateRoom(info);
            return go;
        }

        // A room with a password asks for it before entering; one without enters at once.
        [Fact]
        public void WeddingHallAsksTheRoomPasswordOnlyWhereThereIsOne()
        {
            GameObject locked = Room(11, true);
            GameObject open = Room(12, false);
            using (Loopback wire = new Loopback())
            {
                UIMgr.ShowUISync(UIFlag.ui_weddinghall, UIFlag.ui_mishu, null, UIFlag.ui_mishu);
                UIWnd hall = UIMgr.GetUIWnd(UIFlag.ui_weddinghall);
                wire.Next(GameMsgType.MSG_C2S_RequestWeddingRoomList);
                wire.Next(GameMsgType.MSG_C2S_GetWeddingRecordList);

                hall.gameObject.SendMessage("OnClickRoom", locked);
                Assert.True(hall.transform.Find("m_PwdPanel").gameObject.activeSelf);
                TestWindows.Part<UIInput>(hall, "m_InputPwd").text = "1314";
                hall.gameObject.SendMessage("OnClickPwdConfirmBtn");
                NetReadBuffer enter = wire.Next(GameMsgType.MSG_C2S_RequestEnterWeddingRoom);
                Assert.Equal(11u, enter.GetUInt());
                Assert.Equal("1314", enter.GetPerfixString());

                hall.gameObject.SendMessage("OnClickRoom", open);
                enter = wire.Next(GameMsgType.MSG_C2S_RequestEnterWeddingRoom);
                Assert.Equal(12u, enter.GetUInt());
                Assert.Equal(string.Empty, enter.GetPerfixString());
            }
            UnityEngine.Object.DestroyImmediate(locked);
            UnityEngine.Object.DestroyImmediate(open);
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
                    TestWindows.Part<UIInput>(wnd, "m_InputValue").text = amount;
                    wnd.gameObject.SendMessage("OnClickSend");
                }
                NetReadBuffer sent = wire.Next(GameMsgType.MSG_C2S_MoneyBlessingPair);
                Assert.Equal(77u, sent.GetUInt());
                Assert.Equal(520u, sent.GetUInt());
                Assert.Equal(2, TestWindows.Boxes.Count);
                LogicNet.Deliver(GameMsgType.MSG_S2C_MoneyBlessingPairSuc, new NetWriteBuffer());
                Assert.False(UIMgr.IsUIShowing(UIFlag.ui_sendredenvelope));
            }
            MyWeddingRoomData.m_PairID = 0;
        }
    }
}

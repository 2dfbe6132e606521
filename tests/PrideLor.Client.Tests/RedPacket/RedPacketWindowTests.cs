/*
 * Drives the chat window's red packet grab control against a loopback wire. The red packet logic
 * is registered on its own observer, then a config and a sync are delivered. Each tap's grab
 * request is read back from the wire and checked for the synced packet id. The observer, the red
 * packet data and the message box cache are process-wide, so the finally block undoes all three
 * even when an assert fails.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Logic.RedPacket;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.RedPacket
{
    public class RedPacketWindowTests : PlaceholderWindowTestBase
    {
        // On the chat window, a red packet's sync shows the grab button; its tap grabs the packet
        // and, once the grab's effect has played, shows the result; with no packet left the tap
        // opens the red packet window.
        [Fact]
        public void TheChatWindowsGrabButtonGrabsAPacketAndOpensTheRedPacketWindow()
        {
            NetMsgObserver observer = new NetMsgObserver();
            // The observer is enabled after the logic's handlers are registered on it, and it is
            // disabled again in the finally block.
            RedPacketLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            try
            {
                using (Loopback wire = new Loopback())
                {
                    UIWnd chat = TestWindows.Show<ChatUI_Ctrl>(UIFlag.ui_chat, new ChatWndParam());
                    Engine.Tick(0.03f);
                    // The config body starts with a bool and two ushorts. Then, for each of types
                    // 1 to 5, it holds an int type, a bool and a ushort. Last, Zeros(8) is applied
                    // to the same buffer.
                    NetWriteBuffer config = LogicNet.Body(b => b.PutBool(true), b => b.PutUShort(0), b => b.PutUShort(0));
                    for (int type = 1; type <= 5; type++)
                    {
                        config.PutInt(type);
                        config.PutBool(true);
                        config.PutUShort(0);
                    }
                    LogicNet.Zeros(8)(config);
                    LogicNet.Deliver(GameMsgType.MSG_S2C_RedPacketConfig, config);
                    // The sync carries packet id 77, which the next grab request must echo.
                    LogicNet.Deliver(GameMsgType.MSG_S2C_RedPacketSyn, LogicNet.Body(b => b.PutUInt(77)));
                    GameObject grab = TestWindows.Part(chat, "RedPacket_GrabCtrl");
                    Assert.True(grab.transform.Find("m_RedPacketBtn").gameObject.activeSelf);

                    grab.SendMessage("OnClickRedPacketBtn");
                    Assert.Equal(77u, wire.Next(GameMsgType.MSG_C2S_GrabRedPacket).GetUInt());
                    LogicNet.Deliver(GameMsgType.MSG_S2C_GrabRedPacket, LogicNet.Body(b => b.PutInt(1), b => b.PutInt(0), b => b.PutUInt(50),
                        b => b.PutUInt(2001), b => b.PutString("Anna"), b => b.PutUShort(0)));
                    // Forty ticks of 0.033 s give about 1.32 s of frame time for the grab's effect
                    // to play before the result nodes are checked.
                    for (int i = 0; i < 40; i++)
                    {
                        Engine.Tick(0.033f);
                    }
                    Assert.True(grab.transform.Find("m_Node").gameObject.activeSelf);
                    Assert.True(grab.transform.Find("m_SuccessShow").gameObject.activeSelf);

                    grab.SendMessage("OnClickClose");
                    // Hidden while a grab's effect plays, the button takes taps again when shown.
                    LogicNet.Deliver(GameMsgType.MSG_S2C_RedPacketSyn, LogicNet.Body(b => b.PutUInt(78)));
                    grab.SendMessage("OnClickRedPacketBtn");
                    Assert.Equal(78u, wire.Next(GameMsgType.MSG_C2S_GrabRedPacket).GetUInt());
                    LogicNet.Deliver(GameMsgType.MSG_S2C_GrabRedPacket, LogicNet.Body(b => b.PutInt(1), b => b.PutInt(0), b => b.PutUInt(50),
                        b => b.PutUInt(2001), b => b.PutString("Anna"), b => b.PutUShort(0)));
                    // Turning the control off and on shows it afresh. With 78 already grabbed, the
                    // tap that follows has no packet to grab and opens ui_redpacket instead.
                    grab.SetActive(false);
                    grab.SetActive(true);
                    grab.SendMessage("OnClickRedPacketBtn");
                    Assert.True(UIMgr.IsUIShowing(UIFlag.ui_redpacket));
                }
            }
            finally
            {
                observer.Disable();
                RedPacketData.ClearData();
                // Another player's packet grabbed puts a line in the message box.
                MsgBoxData.ClearMsgBoxCache();
            }
        }
    }
}

/*
 * Opens the red packet window with only the spending total seeded and picks entry 4 from the type
 * drop-down. It asks for that type's server-wide list and shows the delivered reply. It then taps
 * send twice: above the level reached the packet is refused with a tip, and at 100 coins it is
 * sent.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.RedPacket;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.RedPacket
{
    public class RedPacket_TypeMgrTests : PlaceholderWindowTestBase
    {
        // The red packet window's send form: a type chosen from the type list shows its panel,
        // the server-wide list is asked for that type and shown, and a packet of that type is
        // refused above the blessing level reached, then sent.
        [Fact]
        public void TheSendFormListsTheServerWideMessagesAndSendsAPacketOfTheChosenType()
        {
            RedPacketData.s_AggreConsump = 500;
            try
            {
                using (WindowServer server = new WindowServer())
                {
                    UIWnd wnd = TestWindows.Show<RedPacket_Ctrl>(UIFlag.ui_redpacket, null);
                    Engine.Tick(0.03f);
                    GameObject form = TestWindows.Part(wnd, "RedPacket_TypeMgr");
                    // The drop-down tap opens panel 0's m_CheckPanel, where the type entries sit.
                    // Entry 4 then shows panel 4, whose inputs the rest of the test fills.
                    form.SendMessage("OnClickDropDown");
                    Assert.True(TestWindows.Part(wnd, "RedPacket_TypeMgr/m_DropDownPanel[0]/m_CheckPanel").activeSelf);
                    TestWindows.Part(wnd, "RedPacket_TypeMgr/m_DropDownPanel[0]/m_SelectList[4]").SendMessage("OnClickType");
                    Assert.True(TestWindows.Part(wnd, "RedPacket_TypeMgr/m_DropDownPanel[4]/m_ShowPanel").activeSelf);

                    form.SendMessage("OnClickAllServiceBtn");
                    // The list request carries the type as an int, while the send message carries
                    // it as a byte.
                    Assert.Equal((int)RedPacketType.BlessingLucky, server.Next(GameMsgType.MSG_C2S_FullServiceRedPacket).GetInt());
                    // The reply is a ushort 1 followed by a name, a message and an int. An item
                    // for it must then appear under the window.
                    LogicNet.Deliver(GameMsgType.MSG_S2C_FullServiceRedPacket, LogicNet.Body(b => b.PutUShort(1), b => b.PutString("Anna"),
                        b => b.PutString("Luck"), b => b.PutInt(3)));
                    Assert.NotNull(wnd.GetComponentInChildren<RedPacket_AllServiceMsgItem>());

                    TestWindows.Part<UIInput>(wnd, "RedPacket_TypeMgr/m_DropDownPanel[4]/m_Coin").text = "600";
                    // The people count stays 0 for both taps, and the second tap still sends. Only
                    // the type and the coins of the sent message are checked.
                    TestWindows.Part<UIInput>(wnd, "RedPacket_TypeMgr/m_DropDownPanel[4]/m_People").text = "0";
                    TestWindows.Part<UIInput>(wnd, "RedPacket_TypeMgr/m_DropDownPanel[4]/m_CmdMsg").text = "Luck";
                    form.SendMessage("OnClickSendPacket");
                    Assert.Equal("RedPacket_LevelCont", server.Tip());
                    TestWindows.Part<UIInput>(wnd, "RedPacket_TypeMgr/m_DropDownPanel[4]/m_Coin").text = "100";
                    form.SendMessage("OnClickSendPacket");
                    NetReadBuffer sent = server.Next(GameMsgType.MSG_C2S_SendRedPacket);
                    Assert.Equal((byte)RedPacketType.BlessingLucky, sent.GetByte());
                    Assert.Equal(100u, sent.GetUInt());
                }
            }
            finally
            {
                RedPacketData.ClearData();
            }
        }
    }
}

/*
 * Seeds the static red packet data for HeroicLucky by hand: one tier, two blessing levels and a
 * spending total. It also sets up a main player with points. It then opens the red packet window
 * against a window server and drives the send form by SendMessage taps, reading each refusal's tip
 * and the sent message from the server. The finally block clears the main player, destroys its
 * object and clears the red packet data.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.RedPacket;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.RedPacket;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.RedPacket
{
    public class RedPacket_LevelListTests : PlaceholderWindowTestBase
    {
        // A chosen type's tiers give the send form its coin limits (the first tier's coins and
        // people range): a packet below the tier's coins is refused, then one with too few people,
        // and one in range is sent; the progress marker stands where the spending lies between
        // the blessing levels.
        [Fact]
        public void TheSendFormTakesItsCoinLimitsFromTheTypesTiers()
        {
            // The one tier is 100 coins at rate 1 for 2 to 10 people, and the form's coin input
            // starts at these 100 coins.
            RedPacketData.s_ConfigDict[RedPacketType.HeroicLucky] = new RedPacketConfigInfo
            {
                m_ConfigList = new List<RedPacketConfig> { new RedPacketConfig { m_MBCoin = 100, m_ExchangeRate = 1f, m_MinNum = 2, m_MaxNum = 10 } },
            };
            // With spending 500 lying between the levels 100 and 900, the progress marker's local
            // x is expected to be 100.
            RedPacketData.s_BlessingProgress[RedPacketType.HeroicLucky] = new List<uint> { 100, 900 };
            RedPacketData.s_AggreConsump = 500;
            PlayerBase player = new GameObject("main").AddComponent<PlayerBase>();
            player.RoleAttr = new PlayerAttr { Pt = 1000 };
            CommonLogicData.MainPlayer = player;
            try
            {
                using (WindowServer server = new WindowServer())
                {
                    UIWnd wnd = TestWindows.Show<RedPacket_Ctrl>(UIFlag.ui_redpacket, null);
                    Engine.Tick(0.03f);
                    GameObject form = TestWindows.Part(wnd, "RedPacket_TypeMgr");
                    TestWindows.Part(wnd, "RedPacket_TypeMgr/m_DropDownPanel[0]/m_SelectList[1]").SendMessage("OnClickType");
                    UIInput coin = TestWindows.Part<UIInput>(wnd, "RedPacket_TypeMgr/m_DropDownPanel[1]/m_Coin");
                    Assert.Equal("100", coin.text);
                    Assert.Equal(100f, TestWindows.Part(wnd, "RedPacket_TypeMgr/m_ProgressTrans").transform.localPosition.x);

                    // Here both the coins (50, below 100) and the people (1, below 2) are out of
                    // range. The tip given is the coin one, so the coins are checked before the
                    // people.
                    coin.text = "50";
                    TestWindows.Part<UIInput>(wnd, "RedPacket_TypeMgr/m_DropDownPanel[1]/m_People").text = "1";
                    TestWindows.Part<UIInput>(wnd, "RedPacket_TypeMgr/m_DropDownPanel[1]/m_CmdMsg").text = "Luck";
                    form.SendMessage("OnClickSendPacket");
                    Assert.Equal("RedPacket_CoinTooLittle", server.Tip());
                    coin.text = "100";
                    form.SendMessage("OnClickSendPacket");
                    Assert.Equal("RedPacket_TooLittlePeople", server.Tip());
                    // 5 lies within 2 to 10, so this tap sends.
                    TestWindows.Part<UIInput>(wnd, "RedPacket_TypeMgr/m_DropDownPanel[1]/m_People").text = "5";
                    form.SendMessage("OnClickSendPacket");
                    // The send body reads as a type byte, then the coins, then the people count,
                    // in that order.
                    NetReadBuffer sent = server.Next(GameMsgType.MSG_C2S_SendRedPacket);
                    Assert.Equal((byte)RedPacketType.HeroicLucky, sent.GetByte());
                    Assert.Equal(100u, sent.GetUInt());
                    Assert.Equal(5u, sent.GetUInt());
                }
            }
            finally
            {
                CommonLogicData.MainPlayer = null;
                Object.DestroyImmediate(player.gameObject);
                RedPacketData.ClearData();
            }
        }
    }
}

/*
 * Drives the cat treasure window. The info reply comes before the window opens, and a paid shake's
 * reply shows the reward window and turns the shake button off. With the count at 5/5, tapping
 * shake again sends nothing, while the free shake sends a request.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.CatTreasure;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.CatTreasure
{
    public class CatTreasureWindowTests : WindowTestBase
    {
        [Fact]
        public void APaidShakeLeavesTheFreeOneAndWithNoShakesLeftOnlyTheFreeShakeIsAskedFor()
        {
            CatTreasureData.TreasureType = CatTreasureType.MoneyTreasure;
            // The info reply, with the rules text "Shake the cat", is queued before the window is
            // shown, and the window shows it on opening.
            Reply(GameMsgType.MSG_S2C_GetCatTreasureInfoSuc, b => b.PutString("Shake the cat"), b => b.PutUShort(4), b => b.PutUShort(5),
                b => b.PutBool(true), b => b.PutUShort(1), b => b.PutString("Lucky"), b => b.PutByte(1), b => b.PutUInt(800), b => b.PutByte(8),
                b => b.PutUShort(0));
            // The window is shown synchronously over ui_world, then one frame lets it fill its
            // labels.
            UIMgr.ShowUISync(UIFlag.ui_cattreasure, UIFlag.ui_world, UIFlag.ui_world);
            Frame();
            Assert.Equal("Shake the cat", Part<UILabel>(UIFlag.ui_cattreasure, "m_RulesLabel").text);
            Tap(UIFlag.ui_cattreasure, "", "OnClickShake");
            // A paid shake request carries 1 as its first byte.
            Assert.Equal(1, Request(GameMsgType.MSG_C2S_RequestTreasureTimes).GetByte());
            Reply(GameMsgType.MSG_S2C_RequestTreasureTimesSuc, b => b.PutByte(1), b => b.PutByte(0), b => b.PutUShort(5), b => b.PutUShort(1),
                b => b.PutByte(1), b => b.PutUInt(50), b => b.PutByte(1), b => b.PutUShort(0), b => b.PutInt(0), b => b.PutInt(0));
            // The shake reply opens the reward window, sets the times label to "5/5" and disables
            // the shake button.
            Assert.True(UIMgr.IsUIShowing(UIFlag.ui_reward));
            Assert.Equal("5/5", Part<UILabel>(UIFlag.ui_cattreasure, "m_TimesLabel").text);
            Assert.False(Part<UIImageButton>(UIFlag.ui_cattreasure, "m_BtnShake").isEnabled);

            // The second paid tap adds no request, so the next request read is the free shake's,
            // with the money type and 3.
            Tap(UIFlag.ui_cattreasure, "", "OnClickShake");
            Tap(UIFlag.ui_cattreasure, "", "OnClickFreeShake");
            NetReadBuffer request = Request(GameMsgType.MSG_C2S_RequestTreasureTimes);
            Assert.Equal((byte)CatTreasureType.MoneyTreasure, request.GetByte());
            Assert.Equal(3, request.GetByte());
        }
    }
}

/*
 * Opens the month card window and follows a card from not opened, to running, to today's reward
 * taken. CardReply stands in for the server's card state each time.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.MonthCard
{
    public class MonthCardWindowTests : WindowTestBase
    {
        /// <summary>
        /// Only the state byte, the gift byte and the rule text vary. The first int of the last
        /// two, 300, is what the price label shows.
        /// </summary>
        private static void CardReply(byte state, byte gift, string rule)
        {
            Reply(GameMsgType.MSG_S2C_RequestMonthCardRes, b => b.PutByte(state), b => b.PutInt(0), b => b.PutInt(86400),
                b => b.PutByte(gift), b => b.PutUShort(0), b => b.PutInt(0), b => b.PutInt(0), b => b.PutString(rule),
                b => b.PutInt(300), b => b.PutInt(50));
        }

        [Fact]
        public void TheDailyRewardIsAskedForOnlyWhileTheCardRunsAndTodaysIsNotTaken()
        {
            UIMgr.ShowUISync(UIFlag.ui_monthcard, null, UIFlag.ui_world);
            Frame();
            Request(GameMsgType.MSG_C2S_RequestMonthCard);
            CardReply(0, 0, "30 days of rewards");
            Assert.Equal("30 days of rewards", Part<UILabel>(UIFlag.ui_monthcard, "m_RuleLabel").text);
            Assert.Equal("300", Part<UILabel>(UIFlag.ui_monthcard, "m_PriceLabel").text);
            // With state 0 the reward button is disabled and tapping it sends nothing, so the next
            // request read is the open request.
            Assert.False(Part<UIImageButton>(UIFlag.ui_monthcard, "m_BtnGetReward").isEnabled);
            Tap(UIFlag.ui_monthcard, "", "OnClickGetReward");
            Tap(UIFlag.ui_monthcard, "", "OnClickOpen");
            Request(GameMsgType.MSG_C2S_DredgeMonthCard);

            // State 1 with gift 0 turns the reward button on.
            CardReply(1, 0, "30 days of rewards");
            Assert.True(Part<UIImageButton>(UIFlag.ui_monthcard, "m_BtnGetReward").isEnabled);
            Tap(UIFlag.ui_monthcard, "", "OnClickGetReward");
            Request(GameMsgType.MSG_C2S_GetMonthCardRewards);
            // The success reply with 1 marks today's gift as taken and disables the button again.
            Reply(GameMsgType.MSG_S2C_GetMonthCardRewardsSuc, b => b.PutByte(1));
            Assert.False(Part<UIImageButton>(UIFlag.ui_monthcard, "m_BtnGetReward").isEnabled);
        }
    }
}

/*
 * Delivers a GetMonthCardRewardsSuc body through MonthCardLogic and checks that its byte lands in
 * MonthCardData.m_GetGift. The static field is reset to 0 afterwards so other tests start with no
 * gift taken.
 */
using PrideLor.Client.Logic.MonthCard;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.MonthCard
{
    public class MonthCardTests
    {
        [Fact]
        public void MonthCardRewardsTakenMarksTheGift()
        {
            NetMsgObserver observer = new NetMsgObserver();
            MonthCardLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutByte(1);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetMonthCardRewardsSuc, body);
            observer.Disable();
            Assert.Equal(1, MonthCardData.m_GetGift);
            MonthCardData.m_GetGift = 0;
        }
    }
}

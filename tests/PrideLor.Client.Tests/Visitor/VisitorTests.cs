/*
 * Delivers the tourist reward reply twice, first with result 3 and then with result 0, checking
 * the stored result each time and that money is stored only for result 0. The observer is disabled
 * and the data cleared at the end.
 */
using PrideLor.Client.Logic.Visitor;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Visitor
{
    public class VisitorTests
    {
        [Fact]
        public void TouristRewardIsKeptOnlyWhenTheClaimSucceeds()
        {
            NetMsgObserver observer = new NetMsgObserver();
            VisitorLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            foreach (byte result in new byte[] { 3, 0 })
            {
                NetWriteBuffer body = new NetWriteBuffer();
                body.PutByte(result);
                body.PutUShort(0);
                // The amount is 50 plus the result, so the failed reply carries 53; money must
                // read 0 after it and exactly 50 after the successful one.
                body.PutInt(50 + result);
                body.PutInt(7);
                LogicNet.Deliver(GameMsgType.MSG_S2C_GetTouristRewardSuc, body);
                Assert.Equal(result, VisitorRewardData.ResultType);
                Assert.Equal(result == 0 ? 50 : 0, VisitorRewardData.Money);
            }
            observer.Disable();
            VisitorRewardData.ClearVisitorData();
        }
    }
}

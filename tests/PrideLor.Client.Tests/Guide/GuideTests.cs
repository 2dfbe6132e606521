/*
 * Checks that a guide step reply, read by the guide logic on its own observer, sets NewGuideData:
 * step 3, parameter 5, and the step marked complete. The other values written into the body are
 * not checked.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Guide
{
    public class GuideTests
    {
        [Fact]
        public void GuideStepReplyFillsTheGuideData()
        {
            NetMsgObserver observer = new NetMsgObserver();
            NewGudieLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutBool(true);
            body.PutByte(3);
            body.PutUShort(2);
            body.PutUInt(5);
            body.PutUInt(7);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GuideStepRes, body);
            observer.Disable();
            Assert.Equal((NewGuideStep)3, NewGuideData.m_NewGuideStep);
            Assert.Equal(5u, NewGuideData.m_NewGuideParam);
            Assert.True(NewGuideData.m_GuideStepComplete);
        }
    }
}

/*
 * Checks StarMentorData's refresh counter through StarMentorLogic's handlers. Two success results
 * are delivered while the observer is enabled, which raises the counter to 2. An empty reset
 * message then brings it back to 0. Each result body is a new buffer that holds only the result
 * code written as an int.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.StarMentor;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.StarMentor
{
    public class StarMentorTests
    {
        [Fact]
        public void SuccessfulRefreshesAreCountedUntilTheServerResets()
        {
            NetMsgObserver observer = new NetMsgObserver();
            new StarMentorLogic(observer).RegistNetMessage();
            observer.Enable();
            for (int i = 0; i < 2; i++)
            {
                NetWriteBuffer body = new NetWriteBuffer();
                body.PutInt((int)StarMentorResult.Success);
                LogicNet.Deliver(GameMsgType.MSG_S2C_RefreshMentorResult, body);
            }
            Assert.Equal(2, StarMentorData.RefreshCount);
            LogicNet.Deliver(GameMsgType.MSG_S2C_MentorRefreshReset, new NetWriteBuffer());
            observer.Disable();
            Assert.Equal(0, StarMentorData.RefreshCount);
        }
    }
}

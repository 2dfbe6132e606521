/*
 * Checks that the activeness data reply, passed through the activeness logic's handlers, fills the
 * static ActivenessData. The logic is registered on its own observer, which is enabled for just
 * the one delivery; the static values are cleared after the checks so later tests do not see them.
 */
using PrideLor.Client.Logic.Activeness;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Activeness
{
    public class ActivenessTests
    {
        [Fact]
        public void ActivenessDataReplyStoresTheActiveness()
        {
            NetMsgObserver observer = new NetMsgObserver();
            ActivenessLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            // Only the first ushort and the int are checked: 30 must land in DayActiveness and 120
            // in WeekActiveness, while the two zero ushorts are written and left unchecked.
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUShort(30);
            body.PutUShort(0);
            body.PutInt(120);
            body.PutUShort(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetActivenessDataRes, body);
            observer.Disable();
            Assert.Equal(30, ActivenessData.DayActiveness);
            Assert.Equal(120, ActivenessData.WeekActiveness);
            ActivenessData.ClearActivenessCache();
        }
    }
}

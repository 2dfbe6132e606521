/*
 * Checks that a room intimacy notice from the server, handled by the intimacy logic's registered
 * handlers, becomes the intimacy description text. The unsigned 520 in the body comes back as the
 * string "520", and the shared intimacy data is cleared afterwards.
 */
using PrideLor.Client.Logic.Intimacy;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Intimacy
{
    public class IntimacyTests
    {
        [Fact]
        public void RoomIntimacyNoticeIsShownInTheRoomInformation()
        {
            NetMsgObserver observer = new NetMsgObserver();
            IntimacyLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUInt(520);
            LogicNet.Deliver(GameMsgType.MSG_S2C_RoomIntimacyNoticy, body);
            observer.Disable();
            Assert.Equal("520", IntimacyData.GetIntimacyDes());
            IntimacyData.ClearIntimacyData();
        }
    }
}

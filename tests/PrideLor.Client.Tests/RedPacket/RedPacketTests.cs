/*
 * Checks that RedPacketLogic's handler stores the uint from the cumulative coin notice in
 * RedPacketData.s_AggreConsump, which is then reset to 0 for later tests.
 */
using PrideLor.Client.Logic.RedPacket;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.RedPacket
{
    public class RedPacketTests
    {
        [Fact]
        public void RedPacketKeepsTheCumulativeMbCoins()
        {
            NetMsgObserver observer = new NetMsgObserver();
            RedPacketLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            // The notice body is the single uint 360.
            body.PutUInt(360);
            LogicNet.Deliver(GameMsgType.MSG_S2C_CumulativeMbCoinNotice, body);
            observer.Disable();
            Assert.Equal(360u, RedPacketData.s_AggreConsump);
            RedPacketData.s_AggreConsump = 0;
        }
    }
}

/*
 * Delivers an exchange-list reply with an empty list and checks that its leading uint is kept as
 * MagicArrayData.m_nExchangeItemID. The static value is then reset for later tests.
 */
using PrideLor.Client.Logic.MagicArray;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.MagicArray
{
    public class MagicArrayTests
    {
        [Fact]
        public void MagicArrayKeepsTheExchangeCoin()
        {
            NetMsgObserver observer = new NetMsgObserver();
            MagicArrayLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutUInt(8021);
            // A count of zero leaves only the leading id to be read.
            body.PutUShort(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_RequestExchangeListRes, body);
            observer.Disable();
            Assert.Equal(8021u, MagicArrayData.m_nExchangeItemID);
            MagicArrayData.m_nExchangeItemID = 0;
        }
    }
}

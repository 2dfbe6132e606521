/*
 * Checks that the free-call refresh reply sets the money flag from the first bool and the bound
 * flag from the second; the static bound flag is then reset for later tests.
 */
using PrideLor.Client.Logic.CatTreasure;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.CatTreasure
{
    public class CatTreasureTests
    {
        [Fact]
        public void CatTreasureKeepsTheFreeShakes()
        {
            NetMsgObserver observer = new NetMsgObserver();
            CatTreasureLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutBool(false);
            body.PutBool(true);
            LogicNet.Deliver(GameMsgType.MSG_S2C_FreeCallRefresh, body);
            observer.Disable();
            Assert.False(CatTreasureData.m_MoneyIsFree);
            Assert.True(CatTreasureData.m_BindMBIsFree);
            // Reset because CatTreasureData's flag is static and would otherwise carry into other
            // tests.
            CatTreasureData.m_BindMBIsFree = false;
        }
    }
}

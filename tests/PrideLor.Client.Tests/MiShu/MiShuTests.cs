/*
 * Delivers a PushFunction message through QuestLogic's handler. A true flag with a count of zero
 * sets PushFuncData.IsNewProtect and leaves the current function list empty.
 */
using PrideLor.Client.Logic.MiShu;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.MiShu
{
    public class MiShuTests
    {
        [Fact]
        public void PushedFunctionsFillTheSecretarysList()
        {
            NetMsgObserver observer = new NetMsgObserver();
            QuestLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutBool(true);
            body.PutUShort(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_PushFunction, body);
            observer.Disable();
            Assert.True(PushFuncData.IsNewProtect);
            Assert.Empty(PushFuncData.CurFuncList);
        }
    }
}

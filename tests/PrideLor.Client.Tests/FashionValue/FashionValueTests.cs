/*
 * Checks that delivering the empty old-player fashion tips message through the fashion value logic
 * sets NeedFirstFashionTips. The static flag is reset afterwards so other tests see it false.
 */
using PrideLor.Client.Logic.FashionValue;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.FashionValue
{
    public class FashionValueTests
    {
        [Fact]
        public void OldPlayerFashionTipsAreAskedFor()
        {
            NetMsgObserver observer = new NetMsgObserver();
            FashionValueLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            LogicNet.Deliver(GameMsgType.MSG_S2C_OldPlayerFashionTips, new NetWriteBuffer());
            observer.Disable();
            Assert.True(FashionValueData.NeedFirstFashionTips);
            FashionValueData.NeedFirstFashionTips = false;
        }
    }
}

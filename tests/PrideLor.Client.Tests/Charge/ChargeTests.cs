/*
 * Checks that a payment request answers its callback with PAY_RESULT_UNPAID on the next frame
 * rather than at once.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Charge
{
    public class ChargeTests
    {
        [Fact]
        public void PaymentIsAnsweredUnpaidOnTheNextFrame()
        {
            TestWindows.PutAway();
            string answer = null;
            // The callback is registered after the payment message is sent.
            PCommonLogic.SendPaymentMessage();
            PCommonLogic.SendPayMsgCallBack(result => answer = result);
            Assert.Null(answer);
            // One tick delivers the answer.
            Engine.Tick(0.02f);
            Assert.Equal(PCommonLogic.PAY_RESULT_UNPAID, answer);
        }
    }
}

/*
 * Checks that the sign-in logic, registered on its own observer, turns a check-in info reply into
 * SigninData. The body is written in the same field order the handler reads it, and the observer
 * is enabled only around the delivery. The first time field is 86400 × 10 + 3600 = 867600, and the
 * accumulated count 2 is read back as CurrentAccumulatedDay.
 */
using PrideLor.Client.Logic.Signin;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Signin
{
    public class SigninTests
    {
        [Fact]
        public void CheckInInfoFillsTheSigninData()
        {
            NetMsgObserver observer = new NetMsgObserver();
            SigninLogic.CreateLogic(observer).RegistNetMessage();
            observer.Enable();
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutString("help");
            body.PutUInt(86400u * 10 + 3600);
            body.PutUInt(9);
            body.PutUInt(86400u * 9);
            body.PutInt(2);
            body.PutUShort(0);
            body.PutUShort(0);
            body.PutUShort(0);
            LogicNet.Deliver(GameMsgType.MSG_S2C_GetCheckInInfoResult, body);
            observer.Disable();
            Assert.Equal(9u, SigninData.AlreadySigned);
            Assert.True(SigninData.IsnotSigned);
            Assert.Equal(2, SigninData.CurrentAccumulatedDay);
        }
    }
}

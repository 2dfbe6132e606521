/*
 * Checks that RedEnvelopeLogic's handler turns a new-envelope notice into an
 * "OnNewRedEnvelopeNotice" message carrying the sender's name. The listener is added for the
 * delivery only and removed afterwards.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.RedEnvelope;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.RedEnvelope
{
    public class RedEnvelopeTests : ObserverTestBase
    {
        [Fact]
        public void NewRedEnvelopeIsAnnouncedWithItsSender()
        {
            RedEnvelopeLogic.CreateLogic(m_Observer).RegistNetMessage();
            string sender = null;
            // Kept in a variable so the same delegate instance can be removed in finally.
            Callback<string> onNotice = name => sender = name;
            Messenger<string>.AddListener("OnNewRedEnvelopeNotice", onNotice);
            try
            {
                NetWriteBuffer body = new NetWriteBuffer();
                body.PutString("Lily");
                LogicNet.Deliver(GameMsgType.MSG_S2C_NewRedEnvelopeNotice, body);
            }
            finally
            {
                // Removed in finally so this listener does not stay registered for other tests.
                Messenger<string>.RemoveListener("OnNewRedEnvelopeNotice", onNotice);
            }

            Assert.Equal("Lily", sender);
        }
    }
}

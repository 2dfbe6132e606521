/*
 * Turns the server's new red envelope notice into a local event: the sender's name is broadcast
 * under OnNewRedEnvelopeNotice for any screen that listens. Nothing is stored.
 */
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network;
using PrideLor.Client.Network.RedEnvelope;

namespace PrideLor.Client.Logic.RedEnvelope
{
    /// <summary>
    /// Passes the dance group's new red envelope notice on as the OnNewRedEnvelopeNotice event,
    /// with the sender's name.
    /// </summary>
    public class RedEnvelopeLogic : BaseLogic
    {
        public RedEnvelopeLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static RedEnvelopeLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new RedEnvelopeLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NewRedEnvelopeNotice, OnNewRedEnvelopeNotice);
        }

        private void OnNewRedEnvelopeNotice(GameMsgBase msg)
        {
            GameMsg_S2C_NewRedEnvelopeNotice res = msg as GameMsg_S2C_NewRedEnvelopeNotice;
            if (res != null)
            {
                // Listeners must subscribe under this exact event name with a single string
                // argument.
                Messenger<string>.Broadcast("OnNewRedEnvelopeNotice", res.m_strSenderName);
            }
        }
    }
}

using System;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.UI;

namespace PrideLor.Client.Tests.Windows4
{
    /// <summary>
    /// Plays the server on a loopback socket that NetworkMgr connects to, so that what a window
    /// sends can be read back in order.
    /// </summary>
    public class Wire : IDisposable
    {
        private Loopback m_Loopback = new Loopback();

        public void Dispose()
        {
            m_Loopback.Dispose();
            NetworkMgr.ProcessNetwork();
        }

        /// <summary>The body of the next message the client sent, which must be of this type.</summary>
        public NetReadBuffer Next(GameMsgType type)
        {
            return m_Loopback.Next(type);
        }
    }
}

using System;
using PrideLor.Client.Network;

namespace PrideLor.Client.Tests.Support
{
    /// <summary>
    /// A logic test whose logics register on an observer that is enabled for the test and
    /// disabled after it.
    /// </summary>
    public abstract class ObserverTestBase : IDisposable
    {
        protected NetMsgObserver m_Observer = new NetMsgObserver();

        protected ObserverTestBase()
        {
            m_Observer.Enable();
        }

        public void Dispose()
        {
            m_Observer.Disable();
        }
    }
}

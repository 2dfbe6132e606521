using System;
using PrideLor.Client.Logic.VIP;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Support
{
    /// <summary>
    /// A window test on the placeholders the host makes, with the main coroutine and a wait
    /// screen; disposing puts every window away.
    /// </summary>
    public abstract class PlaceholderWindowTestBase : IDisposable
    {
        private GameObject m_Wait;

        protected PlaceholderWindowTestBase()
        {
            TestWindows.Install();
            MainCoroutine.InitMainCoroutine();
            m_Wait = new GameObject("MsgWait");
            m_Wait.AddComponent<MsgWaitControl>();
            Assert.NotNull(VIPData.Instance);
        }

        public void Dispose()
        {
            TestWindows.PutAway();
            UnityEngine.Object.DestroyImmediate(m_Wait);
        }
    }
}

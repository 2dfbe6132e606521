using System;
using PrideLor.Client.Network;
using UnityEngine;

namespace PrideLor.Client.Tests.Support
{
    /// <summary>
    /// The server's end for the window tests: the windows' prefabs are the host's placeholders,
    /// NetworkMgr is connected to a loopback listener so that what a window sends is read back,
    /// a wait screen takes the waits that requests start, and the tips box shows the boxes that
    /// windows raise. Disposing closes every window.
    /// </summary>
    public sealed class WindowServer : IDisposable
    {
        private Loopback m_Loopback;
        private GameObject m_Wait;
        private GameObject m_TipsBox;

        public WindowServer()
        {
            // No main window comes back as a window closes.
            TestWindows.Install();
            m_Loopback = new Loopback();
            m_Wait = new GameObject("wait");
            m_Wait.AddComponent<MsgWaitControl>();
            m_TipsBox = Placeholder.SceneObject("TipsBox", typeof(TipsBoxControl));
        }

        /// <summary>The text of the tips box on screen, which is then answered yes; null when none shows.</summary>
        public string Tip()
        {
            if (!m_TipsBox.activeSelf)
            {
                return null;
            }
            string text = m_TipsBox.transform.Find("m_LabelContent").GetComponent<UILabel>().text;
            m_TipsBox.SendMessage("OnClickYes");
            return text;
        }

        /// <summary>The next message the client sent: it must be of this type; its body.</summary>
        public NetReadBuffer Next(GameMsgType type)
        {
            return m_Loopback.Next(type);
        }

        /// <summary>Whether the client has sent anything not read yet.</summary>
        public bool Idle()
        {
            System.Threading.Thread.Sleep(50);
            return !m_Loopback.Stream.DataAvailable;
        }

        public void Dispose()
        {
            TestWindows.PutAway();
            UnityEngine.Object.DestroyImmediate(m_Wait);
            UnityEngine.Object.DestroyImmediate(m_TipsBox);
            m_Loopback.Dispose();
        }
    }
}

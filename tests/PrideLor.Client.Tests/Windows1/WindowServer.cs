using System;
using System.Net;
using System.Net.Sockets;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.UI;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Windows1
{
    /// <summary>
    /// The server's end for the window tests: the windows' prefabs are the host's placeholders,
    /// NetworkMgr is connected to a loopback listener so that what a window sends is read back,
    /// a wait screen takes the waits that requests start, and the tips box shows the boxes that
    /// windows raise. Disposing closes every window.
    /// </summary>
    public sealed class WindowServer : IDisposable
    {
        private TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
        private TcpClient m_Server;
        private NetworkStream m_Stream;
        private GameObject m_Wait;
        private GameObject m_TipsBox;

        public WindowServer()
        {
            // No main window comes back as a window closes.
            TestWindows.Install();
            m_Listener.Start();
            NetworkMgr.InitNetwork();
            ServerSetting.ServerIP = "127.0.0.1";
            ServerSetting.ServerPort = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
            bool connected = false;
            NetMsgObserver observer = new NetMsgObserver();
            observer.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Connect, msg => connected = true);
            observer.Enable();
            NetworkMgr.ReConnectNet();
            m_Server = m_Listener.AcceptTcpClient();
            m_Stream = m_Server.GetStream();
            m_Stream.ReadTimeout = 5000;
            for (int i = 0; i < 500 && !connected; i++)
            {
                NetworkMgr.ProcessNetwork();
                System.Threading.Thread.Sleep(5);
            }
            observer.Disable();
            Assert.True(connected);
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

        public static T Show<T>(UIFlag flag, object exData) where T : UIWnd
        {
            UIMgr.ShowUISync(flag, exData);
            Assert.True(UIMgr.IsUIShowing(flag));
            return (T)UIMgr.GetUIWnd(flag);
        }

        /// <summary>A window's child (a serialized part) by its path, with its component.</summary>
        public static T Part<T>(UIWnd wnd, string path) where T : Component
        {
            return wnd.transform.Find(path).GetComponent<T>();
        }

        /// <summary>The next message the client sent: it must be of this type; its body.</summary>
        public NetReadBuffer Next(GameMsgType type)
        {
            NetReadBuffer head = new NetReadBuffer(Read(6));
            Assert.Equal(type, (GameMsgType)head.GetUShort());
            return new NetReadBuffer(Read(head.GetInt()));
        }

        /// <summary>Whether the client has sent anything not read yet.</summary>
        public bool Idle()
        {
            System.Threading.Thread.Sleep(50);
            return m_Server.Available == 0;
        }

        private byte[] Read(int count)
        {
            byte[] data = new byte[count];
            int read = 0;
            while (read < count)
            {
                read += m_Stream.Read(data, read, count - read);
            }
            return data;
        }

        public void Dispose()
        {
            TestWindows.PutAway();
            UnityEngine.Object.DestroyImmediate(m_Wait);
            UnityEngine.Object.DestroyImmediate(m_TipsBox);
            m_Server.Close();
            m_Listener.Stop();
        }
    }
}

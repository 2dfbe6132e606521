using System;
using System.Net;
using System.Net.Sockets;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network;
using Xunit;

namespace PrideLor.Client.Tests.Windows4
{
    /// <summary>
    /// Plays the server on a loopback socket that NetworkMgr connects to, so that what a window
    /// sends can be read back in order.
    /// </summary>
    public class Wire : IDisposable
    {
        private TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
        private TcpClient m_Server;
        private NetworkStream m_Stream;

        public Wire()
        {
            m_Listener.Start();
            ServerSetting.ServerIP = "127.0.0.1";
            ServerSetting.ServerPort = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
            NetMsgObserver observer = new NetMsgObserver();
            bool connected = false;
            observer.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Connect, msg => connected = true);
            observer.Enable();
            NetworkMgr.InitNetwork();
            NetworkMgr.ReConnectNet();
            m_Server = m_Listener.AcceptTcpClient();
            m_Stream = m_Server.GetStream();
            m_Stream.ReadTimeout = 5000;
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!connected && DateTime.Now < end)
            {
                NetworkMgr.ProcessNetwork();
            }
            observer.Disable();
            Assert.True(connected);
        }

        public void Dispose()
        {
            m_Server.Close();
            m_Listener.Stop();
            NetworkMgr.ProcessNetwork();
        }

        /// <summary>The body of the next message the client sent, which must be of this type.</summary>
        public NetReadBuffer Next(GameMsgType type)
        {
            NetReadBuffer head = new NetReadBuffer(Read(6));
            Assert.Equal(type, (GameMsgType)head.GetUShort());
            return new NetReadBuffer(Read(head.GetInt()));
        }

        private byte[] Read(int count)
        {
            byte[] data = new byte[count];
            for (int read = 0; read < count;)
            {
                read += m_Stream.Read(data, read, count - read);
            }
            return data;
        }
    }
}

using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.Support
{
    /// <summary>
    /// Plays the server on a loopback socket: ServerSetting points at a listener on a free port,
    /// NetworkMgr connects to it and its connect message has been processed, and what the client
    /// sends is read back frame by frame (a ushort type, an int length, the body). Disposing
    /// closes the server's end and the listener.
    /// </summary>
    public class Loopback : IDisposable
    {
        private TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
        private TcpClient m_Server;
        private NetMsgObserver m_Observer;
        private GameMsgType m_Arrived;

        /// <summary>The server's end of the connection.</summary>
        public NetworkStream Stream { get; private set; }

        public Loopback()
        {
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
            Stream = m_Server.GetStream();
            Stream.ReadTimeout = 5000;
            // The client sends once its own end has opened, as the program waits for the connect message.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!connected && DateTime.Now < end)
            {
                NetworkMgr.ProcessNetwork();
                Thread.Sleep(5);
            }
            observer.Disable();
            Assert.True(connected);
        }

        /// <summary>A loopback whose Send waits for the message to pass this observer's processors.</summary>
        public Loopback(NetMsgObserver observer) : this()
        {
            m_Observer = observer;
        }

        /// <summary>
        /// Sends the message and runs ProcessNetwork until a message of its type has passed
        /// the observer's processors.
        /// </summary>
        public void Send(GameMsgType type, NetWriteBuffer body)
        {
            m_Observer.AddNetMsgProcessor(type, msg => m_Arrived = msg.MsgType);
            m_Arrived = (GameMsgType)ushort.MaxValue;
            NetWriteBuffer packet = new NetWriteBuffer();
            packet.PutUShort((ushort)type);
            packet.PutInt(body.Length);
            Stream.Write(packet.ToArray(), 0, packet.Length);
            Stream.Write(body.ToArray(), 0, body.Length);
            DateTime end = DateTime.Now.AddSeconds(10);
            while (m_Arrived != type)
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + type);
                NetworkMgr.ProcessNetwork();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Reads what the client sends until a message of the type comes (true) or none comes in
        /// 10 s, the engine ticking tick seconds a pass and sleeping sleepMs after a pass.
        /// </summary>
        public bool Sent(GameMsgType type, float tick, int sleepMs)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (DateTime.Now < end)
            {
                Engine.Tick(tick);
                while (Stream.DataAvailable)
                {
                    Read(out GameMsgType sent);
                    if (sent == type)
                    {
                        return true;
                    }
                }
                if (sleepMs > 0)
                {
                    Thread.Sleep(sleepMs);
                }
            }
            return false;
        }

        /// <summary>
        /// The next frame the client sent: its type, and its body; a null body when the client
        /// closed the connection first.
        /// </summary>
        public NetReadBuffer Read(out GameMsgType type)
        {
            byte[] head = new byte[6];
            type = (GameMsgType)ushort.MaxValue;
            if (Stream.ReadAtLeast(head, head.Length, false) < head.Length)
            {
                return null;
            }
            NetReadBuffer read = new NetReadBuffer(head);
            type = (GameMsgType)read.GetUShort();
            byte[] body = new byte[read.GetInt()];
            return Stream.ReadAtLeast(body, body.Length, false) < body.Length ? null : new NetReadBuffer(body);
        }

        /// <summary>The body of the next message the client sent, which must be of this type.</summary>
        public NetReadBuffer Next(GameMsgType type)
        {
            NetReadBuffer body = Read(out GameMsgType sent);
            Assert.Equal(type, sent);
            return body;
        }

        public void Dispose()
        {
            m_Server.Close();
            m_Listener.Stop();
            NetworkMgr.ProcessNetwork();
        }
    }
}

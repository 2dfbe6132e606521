using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network.Login;
using UnityEngine;

namespace PrideLor.Client.Network
{
    /// <summary>
    /// The client's one TCP connection to the game server that ServerSetting names. Every packet is
    /// a ushort message type, an int body length and the body (NetWriteBuffer byte order). A
    /// background thread reads packets and queues them; ProcessNetwork, called each frame on the
    /// main thread, builds each message through MsgFactory, decodes it and hands it to the enabled
    /// NetMsgObservers. The connection's opening or failure comes as GAMEMSG_SYSTEM_connect, its
    /// loss as GAMEMSG_SYSTEM_disconnect.
    /// </summary>
    public static class NetworkMgr
    {
        private const int HEAD_SIZE = 6;

        private class Packet
        {
            public GameMsgType m_MsgType;
            public byte[] m_Body;
            public GameMsgBase m_Msg;
        }

        private static object s_Lock = new object();
        private static Queue<Packet> s_Received = new Queue<Packet>();
        private static TcpClient s_Client = null;
        private static NetworkStream s_Stream = null;
        private static int s_nConnection = 0;
        private static bool s_bFactoryBuilt = false;
        private static GameMsg_C2S_Login s_LoginMsg = null;

        /// <summary>
        /// Points ServerSetting at the shipped Servers.ini (in the streaming assets) before anything
        /// reads it, and registers every message class with MsgFactory once.
        /// </summary>
        public static void InitNetwork()
        {
            ServerSetting.InitServerSetting(Application.streamingAssetsPath + "/");
            if (!s_bFactoryBuilt)
            {
                MsgFactoryBuilder.BuilderFactory();
                s_bFactoryBuilt = true;
            }
        }

        /// <summary>
        /// Drops the current connection, if any, and connects again to ServerSetting's address.
        /// </summary>
        public static void ReConnectNet()
        {
            Close();
            string ip = ServerSetting.ServerIP;
            int port = ServerSetting.ServerPort;
            int connection;
            lock (s_Lock)
            {
                connection = ++s_nConnection;
            }
            Thread thread = new Thread(() => Run(ip, port, connection));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Sends at once when connected; otherwise the message is dropped. The login message is
        /// kept, so that SendLoginMessage can send it again once a connection opens.
        /// </summary>
        public static void SendMsg(GameMsgBase Msg)
        {
            if (Msg is GameMsg_C2S_Login)
            {
                s_LoginMsg = (GameMsg_C2S_Login)Msg;
            }
            NetworkStream stream = s_Stream;
            if (stream == null)
            {
                Debug.LogWarning("NetworkMgr.SendMsg: not connected, " + Msg.MsgType + " not sent");
                return;
            }
            NetWriteBuffer body = new NetWriteBuffer();
            if (!Msg.encodeMessage(body))
            {
                Debug.LogWarning("NetworkMgr.SendMsg: encode of " + Msg.MsgType + " failed");
                return;
            }
            NetWriteBuffer packet = new NetWriteBuffer();
            packet.PutUShort((ushort)Msg.MsgType);
            packet.PutInt(body.Length);
            byte[] head = packet.ToArray();
            byte[] data = body.ToArray();
            try
            {
                stream.Write(head, 0, head.Length);
                stream.Write(data, 0, data.Length);
            }
            catch (Exception e)
            {
                Debug.LogWarning("NetworkMgr.SendMsg: " + e.Message);
                Lost(s_nConnection);
            }
        }

        public static void SendLoginMessage()
        {
            if (s_LoginMsg != null)
            {
                SendMsg(s_LoginMsg);
            }
        }

        /// <summary>
        /// No net module registers itself in this client, so there is none to hand out.
        /// </summary>
        public static object GetModule(string moduleName)
        {
            return null;
        }

        public static void ProcessNetwork()
        {
            while (true)
            {
                Packet packet;
                lock (s_Lock)
                {
                    if (s_Received.Count == 0)
                    {
                        return;
                    }
                    packet = s_Received.Dequeue();
                }
                GameMsgBase msg = packet.m_Msg;
                if (msg == null)
                {
                    msg = MsgFactory.CreateMsg(packet.m_MsgType);
                    if (msg == null)
                    {
                        Debug.LogWarning("NetworkMgr: no message class for " + packet.m_MsgType);
                        continue;
                    }
                    try
                    {
                        if (!msg.decodeMessage(new NetReadBuffer(packet.m_Body)))
                        {
                            Debug.LogWarning("NetworkMgr: decode of " + packet.m_MsgType + " failed");
                            continue;
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("NetworkMgr: decode of " + packet.m_MsgType + " failed: " + e.Message);
                        continue;
                    }
                }
                NetMsgObserver.ProcessMsg(msg);
            }
        }

        private static void Close()
        {
            lock (s_Lock)
            {
                s_nConnection++;
                if (s_Client != null)
                {
                    s_Client.Close();
                }
                s_Client = null;
                s_Stream = null;
            }
        }

        private static void Queue(Packet packet, int connection)
        {
            lock (s_Lock)
            {
                if (connection == s_nConnection)
                {
                    s_Received.Enqueue(packet);
                }
            }
        }

        private static void Lost(int connection)
        {
            lock (s_Lock)
            {
                if (connection != s_nConnection)
                {
                    return;
                }
                s_Received.Enqueue(new Packet { m_Msg = new GAMEMSG_SYSTEM_disconnect() });
            }
            Close();
        }

        /// <summary>
        /// The connection's own thread: connects, reports the outcome, then reads packets until the
        /// connection drops or is replaced.
        /// </summary>
        private static void Run(string ip, int port, int connection)
        {
            TcpClient client = new TcpClient();
            GAMEMSG_SYSTEM_connect connectMsg = new GAMEMSG_SYSTEM_connect();
            try
            {
                client.NoDelay = true;
                client.Connect(ip, port);
                connectMsg.m_bSucceed = true;
            }
            catch (Exception e)
            {
                Debug.LogWarning("NetworkMgr: connect to " + ip + ":" + port + " failed: " + e.Message);
            }
            lock (s_Lock)
            {
                if (connection != s_nConnection)
                {
                    client.Close();
                    return;
                }
                if (connectMsg.m_bSucceed)
                {
                    s_Client = client;
                    s_Stream = client.GetStream();
                }
                s_Received.Enqueue(new Packet { m_Msg = connectMsg });
            }
            if (!connectMsg.m_bSucceed)
            {
                client.Close();
                return;
            }
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] head = new byte[HEAD_SIZE];
                while (true)
                {
                    ReadFull(stream, head);
                    NetReadBuffer headBuf = new NetReadBuffer(head);
                    Packet packet = new Packet();
                    packet.m_MsgType = (GameMsgType)headBuf.GetUShort();
                    packet.m_Body = new byte[headBuf.GetInt()];
                    ReadFull(stream, packet.m_Body);
                    Queue(packet, connection);
                }
            }
            catch (Exception)
            {
                Lost(connection);
            }
        }

        private static void ReadFull(NetworkStream stream, byte[] data)
        {
            int read = 0;
            while (read < data.Length)
            {
                int n = stream.Read(data, read, data.Length - read);
                if (n <= 0)
                {
                    throw new EndOfStreamException();
                }
                read += n;
            }
        }
    }
}

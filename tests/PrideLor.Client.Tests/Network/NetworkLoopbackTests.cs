using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using Xunit;

namespace PrideLor.Client.Tests.Network
{
    public class NetworkLoopbackTests
    {
        [Fact]
        public void RequestReachesServerAndReplyReachesItsProcessor()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            ServerSetting.ServerIP = "127.0.0.1";
            ServerSetting.ServerPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            NetworkMgr.InitNetwork();
            NetMsgObserver observer = new NetMsgObserver();
            GAMEMSG_SYSTEM_connect connect = null;
            GameMsg_S2C_CheckActiveRes reply = null;
            observer.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Connect, msg => connect = (GAMEMSG_SYSTEM_connect)msg);
            observer.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_CheckActivateResult, msg => reply = (GameMsg_S2C_CheckActiveRes)msg);
            observer.Enable();
            try
            {
                NetworkMgr.ReConnectNet();
                using (TcpClient server = listener.AcceptTcpClient())
                {
                    Pump(() => connect != null);
                    Assert.True(connect.m_bSucceed);

                    GameMsg_C2S_CheckActivate request = new GameMsg_C2S_CheckActivate();
                    request.strCode = "code";
                    request.m_nLine = 3;
                    NetworkMgr.SendMsg(request);
                    NetworkStream stream = server.GetStream();
                    NetReadBuffer head = new NetReadBuffer(Read(stream, 6));
                    Assert.Equal(GameMsgType.MSG_ACCOUNT_CheckActivate, (GameMsgType)head.GetUShort());
                    NetReadBuffer body = new NetReadBuffer(Read(stream, head.GetInt()));
                    Assert.Equal("code", body.GetPerfixString());
                    Assert.Equal(3, body.GetInt());

                    NetWriteBuffer answer = new NetWriteBuffer();
                    answer.PutUShort((ushort)GameMsgType.MSG_ACCOUNT_CheckActivateResult);
                    answer.PutInt(1);
                    answer.PutByte(7);
                    stream.Write(answer.ToArray(), 0, answer.Length);
                    Pump(() => reply != null);
                    Assert.Equal((byte)7, reply.mRes);
                }
            }
            finally
            {
                observer.Disable();
                listener.Stop();
            }
        }

        [Fact]
        public void ServerClosingTheConnectionGivesDisconnect()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            ServerSetting.ServerIP = "127.0.0.1";
            ServerSetting.ServerPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            NetworkMgr.InitNetwork();
            NetMsgObserver observer = new NetMsgObserver();
            bool connected = false;
            bool lost = false;
            observer.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Connect, msg => connected = true);
            observer.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Disconnect, msg => lost = true);
            observer.Enable();
            try
            {
                NetworkMgr.ReConnectNet();
                TcpClient client = listener.AcceptTcpClient();
                Pump(() => connected);
                // A disconnect left queued by an earlier connection may come before the connect.
                lost = false;
                client.Close();
                Pump(() => lost);
            }
            finally
            {
                observer.Disable();
                listener.Stop();
            }
        }

        private static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for ProcessNetwork");
                NetworkMgr.ProcessNetwork();
                Thread.Sleep(10);
            }
        }

        private static byte[] Read(NetworkStream stream, int count)
        {
            byte[] data = new byte[count];
            int read = 0;
            while (read < count)
            {
                read += stream.Read(data, read, count - read);
            }
            return data;
        }
    }
}

/*
 * Runs the client's NetworkMgr against a Loopback server. The first test checks that a request
 * arrives field by field and that a raw reply written to the server stream reaches its processor.
 * The second checks that closing the server's end gives a disconnect. Processors see messages only
 * when NetworkMgr.ProcessNetwork runs, which Pump does until a condition holds or 10 seconds pass.
 */
using System;
using System.Threading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Tests.Support;
using Xunit;

namespace PrideLor.Client.Tests.Network
{
    public class NetworkLoopbackTests
    {
        [Fact]
        public void RequestReachesServerAndReplyReachesItsProcessor()
        {
            NetMsgObserver observer = new NetMsgObserver();
            GAMEMSG_SYSTEM_connect connect = null;
            GameMsg_S2C_CheckActiveRes reply = null;
            // The processors capture the messages, so the test can wait on them and then inspect
            // them.
            observer.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Connect, msg => connect = (GAMEMSG_SYSTEM_connect)msg);
            observer.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_CheckActivateResult, msg => reply = (GameMsg_S2C_CheckActiveRes)msg);
            observer.Enable();
            try
            {
                using (Loopback server = new Loopback())
                {
                    // Creating the Loopback connects the client; the connect message shows up only
                    // once Pump processes it.
                    Pump(() => connect != null);
                    Assert.True(connect.m_bSucceed);

                    GameMsg_C2S_CheckActivate request = new GameMsg_C2S_CheckActivate();
                    request.strCode = "code";
                    request.m_nLine = 3;
                    NetworkMgr.SendMsg(request);
                    // Read returns the message type and its body. The code string comes first,
                    // then the line int.
                    NetReadBuffer body = server.Read(out GameMsgType sent);
                    Assert.Equal(GameMsgType.MSG_ACCOUNT_CheckActivate, sent);
                    Assert.Equal("code", body.GetPerfixString());
                    Assert.Equal(3, body.GetInt());

                    NetWriteBuffer answer = new NetWriteBuffer();
                    // The reply frame is written raw: the message type, an int and the result byte
                    // 7.
                    answer.PutUShort((ushort)GameMsgType.MSG_ACCOUNT_CheckActivateResult);
                    answer.PutInt(1);
                    answer.PutByte(7);
                    server.Stream.Write(answer.ToArray(), 0, answer.Length);
                    Pump(() => reply != null);
                    Assert.Equal((byte)7, reply.mRes);
                }
            }
            finally
            {
                // Disabled in finally so a failed assert does not leave the processors registered.
                observer.Disable();
            }
        }

        [Fact]
        public void ServerClosingTheConnectionGivesDisconnect()
        {
            NetMsgObserver observer = new NetMsgObserver();
            bool connected = false;
            bool lost = false;
            observer.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Connect, msg => connected = true);
            observer.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_Disconnect, msg => lost = true);
            observer.Enable();
            try
            {
                // Leaving the block closes the server's end.
                using (new Loopback())
                {
                    Pump(() => connected);
                    // A disconnect left queued by an earlier connection may come before the connect.
                    lost = false;
                }
                // Leaving the using block closed the server's end, so pumping continues until the
                // disconnect processor runs.
                Pump(() => lost);
            }
            finally
            {
                observer.Disable();
            }
        }

        private static void Pump(Func<bool> done)
        {
            // A 10-second deadline makes a missing message fail the assert instead of hanging the
            // test.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for ProcessNetwork");
                // Queued messages reach processors only when ProcessNetwork runs on the test
                // thread; the short sleep spaces out the polls.
                NetworkMgr.ProcessNetwork();
                Thread.Sleep(10);
            }
        }
    }
}

using System.Reflection;
using PrideLor.Client.Network;
using Xunit;

namespace PrideLor.Client.Tests.Logic
{
    /// <summary>
    /// Hands a server reply to the enabled observers the way NetworkMgr.ProcessNetwork does: the
    /// body is framed (type, length), the frame is read back, the body decoded into the message,
    /// and the message given to NetMsgObserver.ProcessMsg.
    /// </summary>
    public static class LogicNet
    {
        public static void Deliver(GameMsgBase msg, NetWriteBuffer body)
        {
            NetWriteBuffer frame = new NetWriteBuffer();
            frame.PutUShort((ushort)msg.MsgType);
            frame.PutInt(body.Length);
            foreach (byte b in body.ToArray())
            {
                frame.PutByte(b);
            }
            NetReadBuffer head = new NetReadBuffer(frame.ToArray());
            Assert.Equal(msg.MsgType, (GameMsgType)head.GetUShort());
            int length = head.GetInt();
            Assert.True(msg.decodeMessage(new NetReadBuffer(frame.ToArray(), 6, length)));
            typeof(NetMsgObserver).GetMethod("ProcessMsg", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { msg });
        }
    }
}

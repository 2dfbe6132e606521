using System.Reflection;
using PrideLor.Client.Network;
using Xunit;

namespace PrideLor.Client.Tests.Logic
{
    /// <summary>
    /// Hands a server reply to the enabled observers the way NetworkMgr.ProcessNetwork does: the
    /// body is framed (type, length), the frame read back, the message made by MsgFactory for the
    /// type, the body decoded into it, and the message given to NetMsgObserver.ProcessMsg.
    /// </summary>
    public static class LogicNet
    {
        private static bool s_FactoryBuilt = false;

        public static void Deliver(GameMsgType type, NetWriteBuffer body)
        {
            NetWriteBuffer frame = new NetWriteBuffer();
            frame.PutUShort((ushort)type);
            frame.PutInt(body.Length);
            foreach (byte b in body.ToArray())
            {
                frame.PutByte(b);
            }
            NetReadBuffer head = new NetReadBuffer(frame.ToArray());
            if (!s_FactoryBuilt)
            {
                MsgFactoryBuilder.BuilderFactory();
                s_FactoryBuilt = true;
            }
            GameMsgBase msg = MsgFactory.CreateMsg((GameMsgType)head.GetUShort());
            Assert.True(msg.decodeMessage(new NetReadBuffer(frame.ToArray(), 6, head.GetInt())));
            typeof(NetMsgObserver).GetMethod("ProcessMsg", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { msg });
        }
    }
}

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

        /// <summary>
        /// The body of the login's enter message (MSG_S2C_CreateRoleSuc): the payment id, the
        /// count of the blocks, then each block's name and its bytes behind their length.
        /// </summary>
        public static NetWriteBuffer EnterMessage(params (string name, byte[] data)[] blocks)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            body.PutString("1001_7");
            body.PutUShort((ushort)blocks.Length);
            foreach ((string name, byte[] data) in blocks)
            {
                body.PutString(name);
                body.PutUInt((uint)data.Length);
                foreach (byte b in data)
                {
                    body.PutByte(b);
                }
            }
            return body;
        }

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

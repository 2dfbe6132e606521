using System;
using System.Reflection;
using PrideLor.Client.Network;
using Xunit;

namespace PrideLor.Client.Tests.Support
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

        /// <summary>A message body written field by field.</summary>
        public static NetWriteBuffer Body(params Action<NetWriteBuffer>[] fields)
        {
            NetWriteBuffer body = new NetWriteBuffer();
            foreach (Action<NetWriteBuffer> field in fields)
            {
                field(body);
            }
            return body;
        }

        /// <summary>A field of count zero bytes.</summary>
        public static Action<NetWriteBuffer> Zeros(int count)
        {
            return b => { for (int i = 0; i < count; i++) b.PutByte(0); };
        }

        /// <summary>
        /// The mall's goods of type 0: each good with its id and the rest zero.
        /// </summary>
        public static NetWriteBuffer MallGoods(params uint[] ids)
        {
            NetWriteBuffer body = Body(b => b.PutByte(0), b => b.PutUShort((ushort)ids.Length));
            foreach (uint id in ids)
            {
                body.PutUInt(id);
                Zeros(60)(body);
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

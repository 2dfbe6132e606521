using System.Collections.Generic;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Missing from the first commit and written from MainLogic, which reads it: the role is in
    /// the world. It carries the payment id ("account_server") and the blocks of data the client
    /// loads on entering, each under its name ("playerInfo", "SystemSetting", "VIP"...).
    /// </summary>
    public class GameMsg_S2C_CreateRoleSuc : GameMsgBase
    {
        public string m_strPayment = string.Empty;
        private Dictionary<string, byte[]> m_PacketBuffers = new Dictionary<string, byte[]>();

        public GameMsg_S2C_CreateRoleSuc()
            : base(GameMsgType.MSG_S2C_CreateRoleSuc)
        {
        }

        /// <summary>
        /// The payment id, then a ushort count of blocks, each a name and its bytes.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strPayment = DataIn.GetPerfixString();
            m_PacketBuffers.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                string name = DataIn.GetPerfixString();
                m_PacketBuffers[name] = DataIn.GetFixLenBytes();
            }
            return true;
        }

        /// <summary>
        /// A reader of its own over the named block each call; null when the block was not sent.
        /// </summary>
        public NetReadBuffer GetPacketBuffer(string name)
        {
            byte[] data;
            if (m_PacketBuffers.TryGetValue(name, out data) && data != null)
            {
                return new NetReadBuffer(data);
            }
            return null;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateRoleSuc();
        }
    }
}

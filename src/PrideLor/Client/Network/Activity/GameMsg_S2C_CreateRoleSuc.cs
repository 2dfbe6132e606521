using System.Collections.Generic;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The role is in the world. It carries the payment id ("account_server") and the blocks of
    /// data the client loads on entering, each under its name ("playerInfo", "SystemSetting",
    /// "VIP"...).
    /// </summary>
    public class GameMsg_S2C_CreateRoleSuc : GameMsgBase
    {
        public string m_strPayment = string.Empty;
        private Dictionary<string, byte[]> m_PacketBuffers = new Dictionary<string, byte[]>();
        private Dictionary<string, NetReadBuffer> m_Readers = new Dictionary<string, NetReadBuffer>();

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
            m_Readers.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                string name = DataIn.GetPerfixString();
                m_PacketBuffers[name] = DataIn.GetFixLenBytes();
            }
            return true;
        }

        /// <summary>
        /// The reader of the named block, one for the message, so that its parts are read in turn
        /// by the calls that take it; null when the block was not sent.
        /// </summary>
        public NetReadBuffer GetPacketBuffer(string name)
        {
            byte[] data;
            if (!m_Readers.ContainsKey(name) && m_PacketBuffers.TryGetValue(name, out data) && data != null)
            {
                m_Readers[name] = new NetReadBuffer(data);
            }
            NetReadBuffer reader;
            return m_Readers.TryGetValue(name, out reader) ? reader : null;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateRoleSuc();
        }
    }
}

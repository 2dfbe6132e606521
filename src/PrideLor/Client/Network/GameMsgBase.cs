namespace PrideLor.Client.Network
{
    /// <summary>
    /// Base of every message: it carries the message type, and the subclasses write their body in
    /// doEncode and read it in doDecode. A message with no body keeps the empty defaults.
    /// </summary>
    public class GameMsgBase : INetWorkMessage
    {
        private GameMsgType m_MsgType;

        public GameMsgBase(GameMsgType MsgType)
        {
            m_MsgType = MsgType;
        }

        public GameMsgType MsgType
        {
            get { return m_MsgType; }
        }

        public ushort ID
        {
            get { return (ushort)m_MsgType; }
        }

        public virtual bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

        public virtual bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public bool decodeMessage(NetReadBuffer DataIn)
        {
            return doDecode(DataIn);
        }

        public bool encodeMessage(NetWriteBuffer DataOut)
        {
            return doEncode(DataOut);
        }
    }
}

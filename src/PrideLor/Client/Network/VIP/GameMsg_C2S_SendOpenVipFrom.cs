using System.Collections.Generic;

namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The sources that opened the VIP screen, a ushort count of bytes as
    /// GameMsg_S2C_GetOpenVipFrom carries them.
    /// </summary>
    public class GameMsg_C2S_SendOpenVipFrom : GameMsgBase
    {
        public List<byte> m_ListOpenVipFrom = new List<byte>();

        public GameMsg_C2S_SendOpenVipFrom()
            : base(GameMsgType.MSG_C2S_SendOpenVipFrom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_ListOpenVipFrom.Count);
            for (int i = 0; i < m_ListOpenVipFrom.Count; i++)
            {
                DataOut.PutByte(m_ListOpenVipFrom[i]);
            }
            return true;
        }
    }
}

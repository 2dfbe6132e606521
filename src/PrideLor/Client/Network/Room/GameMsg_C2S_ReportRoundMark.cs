using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The player's mark for a round of a dance match, its key rank and the rank of each of its
    /// beats, with the room's check key.
    /// </summary>
    public class GameMsg_C2S_ReportRoundMark : GameMsgBase
    {
        public byte m_nRoomType;
        public byte m_nRound;
        public byte m_nKeyRank;
        public uint m_nMark;
        public List<byte> m_lstRoundRank = new List<byte>();
        public string m_strMD5Code = string.Empty;

        public GameMsg_C2S_ReportRoundMark()
            : base(GameMsgType.MSG_C2S_ReportRoundMark)
        {
        }

        /// <summary>
        /// The ranks go as a ushort count and a byte each.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            DataOut.PutByte(m_nRound);
            DataOut.PutByte(m_nKeyRank);
            DataOut.PutUInt(m_nMark);
            DataOut.PutUShort((ushort)m_lstRoundRank.Count);
            for (int i = 0; i < m_lstRoundRank.Count; i++)
            {
                DataOut.PutByte(m_lstRoundRank[i]);
            }
            DataOut.PutString(m_strMD5Code);
            return true;
        }
    }
}

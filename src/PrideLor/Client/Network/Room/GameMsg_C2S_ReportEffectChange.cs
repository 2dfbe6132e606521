namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The player's combo bonus changed in a dance match; its mark, combo and round then, with the
    /// room's check key.
    /// </summary>
    public class GameMsg_C2S_ReportEffectChange : GameMsgBase
    {
        public byte m_nRoomType;
        public uint m_nMark;
        public int m_nComboCount;
        public byte m_nRound;
        public string m_strMD5Code = string.Empty;

        public GameMsg_C2S_ReportEffectChange(uint mark, int comboCount, byte round, string md5Code)
            : base(GameMsgType.MSG_C2S_ReportEffectChange)
        {
            m_nMark = mark;
            m_nComboCount = comboCount;
            m_nRound = round;
            m_strMD5Code = md5Code;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            DataOut.PutUInt(m_nMark);
            DataOut.PutInt(m_nComboCount);
            DataOut.PutByte(m_nRound);
            DataOut.PutString(m_strMD5Code);
            return true;
        }
    }
}

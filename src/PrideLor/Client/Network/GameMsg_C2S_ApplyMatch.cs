namespace PrideLor.Client.Network
{
    /// <summary>
    /// Asks to be matched into a room of a song mode.
    /// </summary>
    public class GameMsg_C2S_ApplyMatch : GameMsgBase
    {
        public byte m_nMode;
        public byte m_nPhoneOS;

        public GameMsg_C2S_ApplyMatch()
            : base(GameMsgType.MSG_C2S_ApplyMatch)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nMode);
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }
    }
}

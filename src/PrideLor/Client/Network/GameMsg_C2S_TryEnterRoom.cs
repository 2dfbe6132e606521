namespace PrideLor.Client.Network
{
    /// <summary>
    /// Asks to enter a room by its id, to dance or to watch.
    /// </summary>
    public class GameMsg_C2S_TryEnterRoom : GameMsgBase
    {
        public uint m_nRoomID;
        public bool m_bAudience;
        public byte m_nPhoneOS;

        public GameMsg_C2S_TryEnterRoom()
            : base(GameMsgType.MSG_C2S_TryEnterRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoomID);
            DataOut.PutBool(m_bAudience);
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }
    }
}

namespace PrideLor.Client.Network
{
    /// <summary>
    /// The answer to a room invitation, with the room it was for.
    /// </summary>
    public class GameMsg_C2S_InviteeResponse : GameMsgBase
    {
        public byte m_nRoomType;
        public bool m_bAccept;
        public byte m_nPhoneOS;
        public uint m_nRoomID;

        public GameMsg_C2S_InviteeResponse()
            : base(GameMsgType.MSG_C2S_InviteeResponse)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            DataOut.PutBool(m_bAccept);
            DataOut.PutByte(m_nPhoneOS);
            DataOut.PutUInt(m_nRoomID);
            return true;
        }
    }
}

namespace PrideLor.Client.Network
{
    /// <summary>
    /// Asks for a page of the room list: all rooms or those waiting, of a song mode, super rooms
    /// only or not.
    /// </summary>
    public class GameMsg_C2S_GetRoomList : GameMsgBase
    {
        public bool m_bAll;
        public byte m_nMode;
        public bool m_bOnlySuper;
        public byte m_nPage;

        public GameMsg_C2S_GetRoomList()
            : base(GameMsgType.MSG_C2S_GetRoomList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bAll);
            DataOut.PutByte(m_nMode);
            DataOut.PutBool(m_bOnlySuper);
            DataOut.PutByte(m_nPage);
            return true;
        }
    }
}

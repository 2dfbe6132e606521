namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Asks for a page of the lantern room list: all rooms or those waiting, of a zone.
    /// </summary>
    public class GameMsg_C2S_GetLanternRoomList : GameMsgBase
    {
        public bool m_bAll;
        public byte m_nZoneID;
        public ushort m_nPage;

        public GameMsg_C2S_GetLanternRoomList()
            : base(GameMsgType.MSG_C2S_GetLanternRoomList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bAll);
            DataOut.PutByte(m_nZoneID);
            DataOut.PutUShort(m_nPage);
            return true;
        }
    }
}

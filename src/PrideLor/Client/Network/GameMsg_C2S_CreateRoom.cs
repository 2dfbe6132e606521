namespace PrideLor.Client.Network
{
    /// <summary>
    /// Makes a room with its name, password and type; the scene picked for it, or 0 for none.
    /// </summary>
    public class GameMsg_C2S_CreateRoom : GameMsgBase
    {
        public string m_strRoomName = string.Empty;
        public string m_strRoomPwd = string.Empty;
        public byte m_nRoomType;
        public byte m_nPhoneOS;
        public int m_sceneId;

        public GameMsg_C2S_CreateRoom()
            : base(GameMsgType.MSG_C2S_CreateRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strRoomName);
            DataOut.PutString(m_strRoomPwd);
            DataOut.PutByte(m_nRoomType);
            DataOut.PutByte(m_nPhoneOS);
            DataOut.PutInt(m_sceneId);
            return true;
        }
    }
}

/*
 * Builds the client request that creates a lantern room; doEncode writes the message's four fields
 * in one fixed order.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Makes a lantern room with its name, password and type.
    /// </summary>
    public class GameMsg_C2S_CreateLanternRoom : GameMsgBase
    {
        public string m_strRoomName = string.Empty;
        public string m_strRoomPwd = string.Empty;
        public byte m_nRoomType;
        public byte m_nPhoneOS;

        public GameMsg_C2S_CreateLanternRoom()
            : base(GameMsgType.MSG_C2S_CreateLanternRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The order is name, password, room type, then phone OS: the two strings go through
            // PutString and the two bytes follow them, and the receiving side has to read them in
            // the same order.
            DataOut.PutString(m_strRoomName);
            DataOut.PutString(m_strRoomPwd);
            DataOut.PutByte(m_nRoomType);
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }
    }
}

/*
 * Client request to create a room. It writes the room name and password as strings, then the room
 * type and phone OS as single bytes.
 */
namespace PrideLor.Client.Network.Room
{
    public class GameMsg_C2S_NewCreateRoom : GameMsgBase
    {
        public GameMsg_C2S_NewCreateRoom()
            : base(GameMsgType.MSG_C2S_NewCreateRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(this.m_StrRoomName);         //房间名
            DataOut.PutString(this.m_StrRoomPwd);          //房间密码
            DataOut.PutByte(this.m_nRoomType);          //房间类型
            // The phone OS byte is the last field, written after the room type.
            DataOut.PutByte(this.m_nPhoneOS);
            return true;
        }

        public string m_StrRoomName;
        public string m_StrRoomPwd;
        public byte m_nRoomType;
        public byte m_nPhoneOS;
    }
}

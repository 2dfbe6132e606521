
/*
 * Encodes a wedding-room creation request as the wedding type byte followed by the room name and
 * password strings. Both strings default to empty, so an unset password is sent as an empty
 * string.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_C2S_RequestCreateWeddingRoom : GameMsgBase
    {
        public string m_RoomName = string.Empty;
        public string m_Password = string.Empty;
        public byte m_WeddingType; //浪漫婚礼，隆重婚礼，乡村婚礼
        public GameMsg_C2S_RequestCreateWeddingRoom()
            : base(GameMsgType.MSG_C2S_RequestCreateWeddingRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_WeddingType);
            DataOut.PutString(m_RoomName);
            DataOut.PutString(m_Password);
            return true;
        }
    }
}

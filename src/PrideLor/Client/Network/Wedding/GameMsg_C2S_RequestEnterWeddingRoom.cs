/*
 * Requests entry to a specific wedding room by writing its 32-bit ID and then the password string,
 * which stays empty unless the caller sets it.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_C2S_RequestEnterWeddingRoom : GameMsgBase
    {
        public uint m_RoomId;
        public string m_RoomPwd = string.Empty;

        public GameMsg_C2S_RequestEnterWeddingRoom()
            : base(GameMsgType.MSG_C2S_RequestEnterWeddingRoom)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoomId);
            DataOut.PutString(m_RoomPwd);
            return true;
        }
    }
}

/*
 * Sends only a 32-bit room ID, without the password that GameMsg_C2S_RequestEnterWeddingRoom also
 * writes.
 */
namespace  PrideLor.Client.Network.Wedding
{
    public class GameMsg_C2S_TryEnterWeddingRoom : GameMsgBase
    {
        public uint m_RoomId;
        public GameMsg_C2S_TryEnterWeddingRoom()
            : base(GameMsgType.MSG_C2S_TryEnterWeddingRoom)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoomId);
            return true;
        }
    }
}

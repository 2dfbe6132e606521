/*
 * Asks for a page of the wedding room list by writing the page number and then the requested count
 * as 16-bit values; both default to 0 when left unset.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_C2S_RequestWeddingRoomList : GameMsgBase
    {
        public ushort m_RequestPage;
        public ushort m_nRequestCount;
        public GameMsg_C2S_RequestWeddingRoomList()
            : base(GameMsgType.MSG_C2S_RequestWeddingRoomList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_RequestPage);
            DataOut.PutUShort(m_nRequestCount);
            return true;
        }
    }
}

/*
 * Paged room list request. doEncode writes the page number as a uint and then the rooms per page
 * as a byte, so the page size runs from 0 to 255.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    public class GameMsg_C2S_GetFairyRoomList : GameMsgBase
    {
        public uint m_nPage;
        public byte m_nRoomPerPage;

        public GameMsg_C2S_GetFairyRoomList()
            : base(GameMsgType.MSG_C2S_GetFairyLandRoomList)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nPage);
            DataOut.PutByte(m_nRoomPerPage);
            return true;
        }
    }
}

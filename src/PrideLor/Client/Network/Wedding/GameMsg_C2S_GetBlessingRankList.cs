/*
 * Requests one page of the blessing ranking. doEncode writes the page index before the page size,
 * the reverse of the field order; the index defaults to 1 and the size to 0.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_C2S_GetBlessingRankList : GameMsgBase
    {
        public ushort m_everyPageCount;
        public ushort m_pageIndex = 1;
        public GameMsg_C2S_GetBlessingRankList()
            : base(GameMsgType.MSG_C2S_GetBlessingRankList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_pageIndex);
            DataOut.PutUShort(m_everyPageCount);
            return true;
        }
    }
}

/*
 * Decodes one page of the wedding room list: the current page, the total count, and then a 16-bit
 * count of WeddingRoomBriefInfo records, each of which decodes itself from the same buffer in
 * turn.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_RequestWeddingRoomListRes : GameMsgBase
    {
        public ushort m_nCurPage;
        public ushort m_nTotalCount;
        public List<WeddingRoomBriefInfo> m_RoomInfoList = new List<WeddingRoomBriefInfo>();

        public GameMsg_S2C_RequestWeddingRoomListRes()
            : base(GameMsgType.MSG_S2C_RequestWeddingRoomListRes)
        {

        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetUShort();
            m_nTotalCount = DataIn.GetUShort();
            // Only this count drives the loop, and m_nTotalCount is just stored. With a count of 0
            // the list stays empty and decoding ends after the three header values.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                WeddingRoomBriefInfo tmp = new WeddingRoomBriefInfo();
                tmp.DoDecode(DataIn);
                m_RoomInfoList.Add(tmp);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestWeddingRoomListRes();
        }
    }
}

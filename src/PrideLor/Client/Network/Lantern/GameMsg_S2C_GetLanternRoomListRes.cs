/*
 * Decodes one page of the lantern room list: the page number, a total, then a ushort-counted list
 * of brief room entries.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// One page of the lobby's lantern room list.
    /// </summary>
    public class GameMsg_S2C_GetLanternRoomListRes : GameMsgBase
    {
        public ushort m_nCurPage;
        public ushort m_nTotalCount;
        public List<LanternRoomBriefInfo> m_RoomInfoList = new List<LanternRoomBriefInfo>();

        public GameMsg_S2C_GetLanternRoomListRes()
            : base(GameMsgType.MSG_S2C_GetLanternRoomListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetUShort();
            // This value is separate from the entry count read next; only that entry count decides
            // how many LanternRoomBriefInfo entries are read.
            m_nTotalCount = DataIn.GetUShort();
            ushort count = DataIn.GetUShort();
            // When the count is 0, m_RoomInfoList stays empty for this page.
            for (int i = 0; i < count; ++i)
            {
                LanternRoomBriefInfo info = new LanternRoomBriefInfo();
                info.doDecode(DataIn);
                m_RoomInfoList.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLanternRoomListRes();
        }
    }
}

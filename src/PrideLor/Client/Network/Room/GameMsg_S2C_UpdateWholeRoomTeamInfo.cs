/*
 * Decodes the whole room's team layout: one mode byte, then a 2-byte count followed by that many
 * RoleRoomTeamInfo records, each decoding itself from the shared buffer in sequence.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The room's dance mode and every dancer's team.
    /// </summary>
    public class GameMsg_S2C_UpdateWholeRoomTeamInfo : GameMsgBase
    {
        public byte m_RoomDanceMode;
        public List<RoleRoomTeamInfo> m_ListRoleRoomTeamInfo = new List<RoleRoomTeamInfo>();

        public GameMsg_S2C_UpdateWholeRoomTeamInfo()
            : base(GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The mode byte comes before the count. Reading the count first would take the mode
            // byte as part of it.
            m_RoomDanceMode = DataIn.GetByte();
            // Clearing stops a reused instance from mixing an earlier message's dancers with this
            // one.
            m_ListRoleRoomTeamInfo.Clear();
            ushort ListRoleRoomTeamInfoCount = DataIn.GetUShort();
            for (int i = 0; i < ListRoleRoomTeamInfoCount; i++)
            {
                RoleRoomTeamInfo info = new RoleRoomTeamInfo();
                info.doDecode(DataIn);
                m_ListRoleRoomTeamInfo.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateWholeRoomTeamInfo();
        }
    }
}

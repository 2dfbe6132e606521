/*
 * Decodes one dancer's team record by passing the buffer straight to RoleRoomTeamInfo.doDecode,
 * which reads all of that record's bytes.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// One dancer's new team.
    /// </summary>
    public class GameMsg_S2C_UpdateRoleRoomTeamInfo : GameMsgBase
    {
        public RoleRoomTeamInfo m_RoleTeamInfo;

        public GameMsg_S2C_UpdateRoleRoomTeamInfo()
            : base(GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A new RoleRoomTeamInfo is built on every decode, so a reference taken from an
            // earlier message keeps its old values.
            m_RoleTeamInfo = new RoleRoomTeamInfo();
            m_RoleTeamInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateRoleRoomTeamInfo();
        }
    }
}

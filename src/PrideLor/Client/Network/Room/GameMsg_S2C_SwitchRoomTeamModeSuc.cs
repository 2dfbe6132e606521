/*
 * Decodes a single byte into m_TeamType, and that byte is the entire payload this class reads.
 * CreateMsg hands out a new, empty instance for each message.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The room's new dance mode (a RoomDanceMode byte).
    /// </summary>
    public class GameMsg_S2C_SwitchRoomTeamModeSuc : GameMsgBase
    {
        public byte m_TeamType;

        public GameMsg_S2C_SwitchRoomTeamModeSuc()
            : base(GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_TeamType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchRoomTeamModeSuc();
        }
    }
}

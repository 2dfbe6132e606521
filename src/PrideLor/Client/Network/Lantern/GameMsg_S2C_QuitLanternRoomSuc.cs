using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The player left the lantern room; how and where to (quit type, destination, the kicked
    /// role).
    /// </summary>
    public class GameMsg_S2C_QuitLanternRoomSuc : GameMsgBase
    {
        public RoomQuitInfo m_QuitInfo = new RoomQuitInfo();

        public GameMsg_S2C_QuitLanternRoomSuc()
            : base(GameMsgType.MSG_S2C_QuitLanternRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_QuitInfo.m_nQuitType = DataIn.GetByte();
            m_QuitInfo.m_nQuitTo = DataIn.GetByte();
            m_QuitInfo.m_nRoleIDKicked = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitLanternRoomSuc();
        }
    }
}

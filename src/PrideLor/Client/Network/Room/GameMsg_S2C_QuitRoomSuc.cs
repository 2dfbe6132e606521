/*
 * Decodes the server's quit confirmation into a new RoomQuitInfo from a quit type byte, a
 * destination byte and the id of the kicked role.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_S2C_QuitRoomSuc : GameMsgBase
    {
        public GameMsg_S2C_QuitRoomSuc()
            : base(GameMsgType.MSG_S2C_QuitRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A new RoomQuitInfo is created on each decode, and the three reads fill its fields
            // directly in wire order.
            m_QuitInfo = new RoomQuitInfo();
            m_QuitInfo.m_nQuitType = DataIn.GetByte();
            m_QuitInfo.m_nQuitTo = DataIn.GetByte();
            m_QuitInfo.m_nRoleIDKicked = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitRoomSuc();
        }

        public RoomQuitInfo m_QuitInfo;
    }
}

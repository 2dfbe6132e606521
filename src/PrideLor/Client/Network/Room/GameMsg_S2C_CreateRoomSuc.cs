/*
 * Decodes the full description of a room the player just made. All parsing is handed to
 * RoomWholeInfo.doDecode.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The room the player made, whole.
    /// </summary>
    public class GameMsg_S2C_CreateRoomSuc : GameMsgBase
    {
        public RoomWholeInfo m_RoomInfo;

        public GameMsg_S2C_CreateRoomSuc()
            : base(GameMsgType.MSG_S2C_CreateRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A new RoomWholeInfo is made on each decode, so any earlier value is replaced rather
            // than merged.
            m_RoomInfo = new RoomWholeInfo();
            m_RoomInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateRoomSuc();
        }
    }
}

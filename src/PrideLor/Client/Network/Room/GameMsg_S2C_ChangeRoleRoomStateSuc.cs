/*
 * Decodes a seated player's state change. doDecode reads three bytes in order, room type, seat
 * position and new state, which together pick out one seat and its state.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// A seated player's new state.
    /// </summary>
    public class GameMsg_S2C_ChangeRoleRoomStateSuc : GameMsgBase
    {
        public byte m_nRoleRoomType;
        public byte m_nRoleRoomPos;
        public byte m_nRoleRoomState;

        public GameMsg_S2C_ChangeRoleRoomStateSuc()
            : base(GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The order here must match the server's layout, because each byte is taken straight
            // from the buffer.
            m_nRoleRoomType = DataIn.GetByte();
            m_nRoleRoomPos = DataIn.GetByte();
            m_nRoleRoomState = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoleRoomStateSuc();
        }
    }
}

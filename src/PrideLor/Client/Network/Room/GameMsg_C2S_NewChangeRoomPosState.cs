/*
 * Writes the same three bytes in the same order as GameMsg_C2S_ChangeRoomPosState: room type, seat
 * position, state. Only the message type handed to the base constructor differs.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// As GameMsg_C2S_ChangeRoomPosState, for the new rooms.
    /// </summary>
    public class GameMsg_C2S_NewChangeRoomPosState : GameMsgBase
    {
        public byte m_nRoleRoomType;
        public byte m_nRoleRoomPos;
        public byte m_nRoomPosState;

        public GameMsg_C2S_NewChangeRoomPosState()
            : base(GameMsgType.MSG_C2S_NewChangeRoomPosState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoleRoomType);
            DataOut.PutByte(m_nRoleRoomPos);
            DataOut.PutByte(m_nRoomPosState);
            return true;
        }
    }
}

/*
 * Builds the request to open or close one seat. doEncode writes the room type, the seat position
 * and the new state as three single bytes, and GameMsg_S2C_ChangeRoomPosStateSuc reads the same
 * three back.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Opens or closes a place of the room (0 closed, 1 open).
    /// </summary>
    public class GameMsg_C2S_ChangeRoomPosState : GameMsgBase
    {
        public byte m_nRoleRoomType;
        public byte m_nRoleRoomPos;
        public byte m_nRoomPosState;

        public GameMsg_C2S_ChangeRoomPosState()
            : base(GameMsgType.MSG_C2S_ChangeRoomPosState)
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

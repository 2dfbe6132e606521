/*
 * Client request to change the player's state in a room, written as two bytes: the room type, then
 * the role room state.
 */
namespace PrideLor.Client.Network.Room
{
    public class GameMsg_C2S_NewChangeRoleRoomState : GameMsgBase
    {
        public GameMsg_C2S_NewChangeRoleRoomState()
            : base(GameMsgType.MSG_C2S_NewChangeRoleRoomState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            DataOut.PutByte(m_nRoleRoomState);
            return true;
        }

        public byte m_nRoomType;
        public byte m_nRoleRoomState;
    }
}

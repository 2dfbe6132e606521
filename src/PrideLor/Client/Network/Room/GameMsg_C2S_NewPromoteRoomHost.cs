/*
 * Client request to name a new room host, sent as two bytes: the target's room type, then their
 * position in the room.
 */
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_C2S_NewPromoteRoomHost : GameMsgBase
    {
        public GameMsg_C2S_NewPromoteRoomHost()
            : base(GameMsgType.MSG_C2S_NewPromoteRoomHost)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nNewHostRoleRoomType);
            DataOut.PutByte(m_nNewHostRoleRoomPos);

            return true;
        }

        public byte m_nNewHostRoleRoomType;
        public byte m_nNewHostRoleRoomPos;
    }
}

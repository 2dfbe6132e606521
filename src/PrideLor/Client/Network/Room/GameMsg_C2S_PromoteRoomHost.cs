namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The host hands the room to the player at a place of the room.
    /// </summary>
    public class GameMsg_C2S_PromoteRoomHost : GameMsgBase
    {
        public byte m_nNewHostRoleRoomType;
        public byte m_nNewHostRoleRoomPos;

        public GameMsg_C2S_PromoteRoomHost()
            : base(GameMsgType.MSG_C2S_PromoteRoomHost)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nNewHostRoleRoomType);
            DataOut.PutByte(m_nNewHostRoleRoomPos);
            return true;
        }
    }
}

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The host puts the player at a place of the room out of it.
    /// </summary>
    public class GameMsg_C2S_KickPlayer : GameMsgBase
    {
        public byte m_nRoleRoomType;
        public byte m_nRoleRoomPos;
        public uint m_nRoleID;

        public GameMsg_C2S_KickPlayer()
            : base(GameMsgType.MSG_C2S_KickPlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoleRoomType);
            DataOut.PutByte(m_nRoleRoomPos);
            DataOut.PutUInt(m_nRoleID);
            return true;
        }
    }
}

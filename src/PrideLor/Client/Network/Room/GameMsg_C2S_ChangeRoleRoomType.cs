namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The player asks to dance or to watch (a RoleRoomType byte).
    /// </summary>
    public class GameMsg_C2S_ChangeRoleRoomType : GameMsgBase
    {
        public byte m_nRoleRoomType;

        public GameMsg_C2S_ChangeRoleRoomType()
            : base(GameMsgType.MSG_C2S_ChangeRoleRoomType)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoleRoomType);
            return true;
        }
    }
}

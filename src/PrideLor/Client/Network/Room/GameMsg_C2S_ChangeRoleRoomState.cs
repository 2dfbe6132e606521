namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The dancer is ready or waits again (a RoleRoomState byte).
    /// </summary>
    public class GameMsg_C2S_ChangeRoleRoomState : GameMsgBase
    {
        public byte m_nRoleRoomState;

        public GameMsg_C2S_ChangeRoleRoomState()
            : base(GameMsgType.MSG_C2S_ChangeRoleRoomState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoleRoomState);
            return true;
        }
    }
}

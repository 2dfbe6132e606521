namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Invites a role into the player's dance group.
    /// </summary>
    public class GameMsg_C2S_InviteDanceGroupMember : GameMsgBase
    {
        public uint m_nInviteeRoleID;

        public GameMsg_C2S_InviteDanceGroupMember()
            : base(GameMsgType.MSG_C2S_InviteDanceGroupMember)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nInviteeRoleID);
            return true;
        }
    }
}

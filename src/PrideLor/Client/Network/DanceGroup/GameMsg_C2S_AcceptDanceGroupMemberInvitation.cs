namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Accepts the invitation into a dance group from the player who sent it.
    /// </summary>
    public class GameMsg_C2S_AcceptDanceGroupMemberInvitation : GameMsgBase
    {
        public uint m_DanceGroupId;
        public string m_InviterName = string.Empty;

        public GameMsg_C2S_AcceptDanceGroupMemberInvitation()
            : base(GameMsgType.MSG_C2S_AcceptDanceGroupMemberInvitation)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_DanceGroupId);
            DataOut.PutString(m_InviterName);
            return true;
        }
    }
}

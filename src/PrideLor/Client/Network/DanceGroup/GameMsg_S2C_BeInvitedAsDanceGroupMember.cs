/*
 * Decodes a server notice with a fixed wire order: a uint group id, then two length-prefixed
 * strings, the group name first and the inviter's name second.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// An invitation into a dance group: who invites, into which group.
    /// </summary>
    public class GameMsg_S2C_BeInvitedAsDanceGroupMember : GameMsgBase
    {
        public uint m_DanceGroupId;
        public string m_DanceGroupName = string.Empty;
        public string m_InviterName = string.Empty;

        public GameMsg_S2C_BeInvitedAsDanceGroupMember()
            : base(GameMsgType.MSG_S2C_BeInvitedAsDanceGroupMember)
        {
        }

        /// <summary>
        /// Both names are strings, so swapping these two reads would still decode without error and
        /// silently swap the names. Returns true in every case.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_DanceGroupId = DataIn.GetUInt();
            m_DanceGroupName = DataIn.GetPerfixString();
            m_InviterName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BeInvitedAsDanceGroupMember();
        }
    }
}

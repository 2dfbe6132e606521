/*
 * Decodes a server reply whose whole body is one byte holding the result code; nothing else is
 * read.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The result of accepting a group's invitation (EAcceptDanceGroupMemberResult).
    /// </summary>
    public class GameMsg_S2C_AcceptDanceGroupMemberInvitationResult : GameMsgBase
    {
        /// <summary>
        /// Kept as the raw byte from the wire. Nothing in this class maps it to an enum value.
        /// </summary>
        public byte m_nError;

        public GameMsg_S2C_AcceptDanceGroupMemberInvitationResult()
            : base(GameMsgType.MSG_S2C_AcceptDanceGroupMemberInvitationResult)
        {
        }

        /// <summary>
        /// Reads exactly one byte and always returns true, even when the code reports a failure.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AcceptDanceGroupMemberInvitationResult();
        }
    }
}

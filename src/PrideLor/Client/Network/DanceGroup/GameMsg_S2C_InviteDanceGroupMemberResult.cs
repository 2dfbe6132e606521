/*
 * Decodes a server reply whose whole body is one byte holding the result code.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The result of inviting a member (EInviteDanceGroupMemberResult).
    /// </summary>
    public class GameMsg_S2C_InviteDanceGroupMemberResult : GameMsgBase
    {
        /// <summary>
        /// Kept as the raw byte from the wire. Nothing in this class maps it to an enum value.
        /// </summary>
        public byte m_nError;

        public GameMsg_S2C_InviteDanceGroupMemberResult()
            : base(GameMsgType.MSG_S2C_InviteDanceGroupMemberResult)
        {
        }

        /// <summary>
        /// Reads exactly one byte and always returns true, even for a failure code.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteDanceGroupMemberResult();
        }
    }
}

/*
 * Decodes a bool followed by a ushort count.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The reply to GameMsg_C2S_ReplyRequestListEnterDanceGroup: allowed or refused, and how many
    /// were let in.
    /// </summary>
    public class GameMsg_S2C_ReplyRequestListEnterDanceGroupResult : GameMsgBase
    {
        public bool m_bAllow;
        /// <summary>
        /// Read whatever m_bAllow holds, so a refusal still carries a count on the wire.
        /// </summary>
        public ushort m_nAllowCount;

        public GameMsg_S2C_ReplyRequestListEnterDanceGroupResult()
            : base(GameMsgType.MSG_S2C_ReplyRequestListEnterDanceGroupResult)
        {
        }

        /// <summary>
        /// The bool comes before the count, and the method always returns true.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bAllow = DataIn.GetBool();
            m_nAllowCount = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReplyRequestListEnterDanceGroupResult();
        }
    }
}

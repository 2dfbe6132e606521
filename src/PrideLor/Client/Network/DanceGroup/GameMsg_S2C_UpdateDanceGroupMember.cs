/*
 * Reads one changed member by passing the buffer to DanceGroupMember.doDecode on a field created
 * at construction, so m_MemberInfo is never null; CreateMsg returns a new instance each call.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A member whose entry changed.
    /// </summary>
    public class GameMsg_S2C_UpdateDanceGroupMember : GameMsgBase
    {
        public DanceGroupMember m_MemberInfo = new DanceGroupMember();

        public GameMsg_S2C_UpdateDanceGroupMember()
            : base(GameMsgType.MSG_S2C_UpdateDanceGroupMember)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MemberInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateDanceGroupMember();
        }
    }
}

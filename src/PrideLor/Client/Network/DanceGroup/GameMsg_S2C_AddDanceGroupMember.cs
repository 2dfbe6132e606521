/*
 * Decodes a server notice whose whole body is one DanceGroupMember, read by that type's own
 * doDecode.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A member who joined the group.
    /// </summary>
    public class GameMsg_S2C_AddDanceGroupMember : GameMsgBase
    {
        /// <summary>
        /// Created up front so that doDecode fills this object in place instead of replacing it.
        /// </summary>
        public DanceGroupMember m_MemberInfo = new DanceGroupMember();

        public GameMsg_S2C_AddDanceGroupMember()
            : base(GameMsgType.MSG_S2C_AddDanceGroupMember)
        {
        }

        /// <summary>
        /// Returns true whatever the member decoder does.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MemberInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AddDanceGroupMember();
        }
    }
}

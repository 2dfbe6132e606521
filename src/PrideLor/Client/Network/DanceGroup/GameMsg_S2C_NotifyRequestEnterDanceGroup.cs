/*
 * Decodes a server notice whose whole body is one ApplyMemberInfo, read by that type's own
 * doDecode.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A new application to join the group.
    /// </summary>
    public class GameMsg_S2C_NotifyRequestEnterDanceGroup : GameMsgBase
    {
        /// <summary>
        /// Created up front so that doDecode fills this object in place.
        /// </summary>
        public ApplyMemberInfo m_ApplyInfo = new ApplyMemberInfo();

        public GameMsg_S2C_NotifyRequestEnterDanceGroup()
            : base(GameMsgType.MSG_S2C_NotifyRequestEnterDanceGroup)
        {
        }

        /// <summary>
        /// Returns true whatever the application decoder does.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ApplyInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyRequestEnterDanceGroup();
        }
    }
}

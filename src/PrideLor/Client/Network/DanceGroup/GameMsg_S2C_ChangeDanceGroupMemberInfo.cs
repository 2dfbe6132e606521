/*
 * A bodiless server message bound to MSG_S2C_UpdateDanceGroupTitleNew. That type id, not the class
 * name, decides which message it stands for.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_ChangeDanceGroupMemberInfo : GameMsgBase
    {
        public GameMsg_S2C_ChangeDanceGroupMemberInfo()
            : base(GameMsgType.MSG_S2C_UpdateDanceGroupTitleNew)
        {
        }

        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeDanceGroupMemberInfo();
        }
    }
}

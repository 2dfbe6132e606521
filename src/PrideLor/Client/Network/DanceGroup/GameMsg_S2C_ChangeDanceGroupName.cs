/*
 * A bodiless server message bound to MSG_S2C_UpdateDanceGroupNameNew. That type id, not the class
 * name, decides what it matches.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_ChangeDanceGroupName : GameMsgBase
    {
        public GameMsg_S2C_ChangeDanceGroupName()
            : base(GameMsgType.MSG_S2C_UpdateDanceGroupNameNew)
        {
        }

        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeDanceGroupName();
        }
    }
}

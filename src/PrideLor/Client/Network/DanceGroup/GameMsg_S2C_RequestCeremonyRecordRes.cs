/*
 * A server message with no body: its type is all it carries.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_RequestCeremonyRecordRes : GameMsgBase
    {
        public GameMsg_S2C_RequestCeremonyRecordRes()
            : base(GameMsgType.MSG_S2C_RequestCeremonyRecordRes)
        {
        }

        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCeremonyRecordRes();
        }
    }
}

/*
 * A server message with no body: its type is all it carries to the client.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_DanceGroupBeRefuseRefresh : GameMsgBase
    {
        public GameMsg_S2C_DanceGroupBeRefuseRefresh()
            : base(GameMsgType.MSG_S2C_DanceGroupBeRefuseRefresh)
        {
        }

        /// <summary>
        /// Returns a new instance on every call, so no state is shared.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupBeRefuseRefresh();
        }
    }
}

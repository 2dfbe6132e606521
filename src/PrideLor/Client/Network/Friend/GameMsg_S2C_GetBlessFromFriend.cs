/*
 * Server message that carries no payload; it overrides no decode method, so its arrival is the
 * whole signal, and CreateMsg returns a new instance.
 */
namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_GetBlessFromFriend : GameMsgBase
    {
        public GameMsg_S2C_GetBlessFromFriend()
            : base(GameMsgType.MSG_S2C_GetBlessFromFriend)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetBlessFromFriend();
        }
    }
}

/*
 * Defines a server reply with no payload: it overrides no decode step, so only its type tag sets
 * it apart.
 */
namespace PrideLor.Client.Network.Login
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_Account_S2C_GetGameServersInfoRes : GameMsgBase
    {
        public GameMsg_Account_S2C_GetGameServersInfoRes()
            : base(GameMsgType.MSG_Account_S2C_GetGameServersInfoRes)
        {
        }

        /// <summary>
        /// Returns a new instance typed as GameMsgBase.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_Account_S2C_GetGameServersInfoRes();
        }
    }
}

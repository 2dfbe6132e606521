/*
 * Server message that declares only its type: no body is read here, and CreateMsg returns a new
 * instance each call.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_GetExtraActivityInfoSuc : GameMsgBase
    {
        public GameMsg_S2C_GetExtraActivityInfoSuc()
            : base(GameMsgType.MSG_S2C_GetExtraActivityInfoSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetExtraActivityInfoSuc();
        }
    }
}

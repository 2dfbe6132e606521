/*
 * Server message with only its type: it adds no decoding, and CreateMsg returns a new instance on
 * each call.
 */
namespace PrideLor.Client.Network.Charge
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_AcceptApplicationFail : GameMsgBase
    {
        public GameMsg_S2C_AcceptApplicationFail()
            : base(GameMsgType.MSG_S2C_AcceptApplicationFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AcceptApplicationFail();
        }
    }
}

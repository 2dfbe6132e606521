/*
 * A server message with no body of its own: no doDecode override, and CreateMsg gives a new
 * instance.
 */
namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_RequestPraiseRookieRes : GameMsgBase
    {
        public GameMsg_S2C_RequestPraiseRookieRes()
            : base(GameMsgType.MSG_S2C_RequestPraiseRookieRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestPraiseRookieRes();
        }
    }
}

/*
 * Server message with no body of its own: it adds no decode step, and CreateMsg returns a new
 * instance on each call.
 */
namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_FestivalWishFail : GameMsgBase
    {
        public GameMsg_S2C_FestivalWishFail()
            : base(GameMsgType.MSG_S2C_FestivalWishFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FestivalWishFail();
        }
    }
}

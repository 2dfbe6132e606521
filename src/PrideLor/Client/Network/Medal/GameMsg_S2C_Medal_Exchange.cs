/*
 * Declares a body-less server message, with no fields or doDecode; CreateMsg returns a new
 * instance.
 */
namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_Medal_Exchange : GameMsgBase
    {
        public GameMsg_S2C_Medal_Exchange()
            : base(GameMsgType.MSG_S2C_MEDAL_EXCHANGE)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Medal_Exchange();
        }
    }
}

/*
 * Declares an empty server message with no fields or doDecode; CreateMsg hands out a new instance.
 */
namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_GetGiftResult : GameMsgBase
    {
        public GameMsg_S2C_GetGiftResult()
            : base(GameMsgType.MSG_S2C_GetGiftResult)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetGiftResult();
        }
    }
}

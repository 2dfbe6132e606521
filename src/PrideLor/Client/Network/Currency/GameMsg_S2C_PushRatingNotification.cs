/*
 * A server message with no body: it adds no fields and no decoding, so only its type reaches the
 * client.
 */
namespace PrideLor.Client.Network.Currency
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_PushRatingNotification : GameMsgBase
    {
        public GameMsg_S2C_PushRatingNotification()
            : base(GameMsgType.MSG_S2C_PushRatingNotification)
        {
        }

        /// <summary>
        /// Returns a new instance on every call, so received messages never share state.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PushRatingNotification();
        }
    }
}

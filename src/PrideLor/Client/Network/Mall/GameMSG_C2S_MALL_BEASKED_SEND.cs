/*
 * Defines a client message with no payload: it overrides no encode step and adds nothing beyond
 * its type tag.
 */
namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMSG_C2S_MALL_BEASKED_SEND : GameMsgBase
    {
        public GameMSG_C2S_MALL_BEASKED_SEND()
            : base(GameMsgType.MSG_C2S_MALL_BEASKED_SEND)
        {
        }

        /// <summary>
        /// Returns a new instance typed as GameMsgBase.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_C2S_MALL_BEASKED_SEND();
        }
    }
}

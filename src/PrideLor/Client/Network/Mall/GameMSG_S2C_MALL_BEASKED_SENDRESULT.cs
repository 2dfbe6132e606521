/*
 * Defines a server reply with no payload: it overrides no decode step, so only its type tag sets
 * it apart.
 */
namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMSG_S2C_MALL_BEASKED_SENDRESULT : GameMsgBase
    {
        public GameMSG_S2C_MALL_BEASKED_SENDRESULT()
            : base(GameMsgType.MSG_S2C_MALL_BEASKED_SENDRESULT)
        {
        }

        /// <summary>
        /// Returns a new instance typed as GameMsgBase.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_MALL_BEASKED_SENDRESULT();
        }
    }
}

/*
 * Defines a server reply with no payload: it overrides no decode step, so only its type tag sets
 * it apart.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_RequestBuyTenTimesSuc : GameMsgBase
    {
        public GameMsg_S2C_RequestBuyTenTimesSuc()
            : base(GameMsgType.MSG_S2C_RequestBuyTenTimesSuc)
        {
        }

        /// <summary>
        /// Returns a new instance typed as GameMsgBase.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestBuyTenTimesSuc();
        }
    }
}

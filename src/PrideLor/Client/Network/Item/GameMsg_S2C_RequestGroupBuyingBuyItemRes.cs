/*
 * Defines a server reply with no payload: it overrides no decode step, so only its type tag sets
 * it apart.
 */
namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_RequestGroupBuyingBuyItemRes : GameMsgBase
    {
        public GameMsg_S2C_RequestGroupBuyingBuyItemRes()
            : base(GameMsgType.MSG_S2C_RequestGroupBuyingBuyItemRes)
        {
        }

        /// <summary>
        /// Returns a new instance typed as GameMsgBase.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestGroupBuyingBuyItemRes();
        }
    }
}

/*
 * A server message with no body: it adds no fields and overrides no decoding, so its type is all
 * it carries.
 */
namespace PrideLor.Client.Network.Charge
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_UpdateCumulativeRechargeNum : GameMsgBase
    {
        public GameMsg_S2C_UpdateCumulativeRechargeNum()
            : base(GameMsgType.MSG_S2C_UpdateCumulativeRechargeNum)
        {
        }

        /// <summary>
        /// Returns a new instance on every call, so no two received messages share state.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCumulativeRechargeNum();
        }
    }
}

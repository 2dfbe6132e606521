/*
 * An empty server message for the yearly VIP reward result; it carries no fields, and CreateMsg
 * builds it with its type.
 */
namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_GetYearVIPReward : GameMsgBase
    {
        public GameMsg_S2C_GetYearVIPReward()
            : base(GameMsgType.MSG_S2C_GetYearlyVIPRewardResult)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetYearVIPReward();
        }
    }
}

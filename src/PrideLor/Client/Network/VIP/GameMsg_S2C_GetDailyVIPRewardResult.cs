/*
 * An empty server message for the daily VIP reward result: it adds no fields and keeps the base
 * decode, so its type is its whole content.
 */
namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_GetDailyVIPRewardResult : GameMsgBase
    {
        public GameMsg_S2C_GetDailyVIPRewardResult()
            : base(GameMsgType.MSG_S2C_GetDailyVIPRewardResult)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetDailyVIPRewardResult();
        }
    }
}

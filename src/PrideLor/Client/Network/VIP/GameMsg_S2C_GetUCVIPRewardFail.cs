/*
 * An empty server message for a failed UC VIP reward claim; only its type identifies it, and
 * CreateMsg builds it.
 */
namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_GetUCVIPRewardFail : GameMsgBase
    {
        public GameMsg_S2C_GetUCVIPRewardFail()
            : base(GameMsgType.MSG_S2C_GainUCVIPRewardFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetUCVIPRewardFail();
        }
    }
}

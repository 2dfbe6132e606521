namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_GetCumulativeSpendRewardSuc : GameMsgBase
    {
        public GameMsg_S2C_GetCumulativeSpendRewardSuc()
            : base(GameMsgType.MSG_S2C_GetCumulativeSpendRewardSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCumulativeSpendRewardSuc();
        }
    }
}

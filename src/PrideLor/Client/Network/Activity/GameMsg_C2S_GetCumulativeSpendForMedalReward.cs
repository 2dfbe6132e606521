namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// 请求领取消费送勋章奖励: one byte, as the activity center sends it.
    /// </summary>
    public class GameMsg_C2S_GetCumulativeSpendForMedalReward : GameMsgBase
    {
        public byte m_nLevel;

        public GameMsg_C2S_GetCumulativeSpendForMedalReward()
            : base(GameMsgType.MSG_C2S_GetCumulativeSpendForMedalReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nLevel);
            return true;
        }
    }
}

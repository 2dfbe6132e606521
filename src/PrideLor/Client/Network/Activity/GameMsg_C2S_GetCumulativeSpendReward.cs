namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// 请求领取累计消费奖励: one byte, as the activity center sends it.
    /// </summary>
    public class GameMsg_C2S_GetCumulativeSpendReward : GameMsgBase
    {
        public byte m_nLevel;

        public GameMsg_C2S_GetCumulativeSpendReward()
            : base(GameMsgType.MSG_C2S_GetCumulativeSpendReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nLevel);
            return true;
        }
    }
}

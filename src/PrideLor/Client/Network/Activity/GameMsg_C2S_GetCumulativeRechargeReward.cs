namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// 请求领取累计充值奖励: one byte, as the activity center sends it.
    /// </summary>
    public class GameMsg_C2S_GetCumulativeRechargeReward : GameMsgBase
    {
        public byte m_nLevel;

        public GameMsg_C2S_GetCumulativeRechargeReward()
            : base(GameMsgType.MSG_C2S_GetCumulativeRechargeReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nLevel);
            return true;
        }
    }
}

/*
 * Asks to claim fan rewards. doEncode writes one unsigned 16-bit count, which the caller sets in
 * m_nCount before sending, as the whole payload.
 */
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 领取粉丝奖励次数 MSG_C2S_StarShow_GetFanRewards
    /// </summary>
    public class GameMsg_C2S_StarShow_GetFansRewards : GameMsgBase
    {
        public ushort m_nCount;

        public GameMsg_C2S_StarShow_GetFansRewards()
            : base(GameMsgType.MSG_C2S_StarShow_GetFanRewards)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nCount);
            return true;
        }
    }
}

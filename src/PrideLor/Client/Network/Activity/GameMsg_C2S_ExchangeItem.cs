namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// 请求道具兑换: one byte, as the activity center sends it.
    /// </summary>
    public class GameMsg_C2S_ExchangeItem : GameMsgBase
    {
        public byte m_nLevel;

        public GameMsg_C2S_ExchangeItem()
            : base(GameMsgType.MSG_C2S_ExchangeItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nLevel);
            return true;
        }
    }
}

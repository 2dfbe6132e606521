namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// 请求活动已读: one byte, as the activity center sends it.
    /// </summary>
    public class GameMsg_C2S_ReadActivity : GameMsgBase
    {
        public byte m_nType;

        public GameMsg_C2S_ReadActivity()
            : base(GameMsgType.MSG_C2S_ReadActivity)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            return true;
        }
    }
}

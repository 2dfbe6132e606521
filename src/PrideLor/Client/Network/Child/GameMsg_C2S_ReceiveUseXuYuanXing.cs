/*
 * Encodes m_IsAgree as one bool with PutBool, then returns the base class encode result; nothing
 * else is written for this request.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_C2S_ReceiveUseXuYuanXing : GameMsgBase
    {
        public bool m_IsAgree;

        public GameMsg_C2S_ReceiveUseXuYuanXing() : base(GameMsgType.MSG_C2S_ReceiveUseXuYuanXing)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(this.m_IsAgree);
            return base.doEncode(DataOut);
        }
    }
}

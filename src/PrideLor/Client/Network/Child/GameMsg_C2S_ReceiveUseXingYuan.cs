/*
 * Encodes the agree choice as a single bool with PutBool and returns whatever the base class
 * encode reports; the message has no other payload.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_C2S_ReceiveUseXingYuan : GameMsgBase
    {
        public bool m_IsAgree;

        public GameMsg_C2S_ReceiveUseXingYuan() : base(GameMsgType.MSG_C2S_ReceiveUseXingYuan)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(this.m_IsAgree);
            return base.doEncode(DataOut);
        }
    }
}

/*
 * Carries no fields: doEncode adds nothing to the buffer and passes back the base class encode
 * result.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_C2S_RequestUseXuYuanXing : GameMsgBase
    {
        public GameMsg_C2S_RequestUseXuYuanXing() : base(GameMsgType.MSG_C2S_RequestUseXuYuanXing)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return base.doEncode(DataOut);
        }
    }
}

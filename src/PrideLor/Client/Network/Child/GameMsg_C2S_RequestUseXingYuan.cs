/*
 * Request with no payload of its own: doEncode writes nothing here and returns the base class
 * encode result.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_C2S_RequestUseXingYuan : GameMsgBase
    {
        public GameMsg_C2S_RequestUseXingYuan() : base(GameMsgType.MSG_C2S_RequestUseXingYuan)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return base.doEncode(DataOut);
        }
    }
}

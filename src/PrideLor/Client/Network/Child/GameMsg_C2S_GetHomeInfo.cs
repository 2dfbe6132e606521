/*
 * Asks for home info. It writes no fields of its own and returns the base class encode result.
 */
namespace PrideLor.Client.Network.Child
{
    public class GameMsg_C2S_GetHomeInfo : GameMsgBase
    {
        public GameMsg_C2S_GetHomeInfo() : base(GameMsgType.MSG_C2S_GetHomeInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return base.doEncode(DataOut);
        }
    }
}

/*
 * Client-to-server message with no payload. The type passed to the base constructor is all it
 * carries, so doEncode writes nothing and only reports whether a buffer was supplied.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_C2S_SMCloseParclose : GameMsgBase
    {
        public GameMsg_C2S_SMCloseParclose()
            : base(GameMsgType.MSG_C2S_CloseParclose)
            {
                
            }

            public override bool doEncode(NetWriteBuffer DataOut)
            {
                if (DataOut != null)
                {
                    return true;
                }
                return false;
            }
    }
}

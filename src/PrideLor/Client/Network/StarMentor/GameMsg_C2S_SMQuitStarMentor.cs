/*
 * Client-to-server message that carries nothing beyond its type. doEncode writes no data and
 * reports success whenever a write buffer is present.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_C2S_SMQuitStarMentor : GameMsgBase
    {
        public GameMsg_C2S_SMQuitStarMentor()
            : base(GameMsgType.MSG_C2S_QuitStarMentor)
            {
                
            }

            public override bool doEncode(NetWriteBuffer DataOut)
            {
                if ( DataOut != null )
                {
                    return true;
                }
                return false;
            }
    }
}

/*
 * Client-to-server refresh request with no fields. doEncode leaves the buffer untouched and
 * returns true for any non-null buffer.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_C2S_SMRefreshMentor : GameMsgBase
    {
        public GameMsg_C2S_SMRefreshMentor()
            : base(GameMsgType.MSG_C2S_RefreshMentor)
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

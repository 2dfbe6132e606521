/*
 * Client-to-server request with no fields. Only the base-class type identifies it, and doEncode
 * succeeds on any non-null buffer without writing bytes.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_C2S_SMMentorRank : GameMsgBase
    {
        public GameMsg_C2S_SMMentorRank()
            : base(GameMsgType.MSG_C2S_MentorRank)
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

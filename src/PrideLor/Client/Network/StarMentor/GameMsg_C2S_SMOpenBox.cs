/*
 * Client-to-server box-opening request without a payload. doEncode adds no bytes and returns false
 * only for a null write buffer.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_C2S_SMOpenBox : GameMsgBase
    {
        public GameMsg_C2S_SMOpenBox()
            : base(GameMsgType.MSG_C2S_StarMentorOpenBox)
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

/*
 * Client-to-server reward request with an empty body. The type given to the base constructor
 * identifies it, and doEncode returns false only when no buffer is passed.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_C2S_SMRankReward : GameMsgBase
    {
        public GameMsg_C2S_SMRankReward()
            : base(GameMsgType.MSG_C2S_MentorRankReward)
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

/*
 * Client-to-server request tagged MSG_C2S_InvitingMentor, whatever the class name suggests. It has
 * no body, so doEncode writes nothing and succeeds on any non-null buffer.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_C2S_StarMentorGetMentorList : GameMsgBase
    {
        public GameMsg_C2S_StarMentorGetMentorList()
            : base(GameMsgType.MSG_C2S_InvitingMentor)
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

/*
 * Client-to-server request with an empty body. The message type alone is sent, and doEncode
 * returns false only when the write buffer is null.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_C2S_SMInvitingFriend : GameMsgBase
    {
        public GameMsg_C2S_SMInvitingFriend()
            : base(GameMsgType.MSG_C2S_InvitingFriend)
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

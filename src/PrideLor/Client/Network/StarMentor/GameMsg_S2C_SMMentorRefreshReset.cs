/*
 * Server-to-client notice with no body. Its type is the whole message, and doDecode reads nothing,
 * succeeding on any non-null buffer.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_S2C_SMMentorRefreshReset : GameMsgBase
    {
        public GameMsg_S2C_SMMentorRefreshReset()
            : base(GameMsgType.MSG_S2C_MentorRefreshReset)
            {
                
            }

            public override bool doDecode(NetReadBuffer DataIn)
            {
                if ( DataIn != null )
                {
                    return true;
                }
                return false;
            }
    }
}

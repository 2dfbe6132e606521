/*
 * Server-to-client notice with an empty body. doDecode reads no bytes and reports success for any
 * non-null buffer.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_S2C_SMSyncParcloseClose : GameMsgBase
    {
        public GameMsg_S2C_SMSyncParcloseClose()
            : base(GameMsgType.MSG_S2C_SyncParcloseClose)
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

/*
 * Server-to-client reply holding one result code. doDecode reads an int and casts it to
 * StarMentorResult, or returns false without a buffer.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_S2C_SMRefreshMentorResult : GameMsgBase
    {
        public StarMentorResult m_Result;

        public GameMsg_S2C_SMRefreshMentorResult()
            : base(GameMsgType.MSG_S2C_RefreshMentorResult)
            {
                
            }

            public override bool doDecode(NetReadBuffer DataIn)
            {
                if ( DataIn != null )
                {
                    m_Result = (StarMentorResult)DataIn.GetInt();
                    return true;
                }
                return false;
            }
    }
}

/*
 * Server-to-client reply holding one result code. doDecode reads it as an int and casts it to
 * StarMentorResult, or returns false when no buffer is given.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_S2C_SMAcceptOrRefuseResult : GameMsgBase
    {
        public StarMentorResult m_Result;

        public GameMsg_S2C_SMAcceptOrRefuseResult()
            : base(GameMsgType.MSG_S2C_HostRespondResult)
            {
                
            }

            public override bool doDecode(NetReadBuffer DataIn)
            {
                if (DataIn != null)
                {
                    // The cast does not validate the value, so an int that matches no
                    // StarMentorResult member is stored unchanged.
                    m_Result = (StarMentorResult)DataIn.GetInt();
                    return true;
                }

                return false;
            }
    }
}

/*
 * Sends the bug report the player wrote as a single string, written by PutString as the message's
 * whole body.
 */
namespace PrideLor.Client.Network
{
    /// <summary>
    /// The bug report text the player wrote.
    /// </summary>
    public class GameMsg_C2S_Msg_BugReport : GameMsgBase
    {
        /// <summary>
        /// Starts empty, so a report whose text was never set still encodes.
        /// </summary>
        public string m_BugList = string.Empty;

        public GameMsg_C2S_Msg_BugReport()
            : base(GameMsgType.MSG_C2S_Msg_BugReport)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_BugList);
            return true;
        }
    }
}

/*
 * A client request whose only body is the new name, written as one string through PutString.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Asks to rename the group.
    /// </summary>
    public class GameMsg_C2S_RequestChangeDanceGroupName : GameMsgBase
    {
        /// <summary>
        /// Starts empty, so a name the caller never sets goes out as an empty string.
        /// </summary>
        public string m_strNewName = string.Empty;

        public GameMsg_C2S_RequestChangeDanceGroupName()
            : base(GameMsgType.MSG_C2S_RequestChangeDanceGroupName)
        {
        }

        /// <summary>
        /// No length or content check happens here; it always returns true.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strNewName);
            return true;
        }
    }
}

/*
 * Builds the request to rename the room and set its password. doEncode writes the name and then
 * the password as two strings.
 */
namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The room's new name and password.
    /// </summary>
    public class GameMsg_C2S_ChangeRoomInfo : GameMsgBase
    {
        /// <summary>
        /// Both strings start empty, so an unset field is still written as a string.
        /// </summary>
        public string m_strRoomName = string.Empty;
        public string m_strRoomPwd = string.Empty;

        public GameMsg_C2S_ChangeRoomInfo()
            : base(GameMsgType.MSG_C2S_ChangeRoomInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strRoomName);
            DataOut.PutString(m_strRoomPwd);
            return true;
        }
    }
}

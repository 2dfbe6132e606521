/*
 * Writes a friend application to the server: the target role id as a uint, then m_callTo as a
 * ushort, then m_bInsertMsgBox as a bool, in that order. The caller sets these public fields
 * before the message is encoded.
 */
namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Applies to be a player's friend.
    /// </summary>
    public class GameMsg_C2S_FriendApplication : GameMsgBase
    {
        public uint m_nRoleID;
        public ushort m_callTo;
        public bool m_bInsertMsgBox;

        public GameMsg_C2S_FriendApplication()
            : base(GameMsgType.MSG_C2S_FriendApplication)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutUShort(m_callTo);
            DataOut.PutBool(m_bInsertMsgBox);
            return true;
        }
    }
}

/*
 * Writes a remove-friend request whose only payload is the friend's role id as a uint, which the
 * caller sets before encoding.
 */
namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Removes a friend.
    /// </summary>
    public class GameMsg_C2S_RemoveFriend : GameMsgBase
    {
        public uint m_nRoleID;

        public GameMsg_C2S_RemoveFriend()
            : base(GameMsgType.MSG_C2S_RemoveFriend)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            return true;
        }
    }
}

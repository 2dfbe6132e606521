/*
 * Reads the removed friend's role id as one uint, the same single field RemoveFriend writes;
 * CreateMsg returns a new instance whose id stays 0 until decoded.
 */
namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// The friend was removed: the friend's role id.
    /// </summary>
    public class GameMsg_S2C_RemoveFriendSuc : GameMsgBase
    {
        public uint m_nRoleID;

        public GameMsg_S2C_RemoveFriendSuc()
            : base(GameMsgType.MSG_S2C_RemoveFriendSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveFriendSuc();
        }
    }
}

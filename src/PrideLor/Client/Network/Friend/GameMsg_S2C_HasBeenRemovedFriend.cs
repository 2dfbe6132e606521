/*
 * Reads a single uint role id, which stays 0 until doDecode runs; the layout matches
 * RemoveFriendSuc, and CreateMsg returns a new instance each call.
 */
namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// A friend removed the player: the friend's role id.
    /// </summary>
    public class GameMsg_S2C_HasBeenRemovedFriend : GameMsgBase
    {
        public uint m_nRoleID;

        public GameMsg_S2C_HasBeenRemovedFriend()
            : base(GameMsgType.MSG_S2C_HasBeenRemovedFriend)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_HasBeenRemovedFriend();
        }
    }
}

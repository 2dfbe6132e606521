/*
 * Reads the new friend into a FriendMsgInfo from the Friend namespace, which the using directive
 * brings in; the field is created up front so it is never null, and CreateMsg returns a new
 * instance.
 */
using PrideLor.Client.Network.Friend;

namespace PrideLor.Client.Network.Gene
{
    /// <summary>
    /// Someone took this player's friend request: the new friend.
    /// </summary>
    public class GameMsg_S2C_NotifyHasBeenAccepted : GameMsgBase
    {
        public FriendMsgInfo m_FriendInfo = new FriendMsgInfo();

        public GameMsg_S2C_NotifyHasBeenAccepted()
            : base(GameMsgType.MSG_S2C_NotityHasBeenAccepted)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FriendInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyHasBeenAccepted();
        }
    }
}

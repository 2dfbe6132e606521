/*
 * Reads the player just put on the black list into the same FriendMsgInfo record the friend
 * replies use, created up front so it is never null; CreateMsg returns a new instance.
 */
namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// A player went on the black list: the player.
    /// </summary>
    public class GameMsg_S2C_AddBlackListSuc : GameMsgBase
    {
        public FriendMsgInfo m_FriendInfo = new FriendMsgInfo();

        public GameMsg_S2C_AddBlackListSuc()
            : base(GameMsgType.MSG_S2C_AddBlackListSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FriendInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AddBlackListSuc();
        }
    }
}

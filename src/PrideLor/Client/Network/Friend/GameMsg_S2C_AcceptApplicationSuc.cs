/*
 * Reads the newly accepted friend by passing the buffer to FriendMsgInfo.doDecode on a field
 * created up front, so m_FriendInfo is never null; CreateMsg returns a new instance each call.
 */
namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// The application was accepted: the new friend.
    /// </summary>
    public class GameMsg_S2C_AcceptApplicationSuc : GameMsgBase
    {
        public FriendMsgInfo m_FriendInfo = new FriendMsgInfo();

        public GameMsg_S2C_AcceptApplicationSuc()
            : base(GameMsgType.MSG_S2C_AcceptApplicationSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FriendInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AcceptApplicationSuc();
        }
    }
}

/*
 * Decodes a friend update by passing the whole body to one FriendMsgInfo, which reads the fields
 * itself.
 */
namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// A friend's information changed: the friend as it is now.
    /// </summary>
    public class GameMsg_S2C_UpdateFriendInfo : GameMsgBase
    {
        public FriendMsgInfo m_FriendInfo = new FriendMsgInfo();

        public GameMsg_S2C_UpdateFriendInfo()
            : base(GameMsgType.MSG_S2C_UpdateFriendInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FriendInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            // Each call makes a new message with its own FriendMsgInfo, so decoded messages never
            // share friend data.
            return new GameMsg_S2C_UpdateFriendInfo();
        }
    }
}

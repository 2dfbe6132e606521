/*
 * Failure reply with no payload, registered under MSG_S2C_FriendApplicationFail; it overrides no
 * decode method, and CreateMsg returns a new instance each call.
 */
namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_SendFriendApplyFail : GameMsgBase
    {
        public GameMsg_S2C_SendFriendApplyFail()
            : base(GameMsgType.MSG_S2C_FriendApplicationFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendFriendApplyFail();
        }
    }
}

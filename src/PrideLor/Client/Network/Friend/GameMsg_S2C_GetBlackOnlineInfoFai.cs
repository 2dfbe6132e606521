/*
 * Failure reply with no payload, registered under MSG_S2C_GetBlackListOnlineInfoFail; it overrides
 * no decode method, and CreateMsg returns a new instance.
 */
namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_S2C_GetBlackOnlineInfoFai : GameMsgBase
    {
        public GameMsg_S2C_GetBlackOnlineInfoFai()
            : base(GameMsgType.MSG_S2C_GetBlackListOnlineInfoFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetBlackOnlineInfoFai();
        }
    }
}

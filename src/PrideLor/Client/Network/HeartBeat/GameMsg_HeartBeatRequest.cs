/*
 * Heartbeat message with no payload; the MSG_ACCOUNT_HeartBeatRequest type alone identifies it, it
 * has no encode or decode override, and CreateMsg returns a new instance.
 */
namespace PrideLor.Client.Network.HeartBeat
{
    /// <summary>
    /// Carries its message type only.
    /// </summary>
    public class GameMsg_HeartBeatRequest : GameMsgBase
    {
        public GameMsg_HeartBeatRequest()
            : base(GameMsgType.MSG_ACCOUNT_HeartBeatRequest)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_HeartBeatRequest();
        }
    }
}

namespace PrideLor.Client.Network.HeartBeat
{
    /// <summary>
    /// The answer to each heartbeat request; it carries its message type only.
    /// </summary>
    public class GameMsg_HeartBeatResponse : GameMsgBase
    {
        public GameMsg_HeartBeatResponse()
            : base(GameMsgType.MSG_ACCOUNT_HeartBeatResponse)
        {
        }
    }
}

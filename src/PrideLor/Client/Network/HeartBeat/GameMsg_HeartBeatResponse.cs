namespace PrideLor.Client.Network.HeartBeat
{
    /// <summary>
    /// Missing from the first commit and written from MainLogic, which sends it back for each
    /// heartbeat request: it carries its message type only.
    /// </summary>
    public class GameMsg_HeartBeatResponse : GameMsgBase
    {
        public GameMsg_HeartBeatResponse()
            : base(GameMsgType.MSG_ACCOUNT_HeartBeatResponse)
        {
        }
    }
}

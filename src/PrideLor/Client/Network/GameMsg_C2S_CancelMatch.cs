namespace PrideLor.Client.Network
{
    /// <summary>
    /// Stops waiting for a match; it has no body.
    /// </summary>
    public class GameMsg_C2S_CancelMatch : GameMsgBase
    {
        public GameMsg_C2S_CancelMatch()
            : base(GameMsgType.MSG_C2S_CancelMatch)
        {
        }
    }
}

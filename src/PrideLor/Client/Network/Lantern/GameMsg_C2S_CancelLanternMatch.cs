namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Stops waiting for a lantern match; it has no body.
    /// </summary>
    public class GameMsg_C2S_CancelLanternMatch : GameMsgBase
    {
        public GameMsg_C2S_CancelLanternMatch()
            : base(GameMsgType.MSG_C2S_CancelLanternMatch)
        {
        }
    }
}

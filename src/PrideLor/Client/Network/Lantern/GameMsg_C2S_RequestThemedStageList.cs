namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Missing from the first commit and written from its senders (LanternControl): asks for the
    /// themed plots' zones; it has no body.
    /// </summary>
    public class GameMsg_C2S_RequestThemedStageList : GameMsgBase
    {
        public GameMsg_C2S_RequestThemedStageList()
            : base(GameMsgType.MSG_C2S_RequestThemedStageList)
        {
        }
    }
}

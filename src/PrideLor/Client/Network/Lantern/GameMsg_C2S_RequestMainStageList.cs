namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Missing from the first commit and written from its senders (LanternControl): asks for the
    /// main plot's zones; it has no body.
    /// </summary>
    public class GameMsg_C2S_RequestMainStageList : GameMsgBase
    {
        public GameMsg_C2S_RequestMainStageList()
            : base(GameMsgType.MSG_C2S_RequestMainStageList)
        {
        }
    }
}

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Asks for the main plot's zones; it has no body.
    /// </summary>
    public class GameMsg_C2S_RequestMainStageList : GameMsgBase
    {
        public GameMsg_C2S_RequestMainStageList()
            : base(GameMsgType.MSG_C2S_RequestMainStageList)
        {
        }
    }
}

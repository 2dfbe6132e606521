namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Asks for the themed plots' zones; it has no body.
    /// </summary>
    public class GameMsg_C2S_RequestThemedStageList : GameMsgBase
    {
        public GameMsg_C2S_RequestThemedStageList()
            : base(GameMsgType.MSG_C2S_RequestThemedStageList)
        {
        }
    }
}

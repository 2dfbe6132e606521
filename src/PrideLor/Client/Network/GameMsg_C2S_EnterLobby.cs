namespace PrideLor.Client.Network
{
    /// <summary>
    /// The player opens the lobby; it has no body.
    /// </summary>
    public class GameMsg_C2S_EnterLobby : GameMsgBase
    {
        public GameMsg_C2S_EnterLobby()
            : base(GameMsgType.MSG_C2S_EnterLobby)
        {
        }
    }
}

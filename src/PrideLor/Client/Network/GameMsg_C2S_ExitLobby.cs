namespace PrideLor.Client.Network
{
    /// <summary>
    /// The player leaves the lobby; it has no body.
    /// </summary>
    public class GameMsg_C2S_ExitLobby : GameMsgBase
    {
        public GameMsg_C2S_ExitLobby()
            : base(GameMsgType.MSG_C2S_ExitLobby)
        {
        }
    }
}

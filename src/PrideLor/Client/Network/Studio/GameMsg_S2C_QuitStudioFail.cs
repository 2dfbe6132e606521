namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Leaving the studio failed. The body is empty.
    /// </summary>
    public class GameMsg_S2C_QuitStudioFail : GameMsgBase
    {
        public GameMsg_S2C_QuitStudioFail() : base(GameMsgType.MSG_S2C_QuitStudioFail) { }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitStudioFail();
        }
    }
}

namespace PrideLor.Client.Network.Studio
{
    /// <summary>
    /// Our invitation into the studio went out. The body is empty.
    /// </summary>
    public class GameMsg_S2C_InviteStudioPlayerSuc : GameMsgBase
    {
        public GameMsg_S2C_InviteStudioPlayerSuc() : base(GameMsgType.MSG_S2C_InviteStudioPlayerSuc) { }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteStudioPlayerSuc();
        }
    }
}

namespace PrideLor.Client.Network.Login
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_LoginResult : GameMsgBase
    {
        public GameMsg_LoginResult()
            : base(GameMsgType.MSG_ACCOUNT_LoginResult)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_LoginResult();
        }
    }
}

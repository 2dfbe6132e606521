namespace PrideLor.Client.Network.Login
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_CreateAccountRes : GameMsgBase
    {
        public GameMsg_S2C_CreateAccountRes()
            : base(GameMsgType.MSG_ACCOUNT_CreateAccountResult)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateAccountRes();
        }
    }
}

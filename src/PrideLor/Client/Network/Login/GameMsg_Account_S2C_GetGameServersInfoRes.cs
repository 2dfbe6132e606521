namespace PrideLor.Client.Network.Login
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_Account_S2C_GetGameServersInfoRes : GameMsgBase
    {
        public GameMsg_Account_S2C_GetGameServersInfoRes()
            : base(GameMsgType.MSG_Account_S2C_GetGameServersInfoRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_Account_S2C_GetGameServersInfoRes();
        }
    }
}

namespace PrideLor.Client.Network.Gene
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_AskPlayInfo : GameMsgBase
    {
        public GameMsg_S2C_AskPlayInfo()
            : base(GameMsgType.MSG_S2C_GetRoleInfo)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AskPlayInfo();
        }
    }
}

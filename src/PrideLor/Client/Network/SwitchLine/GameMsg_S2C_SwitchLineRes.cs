namespace PrideLor.Client.Network.SwitchLine
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_SwitchLineRes : GameMsgBase
    {
        public GameMsg_S2C_SwitchLineRes()
            : base(GameMsgType.MSG_S2C_SwitchLineRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchLineRes();
        }
    }
}

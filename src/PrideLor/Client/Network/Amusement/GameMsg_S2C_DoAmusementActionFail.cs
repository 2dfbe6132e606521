namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_DoAmusementActionFail : GameMsgBase
    {
        public GameMsg_S2C_DoAmusementActionFail()
            : base(GameMsgType.MSG_S2C_DoAmusementActionFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DoAmusementActionFail();
        }
    }
}

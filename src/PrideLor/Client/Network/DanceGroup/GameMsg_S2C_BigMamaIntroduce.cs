namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_BigMamaIntroduce : GameMsgBase
    {
        public GameMsg_S2C_BigMamaIntroduce()
            : base(GameMsgType.MSG_S2C_BigMamaIntroduce)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BigMamaIntroduce();
        }
    }
}

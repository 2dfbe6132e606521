namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_UpdateLanternTargetScore : GameMsgBase
    {
        public GameMsg_S2C_UpdateLanternTargetScore()
            : base(GameMsgType.MSG_S2C_UpdateLanternTargetScore)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateLanternTargetScore();
        }
    }
}

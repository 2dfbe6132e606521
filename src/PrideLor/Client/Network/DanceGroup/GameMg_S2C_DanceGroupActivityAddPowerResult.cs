namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMg_S2C_DanceGroupActivityAddPowerResult : GameMsgBase
    {
        public GameMg_S2C_DanceGroupActivityAddPowerResult()
            : base(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerResult)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMg_S2C_DanceGroupActivityAddPowerResult();
        }
    }
}

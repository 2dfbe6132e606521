namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMSG_S2C_LevelUpReward : GameMsgBase
    {
        public GameMSG_S2C_LevelUpReward()
            : base(GameMsgType.MSG_S2C_LevelUpReward)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_LevelUpReward();
        }
    }
}

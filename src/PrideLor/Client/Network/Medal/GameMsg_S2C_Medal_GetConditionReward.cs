namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_Medal_GetConditionReward : GameMsgBase
    {
        public GameMsg_S2C_Medal_GetConditionReward()
            : base(GameMsgType.MSG_S2C_GET_MEDAL)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Medal_GetConditionReward();
        }
    }
}

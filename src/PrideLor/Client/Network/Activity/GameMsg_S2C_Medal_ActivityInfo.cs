namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_Medal_ActivityInfo : GameMsgBase
    {
        public GameMsg_S2C_Medal_ActivityInfo()
            : base(GameMsgType.MSG_S2C_MEDAL_ACT_INFO)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Medal_ActivityInfo();
        }
    }
}

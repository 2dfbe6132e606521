namespace PrideLor.Client.Network
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_RemoveDesireItemFail : GameMsgBase
    {
        public GameMsg_S2C_RemoveDesireItemFail()
            : base(GameMsgType.MSG_S2C_MALL_REMOVE_DESIRE_FAIL)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveDesireItemFail();
        }
    }
}

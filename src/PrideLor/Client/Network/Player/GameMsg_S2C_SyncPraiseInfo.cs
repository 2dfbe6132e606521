namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_SyncPraiseInfo : GameMsgBase
    {
        public GameMsg_S2C_SyncPraiseInfo()
            : base(GameMsgType.MSG_S2C_SyncPraiseInfo)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncPraiseInfo();
        }
    }
}

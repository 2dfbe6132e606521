namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_RefreshItem : GameMsgBase
    {
        public GameMsg_S2C_RefreshItem()
            : base(GameMsgType.MSG_S2C_RefreshItem)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshItem();
        }
    }
}

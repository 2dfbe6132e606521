namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_C2S_UseItem : GameMsgBase
    {
        public GameMsg_C2S_UseItem()
            : base(GameMsgType.MSG_C2S_UseItem)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_UseItem();
        }
    }
}

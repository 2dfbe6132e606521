namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_C2S_MallRenewItem : GameMsgBase
    {
        public GameMsg_C2S_MallRenewItem()
            : base(GameMsgType.MSG_C2S_MALL_RENEW)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallRenewItem();
        }
    }
}

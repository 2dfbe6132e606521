namespace PrideLor.Client.Network.Currency
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_PushRatingNotification : GameMsgBase
    {
        public GameMsg_S2C_PushRatingNotification()
            : base(GameMsgType.MSG_S2C_PushRatingNotification)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PushRatingNotification();
        }
    }
}

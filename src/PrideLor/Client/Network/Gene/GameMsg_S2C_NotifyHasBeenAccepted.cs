namespace PrideLor.Client.Network.Gene
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_NotifyHasBeenAccepted : GameMsgBase
    {
        public GameMsg_S2C_NotifyHasBeenAccepted()
            : base(GameMsgType.MSG_S2C_NotityHasBeenAccepted)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyHasBeenAccepted();
        }
    }
}

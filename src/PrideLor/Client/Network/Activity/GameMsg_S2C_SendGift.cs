namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_SendGift : GameMsgBase
    {
        public GameMsg_S2C_SendGift()
            : base(GameMsgType.MSG_S2C_SendGift)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendGift();
        }
    }
}

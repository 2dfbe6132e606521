namespace PrideLor.Client.Network.Intimacy
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_RoomIntimacyNoticy : GameMsgBase
    {
        public GameMsg_S2C_RoomIntimacyNoticy()
            : base(GameMsgType.MSG_S2C_RoomIntimacyNoticy)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RoomIntimacyNoticy();
        }
    }
}

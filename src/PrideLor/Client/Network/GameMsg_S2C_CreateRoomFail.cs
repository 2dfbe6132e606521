namespace PrideLor.Client.Network
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_CreateRoomFail : GameMsgBase
    {
        public GameMsg_S2C_CreateRoomFail()
            : base(GameMsgType.MSG_S2C_CreateRoomFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateRoomFail();
        }
    }
}

namespace PrideLor.Client.Network
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_EnterRoomFail : GameMsgBase
    {
        public GameMsg_S2C_EnterRoomFail()
            : base(GameMsgType.MSG_S2C_EnterRoomFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterRoomFail();
        }
    }
}

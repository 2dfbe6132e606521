namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_ChangeRoomInfoSuc : GameMsgBase
    {
        public GameMsg_S2C_ChangeRoomInfoSuc()
            : base(GameMsgType.MSG_S2C_ChangeRoomInfoSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoomInfoSuc();
        }
    }
}

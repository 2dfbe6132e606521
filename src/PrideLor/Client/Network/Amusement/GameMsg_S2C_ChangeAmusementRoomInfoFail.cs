namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_ChangeAmusementRoomInfoFail : GameMsgBase
    {
        public GameMsg_S2C_ChangeAmusementRoomInfoFail()
            : base(GameMsgType.MSG_S2C_ChangeAmuseRoomInfoFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeAmusementRoomInfoFail();
        }
    }
}

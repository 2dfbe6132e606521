namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_JoinRoomTeamSuc : GameMsgBase
    {
        public GameMsg_S2C_JoinRoomTeamSuc()
            : base(GameMsgType.MSG_S2C_JoinRoomTeamSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_JoinRoomTeamSuc();
        }
    }
}

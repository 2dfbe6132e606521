namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_ChangeRoleRoomStateSuc : GameMsgBase
    {
        public GameMsg_S2C_ChangeRoleRoomStateSuc()
            : base(GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoleRoomStateSuc();
        }
    }
}

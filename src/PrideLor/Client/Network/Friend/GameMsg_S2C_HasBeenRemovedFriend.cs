namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_HasBeenRemovedFriend : GameMsgBase
    {
        public GameMsg_S2C_HasBeenRemovedFriend()
            : base(GameMsgType.MSG_S2C_HasBeenRemovedFriend)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_HasBeenRemovedFriend();
        }
    }
}

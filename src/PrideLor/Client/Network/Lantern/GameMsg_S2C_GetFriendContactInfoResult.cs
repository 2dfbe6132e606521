namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_GetFriendContactInfoResult : GameMsgBase
    {
        public GameMsg_S2C_GetFriendContactInfoResult()
            : base(GameMsgType.MSG_S2C_GetFriendContactInfoResult)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFriendContactInfoResult();
        }
    }
}

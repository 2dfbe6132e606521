namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_AcceptApplicationSuc : GameMsgBase
    {
        public GameMsg_S2C_AcceptApplicationSuc()
            : base(GameMsgType.MSG_S2C_AcceptApplicationSuc)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AcceptApplicationSuc();
        }
    }
}

namespace PrideLor.Client.Network.Guide
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_InfoCenterGetIDRes : GameMsgBase
    {
        public GameMsg_S2C_InfoCenterGetIDRes()
            : base(GameMsgType.Msg_S2C_InfoCenterGetIDRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InfoCenterGetIDRes();
        }
    }
}

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_SelectPartner : GameMsgBase
    {
        public GameMsg_S2C_SelectPartner()
            : base(GameMsgType.MSG_S2C_SelectPartner)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectPartner();
        }
    }
}

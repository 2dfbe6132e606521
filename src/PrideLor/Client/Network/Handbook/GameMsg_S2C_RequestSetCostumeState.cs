namespace PrideLor.Client.Network.Handbook
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_S2C_RequestSetCostumeState : GameMsgBase
    {
        public GameMsg_S2C_RequestSetCostumeState()
            : base(GameMsgType.MSG_S2C_RequestSetCostumeState)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestSetCostumeState();
        }
    }
}

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMSG_S2C_ChangeEquipItemFail : GameMsgBase
    {
        public GameMSG_S2C_ChangeEquipItemFail()
            : base(GameMsgType.MSG_S2C_ChangeEquipItemFail)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_ChangeEquipItemFail();
        }
    }
}

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Missing from the first commit and written from its MsgFactoryBuilder line: it carries its
    /// message type only.
    /// </summary>
    public class GameMsg_C2S_ChangeEquip : GameMsgBase
    {
        public GameMsg_C2S_ChangeEquip()
            : base(GameMsgType.MSG_C2S_ChangeEquipItem)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeEquip();
        }
    }
}

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Missing from the first commit and written from MainLogic, which reads it: why wearing or
    /// taking off an item failed, the number of its ItemError_ tip.
    /// </summary>
    public class GameMSG_S2C_ChangeEquipItemFail : GameMsgBase
    {
        public int m_nError;

        public GameMSG_S2C_ChangeEquipItemFail()
            : base(GameMsgType.MSG_S2C_ChangeEquipItemFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_ChangeEquipItemFail();
        }
    }
}

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Why wearing or taking off an item failed (the number of its ItemError_ tip) and where the
    /// item is.
    /// </summary>
    public class GameMSG_S2C_ChangeEquipItemFail : GameMsgBase
    {
        public int m_nError;
        public ushort m_nColumn;
        public ushort m_nIndex;

        public GameMSG_S2C_ChangeEquipItemFail()
            : base(GameMsgType.MSG_S2C_ChangeEquipItemFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetInt();
            m_nColumn = DataIn.GetUShort();
            m_nIndex = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_ChangeEquipItemFail();
        }
    }
}

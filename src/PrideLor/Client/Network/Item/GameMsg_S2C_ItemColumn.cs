namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// The answer to opening a slot: byte result (EResultCode_Change), ushort column, and the tips
    /// key of the error.
    /// </summary>
    public class GameMsg_S2C_ItemColumn : GameMsgBase
    {
        public byte nResult;
        public ushort nColumn;
        public string szError = string.Empty;

        public GameMsg_S2C_ItemColumn()
            : base(GameMsgType.MSG_S2C_ItemColumn)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            nResult = DataIn.GetByte();
            nColumn = DataIn.GetUShort();
            szError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ItemColumn();
        }
    }
}

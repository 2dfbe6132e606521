namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Opens a slot of a column (a badge slot): ushort column, ushort index of the slot.
    /// </summary>
    public class GameMsg_C2S_ItemColumn : GameMsgBase
    {
        public ushort nColumn;
        public ushort nAddIndex;

        public GameMsg_C2S_ItemColumn()
            : base(GameMsgType.MSG_C2S_ItemColumn)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(nColumn);
            DataOut.PutUShort(nAddIndex);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ItemColumn();
        }
    }
}

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// What each cloth part wears: per part (ItemCloth_Type order) the short column and short index
    /// of the item, -1 and -1 for none; a ushort count of parts first.
    /// </summary>
    public class GameMsg_C2S_ChangeEquip : GameMsgBase
    {
        public short[,] itemList;

        public GameMsg_C2S_ChangeEquip()
            : base(GameMsgType.MSG_C2S_ChangeEquipItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            int count = itemList != null ? itemList.GetLength(0) : 0;
            DataOut.PutUShort((ushort)count);
            for (int i = 0; i < count; i++)
            {
                DataOut.PutShort(itemList[i, 0]);
                DataOut.PutShort(itemList[i, 1]);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeEquip();
        }
    }
}

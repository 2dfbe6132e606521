/*
 * Builds the request to use the item in one slot, writing the column and then the index as two
 * ushorts after the message type passed to the base constructor.
 */
namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Uses the item at a slot: ushort column, ushort index.
    /// </summary>
    public class GameMsg_C2S_UseItem : GameMsgBase
    {
        public ushort nColumn;
        public ushort nIndex;

        public GameMsg_C2S_UseItem()
            : base(GameMsgType.MSG_C2S_UseItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The column must be written before the index; swapping the two writes would name a
            // different slot.
            DataOut.PutUShort(nColumn);
            DataOut.PutUShort(nIndex);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_UseItem();
        }
    }
}

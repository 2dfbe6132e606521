/*
 * Builds the request to buy one limited-edition row. doEncode writes the row index as a ushort,
 * then the item ID as a uint, and always returns true.
 */
namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Buys one limited-edition row.
    /// </summary>
    public class GameMsg_C2S_RequestLimitedEditionBuyItem : GameMsgBase
    {
        public ushort m_nIndex;
        public uint m_nItemID;

        public GameMsg_C2S_RequestLimitedEditionBuyItem()
            : base(GameMsgType.MSG_C2S_RequestLimitedEditionBuyItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nIndex);
            DataOut.PutUInt(m_nItemID);
            return true;
        }
    }
}

/*
 * Builds the request to buy from a group buying row. doEncode writes the item ID and then the
 * count, each as a uint, and always reports success.
 */
namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Buys a count of one group buying row.
    /// </summary>
    public class GameMsg_C2S_RequestGroupBuyingBuyItem : GameMsgBase
    {
        public uint m_nItemID;
        public uint m_nCount;

        public GameMsg_C2S_RequestGroupBuyingBuyItem()
            : base(GameMsgType.MSG_C2S_RequestGroupBuyingBuyItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nItemID);
            DataOut.PutUInt(m_nCount);
            return true;
        }
    }
}

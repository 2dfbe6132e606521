/*
 * Builds the client request for one page of auction goods. doEncode writes the search flag, then
 * the keywords, then the page number, and the receiver must read them back in that same order.
 */
namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Asks for the auction goods matching the keywords.
    /// </summary>
    public class GameMsg_C2S_RequestAuctionList : GameMsgBase
    {
        public bool m_bSearch;
        /// <summary>
        /// Starts as an empty string, so a message sent without keywords still has a string to
        /// write.
        /// </summary>
        public string m_strKeywords = string.Empty;
        public ushort m_nPage;

        public GameMsg_C2S_RequestAuctionList()
            : base(GameMsgType.MSG_C2S_RequestAuctionList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bSearch);
            DataOut.PutString(m_strKeywords);
            DataOut.PutUShort(m_nPage);
            return true;
        }
    }
}

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Asks for one page of the limited-edition sale, or of the goods matching the keywords while
    /// searching.
    /// </summary>
    public class GameMsg_C2S_RequestLimitedEditionList : GameMsgBase
    {
        public bool m_bSearch;
        public string m_strKeywords = string.Empty;
        public ushort m_nPage;
        public ushort m_nCount;

        public GameMsg_C2S_RequestLimitedEditionList()
            : base(GameMsgType.MSG_C2S_RequestLimitedEditionList)
        {
        }

        protected GameMsg_C2S_RequestLimitedEditionList(GameMsgType type)
            : base(type)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bSearch);
            DataOut.PutString(m_strKeywords);
            DataOut.PutUShort(m_nPage);
            DataOut.PutUShort(m_nCount);
            return true;
        }
    }
}

namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// One choice of the find-player menus: its index and the text shown for it.
    /// </summary>
    public class SearchItemInfo
    {
        public byte m_nIndex;
        public string m_strDesc = string.Empty;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetByte();
            m_strDesc = DataIn.GetPerfixString();
        }
    }
}

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Missing from the first commit and written from MallUtil.AskForGood, its reader: a good
    /// asked of another role, with the asker's message.
    /// </summary>
    public class AskForGoodInfo
    {
        public uint m_nDestRoleID;
        public MallGood aGood;
        public string strInfo = string.Empty;
    }
}

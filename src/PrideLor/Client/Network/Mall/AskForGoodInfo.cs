namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// A good asked of another role, with the asker's message.
    /// </summary>
    public class AskForGoodInfo
    {
        public uint m_nDestRoleID;
        public MallGood aGood;
        public string strInfo = string.Empty;
    }
}

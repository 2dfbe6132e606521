namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// A good given to another role, with the giver's message.
    /// </summary>
    public class SendGoodInfo
    {
        public uint m_nDestRoleID;
        public MallGood aGood;
        public string strInfo = string.Empty;
    }
}

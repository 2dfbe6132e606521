/*
 * Decodes a role ID followed by that role's fashion value, both read as uint.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class PlayerFashionValue
    {
        public uint m_RoleID;
        public uint m_FashionValue;
        
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            m_FashionValue = DataIn.GetUInt();
        }
    }
}

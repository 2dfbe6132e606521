/*
 * Decodes a friend's vitality record: six uints for role ID, contact count, and the give and get
 * amounts and times.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternVitFriendInfo
    {
        public uint m_nFriendRoleID;
        public uint m_nContactNum;
        public uint m_nGiveVitNum;
        public uint m_nGiveVitTime;
        public uint m_nGetVitNum;
        public uint m_nGetVitTime;

        public bool m_IsOnline;
        public uint m_nOfflineTime;
        public string m_UserName = string.Empty;

        public bool doDecode(NetReadBuffer DataIn)
        {
            // Returns false for a null buffer. The online flag, offline time and user name are
            // never read here and keep their defaults.
            if (DataIn != null)
            {
                m_nFriendRoleID = DataIn.GetUInt();
                m_nContactNum = DataIn.GetUInt();
                m_nGiveVitNum = DataIn.GetUInt();
                m_nGiveVitTime = DataIn.GetUInt();
                m_nGetVitNum = DataIn.GetUInt();
                m_nGetVitTime = DataIn.GetUInt();
                return true;
            }
            return false;
        }
    }
}

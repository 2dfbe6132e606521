/*
 * Plain holders for an incoming couple application and the reply to it; names and reason default
 * to empty strings, not null.
 */
namespace PrideLor.Client.Network.Couple
{
    public class CoupleApplyData
    {
        public uint m_RoleId;
        public string m_RoleName = string.Empty;
    }

    public class CoupleApplyResData
    {
        public bool m_IsResult = false;
        public uint m_RoleId;
        public bool m_IsAgree = false;
        public string m_RoleName = string.Empty;
        public string m_Reason = string.Empty;
    }
}

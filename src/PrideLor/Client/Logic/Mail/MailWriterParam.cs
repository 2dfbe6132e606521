namespace PrideLor.Client.Logic.Mail
{
    /// <summary>
    /// What the mail writer opens with: the receiver and the title it proposes.
    /// </summary>
    public class MailWriterParam
    {
        public uint m_RoleId;
        public string m_RoleName = string.Empty;
        public string m_DefaultTitle = string.Empty;
    }
}

namespace PrideLor.Client.Logic.MsgBox
{
    /// <summary>
    /// One activity (Sns) notice of the info center as the message box shows it.
    /// </summary>
    public class MsgSnsInfo
    {
        public string m_StrIcon = string.Empty;
        public string m_strData = string.Empty;
        public bool m_hasLink;
        public string m_strLink = string.Empty;
    }
}

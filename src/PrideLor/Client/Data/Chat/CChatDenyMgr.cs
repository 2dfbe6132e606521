namespace PrideLor.Client.Data.Chat
{
    /// <summary>
    /// Masks the banned words of chat, mail and red-packet text with '*'.
    /// </summary>
    public class CChatDenyMgr
    {
        private static XQFilterTrie s_DenyFilter = new XQFilterTrie('*');

        public static string FilterChatDeny(string text)
        {
            return s_DenyFilter.FilterChatDeny(text);
        }

        /// <summary>
        /// filterText is the masked text; hasDeny tells whether anything was masked.
        /// </summary>
        public static void HasChatDeny(string text, out string filterText, out bool hasDeny)
        {
            filterText = s_DenyFilter.FilterChatDeny(text);
            hasDeny = filterText != text;
        }
    }
}

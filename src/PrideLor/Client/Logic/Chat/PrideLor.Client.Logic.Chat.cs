/*
 * Pairs a recent chat text with a private name; in a default instance both are null.
 */
namespace PrideLor.Client.Logic.Chat
{
    public struct RecentChatInfo
    {
        public string m_Text;
        public string m_PrivateName;
    }
}

using PrideLor.Client.Data.Title;

namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// The look of one horn (a chat skin): its icon, and the effect laid over its text.
    /// </summary>
    public class ChatHornInfo : IconStruct
    {
        public string m_HornContentEffect = string.Empty;
    }
}

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// One bless word: its index and text.
    /// </summary>
    public class FestivalBlessWord
    {
        public byte m_WordIndex;
        public string m_WordContent = string.Empty;
    }
}

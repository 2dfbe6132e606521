namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// One blessing received: who sent it and the index of its bless word.
    /// </summary>
    public class FestivalBlessItem
    {
        public string m_RoleName = string.Empty;
        public byte m_BlessWord;
    }
}

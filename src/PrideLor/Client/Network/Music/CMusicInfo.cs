namespace PrideLor.Client.Network.Music
{
    /// <summary>
    /// One song of the music table. A song not flagged m_bIsNew is not in the New package and is
    /// downloaded before use.
    /// </summary>
    public class CMusicInfo
    {
        public ushort m_nMusicID;
        public string m_strMusicName = string.Empty;
        public string m_strMusicSource = string.Empty;
        public string m_strIcon = string.Empty;
        public bool m_bIsNew;
    }
}

namespace PrideLor.Client.Data.Model
{
    /// <summary>
    /// One dance mode: its id (a SongMode value), name and the icon of the song chooser.
    /// </summary>
    public class CModelInfo
    {
        public byte m_nModelID;
        public string m_strModelName = string.Empty;
        public string m_strChooseMusicIcon = string.Empty;
    }
}

namespace PrideLor.Client.Data.Scene
{
    /// <summary>
    /// One dance scene of the scene table: its id, name, the icon of the music choice and whether
    /// it is a scene for new players.
    /// </summary>
    public class CSceneInfo
    {
        public byte m_nSceneID;
        public string m_strSceneName = string.Empty;
        public string m_strChooseMusicIcon = string.Empty;
        public bool m_bIsFresher;
    }
}

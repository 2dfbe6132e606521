namespace PrideLor.Client.Data.Amusement
{
    /// <summary>
    /// One amusement scene: its id, name and icon, the VIP rank it needs (0 for none) and whether
    /// it is a cross-line scene.
    /// </summary>
    public class AmusementSceneData
    {
        public int m_SceneID;
        public string m_SceneName = string.Empty;
        public string m_IconName = string.Empty;
        public int m_vipRank;
        public bool m_bCrossLine;
    }
}

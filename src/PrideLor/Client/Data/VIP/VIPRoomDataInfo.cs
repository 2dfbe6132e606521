namespace PrideLor.Client.Data.VIP
{
    /// <summary>
    /// One waiting-room scene: its id, the VIP rank it needs (0 for none), its icon and the
    /// scene it loads.
    /// </summary>
    public class VIPRoomDataInfo
    {
        public int m_SceneID;
        public int m_vipRank;
        public string m_IconName = string.Empty;
        public string m_SceneName = string.Empty;
    }
}

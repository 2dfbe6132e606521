namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// How a VIP room's lobby item looks: two foregrounds, the background and the text background.
    /// </summary>
    public class CVIPRoomStyleInfo
    {
        public CSpriteInfo m_Foreground = new CSpriteInfo();
        public CSpriteInfo m_Foreground2 = new CSpriteInfo();
        public CSpriteInfo m_Background = new CSpriteInfo();
        public CSpriteInfo m_TxtBackground = new CSpriteInfo();
    }
}

namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// How a room's badge dresses its lobby item (foreground, background and text background) and the
    /// room's own information panel (room background).
    /// </summary>
    public class CRoomBadgeInfo
    {
        public CSpriteInfo m_Foreground = new CSpriteInfo();
        public CSpriteInfo m_Background = new CSpriteInfo();
        public CSpriteInfo m_TxtBackground = new CSpriteInfo();
        public CSpriteInfo m_RoomBackground = new CSpriteInfo();
    }
}

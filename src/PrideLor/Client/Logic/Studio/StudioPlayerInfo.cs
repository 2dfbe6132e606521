namespace PrideLor.Client.Logic.Studio
{
    /// <summary>
    /// One player of the studio, with the seat the studio scene puts them on and their host flag
    /// and state.
    /// </summary>
    public class StudioPlayerInfo
    {
        public PlayerBase m_Player;
        public byte m_Position;
        public bool m_bHost;
        public byte m_State;
        public string m_strRoleName = string.Empty;
    }
}

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// One team's marks in a heart-beat match: the team (a HeartBeatTeam byte), its heart value
    /// and its score.
    /// </summary>
    public class HeartBeatMarkInfo
    {
        public byte m_HeartBeatTeam;
        public int m_HeartBeatMark;
        public int m_HeartBeatTeamMark;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_HeartBeatTeam = DataIn.GetByte();
            m_HeartBeatMark = DataIn.GetInt();
            m_HeartBeatTeamMark = DataIn.GetInt();
        }
    }
}

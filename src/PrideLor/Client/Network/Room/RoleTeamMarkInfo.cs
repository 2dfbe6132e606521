namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// One team's score at the end of a team match: the team (a RoomTeamColor byte) and its mark.
    /// </summary>
    public class RoleTeamMarkInfo
    {
        public byte m_eRoomTeamColor;
        public int m_TeamMark;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_eRoomTeamColor = DataIn.GetByte();
            m_TeamMark = DataIn.GetInt();
        }
    }
}

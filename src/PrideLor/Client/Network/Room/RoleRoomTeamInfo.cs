namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Missing from the first commit and written from its callers: the team of one dancer in a
    /// team room (a RoomTeamColor byte).
    /// </summary>
    public class RoleRoomTeamInfo
    {
        public uint m_nRoleID;
        public byte m_eRoomTeamColor;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_eRoomTeamColor = DataIn.GetByte();
        }
    }
}

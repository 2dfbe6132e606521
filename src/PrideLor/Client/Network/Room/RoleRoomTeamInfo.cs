namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The team of one dancer in a team room (a RoomTeamColor byte).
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

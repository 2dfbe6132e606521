namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// A player in the lobby who may be invited to the room, with the level, sex (a Sex_Type byte)
    /// and VIP state that its row of the invite list shows.
    /// </summary>
    public class InviteePlayerInfo
    {
        public uint m_nRoleID;
        public string m_strRoleName = string.Empty;
        public ushort m_nRoleLevel;
        public byte m_nRoleSex;
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nRoleLevel = DataIn.GetUShort();
            m_nRoleSex = DataIn.GetByte();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
        }
    }
}

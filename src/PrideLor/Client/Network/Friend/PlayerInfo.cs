/*
 * A player record, not a message: doDecode reads its six fields in fixed order from a buffer that
 * the owning message has already positioned.
 */
namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// A recommended player, as FriendInfo.SetPlayerInfo copies it.
    /// </summary>
    public class PlayerInfo
    {
        public uint m_nRoleID;
        public string m_strName = string.Empty;
        public ushort m_nLevel;
        public byte m_nSex;
        public byte m_nConstellation;
        public ushort m_nVIPLevel;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            // The name comes second, between the uint id and the ushort level; reading it out of
            // order would shift every later field.
            m_strName = DataIn.GetPerfixString();
            m_nLevel = DataIn.GetUShort();
            m_nSex = DataIn.GetByte();
            m_nConstellation = DataIn.GetByte();
            m_nVIPLevel = DataIn.GetUShort();
        }
    }
}

using PrideLor.Client.Network;

/// <summary>
/// Room list entry of the lobby, decoded in the order the lobby's room item reads it; the
/// seats' sexes come with a ushort count.
/// </summary>
public class RoomBriefInfo
{
    public bool m_bHasPwd;
    public uint m_nRoomID;
    public string m_strRoomName = string.Empty;
    public bool m_bHasStart;
    public bool m_bTop;
    public byte m_nRoomColor;
    public int m_vipRank;
    public byte m_nModeID;
    public byte[] m_szPlayerSex = new byte[0];
    public byte m_nRoomCapacity;

    public void DoDecode(NetReadBuffer DataIn)
    {
        m_bHasPwd = DataIn.GetBool();
        m_nRoomID = DataIn.GetUInt();
        m_strRoomName = DataIn.GetPerfixString();
        m_bHasStart = DataIn.GetBool();
        m_bTop = DataIn.GetBool();
        m_nRoomColor = DataIn.GetByte();
        m_vipRank = DataIn.GetInt();
        m_nModeID = DataIn.GetByte();
        m_szPlayerSex = new byte[DataIn.GetUShort()];
        for (int i = 0; i < m_szPlayerSex.Length; ++i)
        {
            m_szPlayerSex[i] = DataIn.GetByte();
        }
        m_nRoomCapacity = DataIn.GetByte();
    }
}

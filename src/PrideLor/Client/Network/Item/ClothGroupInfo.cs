namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// One saved cloth group: id, name, and the VIP level it needs (0 for none).
    /// </summary>
    public class ClothGroupInfo
    {
        public byte m_nGroupID;
        public string m_strGroupName = string.Empty;
        public ushort m_nVipLevReq;

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nGroupID = DataIn.GetByte();
            m_strGroupName = DataIn.GetPerfixString();
            m_nVipLevReq = DataIn.GetUShort();
        }
    }
}

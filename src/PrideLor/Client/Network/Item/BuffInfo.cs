namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// One buff on the player, as the buff list reply carries it. m_strItemType is the item id
    /// the buff came from.
    /// </summary>
    public class BuffInfo
    {
        public ushort m_nBuffType;
        public byte m_nBuffSrcType;
        public uint m_strItemType;
        public ushort m_nGeneID;
        public int m_nPercent;
        public int m_nLeftTime;
        public bool m_bCanRemove;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nBuffType = DataIn.GetUShort();
            m_nBuffSrcType = DataIn.GetByte();
            m_strItemType = DataIn.GetUInt();
            m_nGeneID = DataIn.GetUShort();
            m_nPercent = DataIn.GetInt();
            m_nLeftTime = DataIn.GetInt();
            m_bCanRemove = DataIn.GetBool();
        }
    }
}

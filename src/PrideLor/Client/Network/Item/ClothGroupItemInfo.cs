namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// One cloth of a cloth group: its slot (an ItemCloth_Type narrowed to a byte) and its item id.
    /// </summary>
    public class ClothGroupItemInfo
    {
        public byte m_nType;
        public uint m_nItemID;

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_nItemID = DataIn.GetUInt();
        }

        public void DoEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            DataOut.PutUInt(m_nItemID);
        }
    }
}

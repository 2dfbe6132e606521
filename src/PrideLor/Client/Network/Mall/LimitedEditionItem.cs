namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// One goods row of the special mall's limited-edition sale. The pay types are those of the
    /// mall (1 M coin, 3 gold, 4 bound M coin). It comes in the limited-edition list reply, in the
    /// order of its fields.
    /// </summary>
    public class LimitedEditionItem : IDoDecode
    {
        public ushort m_Index;
        public RewardItemElem m_Item = new RewardItemElem();
        public uint m_OrgPrice;
        public uint m_SalePrice;
        public byte m_OrgPayType;
        public byte m_SalePayType;
        public uint m_Remainder;
        public bool m_AlreadyBuy;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_Index = DataIn.GetUShort();
            m_Item.doDecode(DataIn);
            m_OrgPrice = DataIn.GetUInt();
            m_SalePrice = DataIn.GetUInt();
            m_OrgPayType = DataIn.GetByte();
            m_SalePayType = DataIn.GetByte();
            m_Remainder = DataIn.GetUInt();
            m_AlreadyBuy = DataIn.GetBool();
        }
    }
}

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Missing from the first commit and written from its users (MallSpecialUI_LimitedEdition*): one
    /// goods row of the special mall's limited-edition sale. The pay types are those of the mall
    /// (1 M coin, 3 gold, 4 bound M coin).
    /// </summary>
    public class LimitedEditionItem
    {
        public ushort m_Index;
        public RewardItemElem m_Item = new RewardItemElem();
        public uint m_OrgPrice;
        public uint m_SalePrice;
        public byte m_OrgPayType;
        public byte m_SalePayType;
        public uint m_Remainder;
        public bool m_AlreadyBuy;
    }
}

namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// One goods row of the special mall's group buying: its prices, how many have bought it, and
    /// for a row that may be bought many times, how many are left.
    /// </summary>
    public class GroupBuyingItem
    {
        public RewardItemElem m_Item = new RewardItemElem();
        public uint m_OrgPrice;
        public uint m_SalePrice;
        public uint m_CustomCount;
        public byte m_OrgPayType;
        public byte m_SalePayType;
        public bool m_IsCanMaxBuy;
        public uint m_SurplusCount;
        public bool m_AlreadyBuy;
    }
}

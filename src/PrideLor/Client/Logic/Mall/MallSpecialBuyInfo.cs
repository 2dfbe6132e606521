using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// A special-mall purchase waiting for its confirmation and balance check. As a price it costs
    /// m_Price in the one currency its pay type names (1 M coin, 3 gold, 4 bound M coin).
    /// </summary>
    public class MallSpecialBuyInfo : IPayInfo
    {
        public ushort m_Index;
        public uint m_ItemID;
        public uint m_Count;
        public uint m_Price;
        public byte m_Paytype;

        public uint PriceM
        {
            get { return m_Paytype == 1 ? m_Price : 0; }
        }

        public uint PriceG
        {
            get { return m_Paytype == 3 ? m_Price : 0; }
        }

        public uint PriceMbind
        {
            get { return m_Paytype == 4 ? m_Price : 0; }
        }
    }
}

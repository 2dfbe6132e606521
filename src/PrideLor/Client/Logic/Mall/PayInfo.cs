using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// An amount in the three currencies, in the order M, gold, bound M: a price to pay, or what a
    /// player has to pay it with.
    /// </summary>
    public class PayInfo : IPayInfo
    {
        private uint m_PriceM;
        private uint m_PriceG;
        private uint m_PriceMbind;

        public PayInfo(uint m, uint g, uint mbind)
        {
            m_PriceM = m;
            m_PriceG = g;
            m_PriceMbind = mbind;
        }

        public uint PriceM
        {
            get { return m_PriceM; }
        }

        public uint PriceG
        {
            get { return m_PriceG; }
        }

        public uint PriceMbind
        {
            get { return m_PriceMbind; }
        }
    }
}

/*
 * Holds one crystal trade offer (index, icon name, crystal amount, normal price and VIP price) and
 * decodes it in that order from a network buffer; the icon name starts empty until decoded.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternCrystalTradeInfo
    {
        public byte m_TradeIndex;
        public string m_IconName = string.Empty;
        public short m_CrystalCount;
        public uint m_Price;
        public uint m_VipPrice;

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_TradeIndex = DataIn.GetByte();
            m_IconName = DataIn.GetPerfixString();
            m_CrystalCount = DataIn.GetShort();
            m_Price = DataIn.GetUInt();
            m_VipPrice = DataIn.GetUInt();
        }
    }
}

/*
 * Decodes a Lantern shop entry by reading the base exchange fields first, then three uint values
 * into inherited fields, then a lock zone byte.
 */
using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Network.Lantern
{
    public class LanternShopItemInfo : MallExchangeInfoBase
    {
        public byte m_LockZone;

        public override void DoDecode(NetReadBuffer DataIn)
        {
            base.DoDecode(DataIn);
            m_nMBCount = DataIn.GetUInt();
            m_nBindMBCount = DataIn.GetUInt();
            m_nGoldCoin = DataIn.GetUInt();
            m_LockZone = DataIn.GetByte();
        }
    }
}

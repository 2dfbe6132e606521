/*
 * Decodes one quota record from a read buffer in fixed order: a string read with GetPerfixString,
 * a uint, then a bool.
 */
namespace PrideLor.Client.Network.Charge
{
    public class QuotaRechargeInfo
    {
        public string m_nItemID = string.Empty;
        public uint m_nReturnPtBind;
        public bool m_bCompleteQuota;

        public void doDecode(NetReadBuffer DataIn)
        {
            this.m_nItemID = DataIn.GetPerfixString();
            this.m_nReturnPtBind = DataIn.GetUInt();
            this.m_bCompleteQuota = DataIn.GetBool();
        }
    }
}

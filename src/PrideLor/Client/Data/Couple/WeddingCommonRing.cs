using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// A common wedding ring as the ring screen lists it: its table entry, whether it can be
    /// claimed, and whether it has been levelled up.
    /// </summary>
    public class WeddingCommonRing
    {
        public WeddingCommonRingBase m_RingInfoBase;
        public CommonRingReceiveState m_ReceiveState;
        public bool m_IsLevelUP;
    }
}

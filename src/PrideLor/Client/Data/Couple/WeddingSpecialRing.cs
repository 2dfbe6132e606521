using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// A special wedding ring as the ring screen lists it: its table entry, whether it is
    /// unlocked, and whether it has been levelled up.
    /// </summary>
    public class WeddingSpecialRing
    {
        public WeddingSpecialRingBase m_RingInfoBase;
        public SpecialRingReceiveState m_ReceiveState;
        public bool m_IsLevelUP;
    }
}

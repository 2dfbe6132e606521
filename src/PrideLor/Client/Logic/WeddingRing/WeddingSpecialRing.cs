using PrideLor.Client.Common;
using PrideLor.Client.Data.Couple;

namespace PrideLor.Client.Logic.WeddingRing
{
    /// <summary>
    /// Missing from the first commit and written from its callers: a special ring of the couple's
    /// ring list with the main player's state of it.
    /// </summary>
    public class WeddingSpecialRing
    {
        public WeddingSpecialRingBase m_RingInfoBase;
        public SpecialRingReceiveState m_ReceiveState;
        public bool m_IsLevelUP;
    }
}

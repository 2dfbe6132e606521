
namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// One ring in the personal board's ring list: the ring item and the intimacy it shows.
    /// </summary>
    public class WeddingRingInfo
    {
        public uint m_nItemID;

        public uint m_nIntimacy;
    }
}

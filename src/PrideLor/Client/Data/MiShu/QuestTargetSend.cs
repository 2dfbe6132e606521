namespace PrideLor.Client.Data.MiShu
{
    /// <summary>
    /// One target of a quest as the server sends it: its kind, the item or thing it counts, how
    /// many are required and how many are done (never more than required).
    /// </summary>
    public class QuestTargetSend
    {
        public byte m_ntype;
        public uint m_nItem;
        public uint m_nRequireCount;
        public uint m_nCompleteCount;
    }
}

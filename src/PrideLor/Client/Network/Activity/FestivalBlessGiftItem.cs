namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// One gift for being blessed: its index and whether it was taken.
    /// </summary>
    public class FestivalBlessGiftItem
    {
        public byte m_Index;
        public bool m_AlreadyGet;
    }
}

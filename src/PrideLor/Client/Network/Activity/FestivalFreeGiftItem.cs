namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// One festival free gift: its index and state (1 once taken).
    /// </summary>
    public class FestivalFreeGiftItem
    {
        public byte m_Index;
        public byte m_State;
    }
}

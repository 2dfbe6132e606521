namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// One exchange tier: its index and the coins it costs.
    /// </summary>
    public class ItemRewardInfo
    {
        public byte m_nIndex;
        public int m_nTarget;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetByte();
            m_nTarget = DataIn.GetInt();
        }
    }
}

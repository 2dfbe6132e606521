namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// One spend rebate tier: its index, the amount to spend, and whether it was taken.
    /// </summary>
    public class SpendRewardInfo
    {
        public byte m_nIndex;
        public int m_nTarget;
        public bool m_bAlreadyGet;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetByte();
            m_nTarget = DataIn.GetInt();
            m_bAlreadyGet = DataIn.GetBool();
        }
    }
}

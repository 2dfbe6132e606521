namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// One entry of the online time activity: its index and whether it was taken.
    /// </summary>
    public class OnLineTimeItem
    {
        public ushort m_nIndex;
        public bool m_bAlreadyGet;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetUShort();
            m_bAlreadyGet = DataIn.GetBool();
        }
    }
}

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// A medal: its id, its kind (the slot it is worn in), name, icon, and whether it lasts for the
    /// current version (0) or for ever (1).
    /// </summary>
    public class MedalInfo
    {
        public int m_nID;
        public int m_nType;
        public string m_strName = string.Empty;
        public string m_strIcon = string.Empty;
        public byte m_nState;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetInt();
            m_nType = DataIn.GetInt();
            m_strName = DataIn.GetPerfixString();
            m_strIcon = DataIn.GetPerfixString();
            m_nState = DataIn.GetByte();
        }
    }
}

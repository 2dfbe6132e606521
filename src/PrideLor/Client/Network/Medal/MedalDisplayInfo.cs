namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// A medal shown on a player in a room: its kind and its icon.
    /// </summary>
    public class MedalDisplayInfo
    {
        public int m_nType;
        public string m_strIcon = string.Empty;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetInt();
            m_strIcon = DataIn.GetPerfixString();
        }
    }
}

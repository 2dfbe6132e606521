namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// A medal on a profile card: its id and the kind of slot it takes.
    /// </summary>
    public class MedalInfoCardKeys
    {
        public int m_nMedalId;
        public int m_nType;
    }
}

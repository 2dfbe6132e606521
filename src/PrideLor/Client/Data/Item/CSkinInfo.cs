namespace PrideLor.Client.Data.Item
{
    /// <summary>
    /// The colour of a skin item, each channel 0 to 255.
    /// </summary>
    public class CSkinInfo
    {
        public byte m_nR;
        public byte m_nG;
        public byte m_nB;
        public byte m_nA;
    }
}

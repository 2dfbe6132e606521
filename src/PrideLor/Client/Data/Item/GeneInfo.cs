namespace PrideLor.Client.Data.Item
{
    /// <summary>
    /// A gene an item carries: its id and two parameters whose meaning depends on the gene
    /// (for example a valid time, or a head border id).
    /// </summary>
    public class GeneInfo
    {
        public ushort m_nGeneID;
        public int m_nParam1;
        public int m_nParam2;
    }
}

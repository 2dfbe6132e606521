namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// Wedding dress table.
    /// </summary>
    public class CWeddingDressDataMgr : StaticDataMgrBase
    {
    }
}

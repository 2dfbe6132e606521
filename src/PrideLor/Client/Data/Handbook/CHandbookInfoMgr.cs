namespace PrideLor.Client.Data.Handbook
{
    /// <summary>
    /// Handbook table.
    /// </summary>
    public class CHandbookInfoMgr : StaticDataMgrBase
    {
    }
}

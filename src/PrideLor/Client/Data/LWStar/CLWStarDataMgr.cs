namespace PrideLor.Client.Data.LWStar
{
    /// <summary>
    /// Star tables: charm levels, privileges, promotions and idols.
    /// </summary>
    public class CLWStarDataMgr : StaticDataMgrBase
    {
    }
}

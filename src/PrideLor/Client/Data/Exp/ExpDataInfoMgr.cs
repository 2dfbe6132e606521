namespace PrideLor.Client.Data.Exp
{
    /// <summary>
    /// Experience table.
    /// </summary>
    public class ExpDataInfoMgr : StaticDataMgrBase
    {
    }
}

namespace PrideLor.Client.Data.CatWalk
{
    /// <summary>
    /// Cat walk table.
    /// </summary>
    public class CatWalkDataInfoMgr : StaticDataMgrBase
    {
    }
}

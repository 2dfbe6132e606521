namespace PrideLor.Client.Data.DanceGroup
{
    /// <summary>
    /// Dance group table.
    /// </summary>
    public class DanceGroupInfoMgr : StaticDataMgrBase
    {
    }
}

namespace PrideLor.Client.Data.DanceGroup
{
    /// <summary>
    /// Fairy land table.
    /// </summary>
    public class FairyInfoMgr : StaticDataMgrBase
    {
    }
}

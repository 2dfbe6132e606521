namespace PrideLor.Client.Data.Couple
{
    /// <summary>
    /// Couple animation table.
    /// </summary>
    public class CoupleAnimationDataInfoMgr : StaticDataMgrBase
    {
    }
}
